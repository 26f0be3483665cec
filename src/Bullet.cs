/*
 * Pooled projectile that flies along its local up axis at a fixed speed, expires after timeToLive
 * seconds and deals its damage to the first IHitable trigger it touches. Liveness is only the
 * alive flag plus sprite visibility; BulletPool treats a bullet that is not alive as free to
 * reuse, and Activate restarts its lifetime.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public BulletColor color = BulletColor.NULL;

    // Configured from gun-start
    public bool isFriendly = false;

    // Managed by pool
    private float timeAlive;
    private bool alive = false;

    // move defaults
    public float speed = 10f;

    // Deactivate after x secs
    public float timeToLive = 3f;

    // How much damage the bullet deals
    public float damage = 1f;

    public Vector2 direction = new Vector2(1, 0);

    public bool IsAlive
    {
        get
        {
            return alive;
        }
    }

    void Start()
    {
        if (color != BulletColor.NULL) GetComponent<SpriteRenderer>().color = ColorMatcher.Instance.GetColor(color);
        Activate();
    }

    public void SetStartState(Vector3 position, Quaternion rotation)
    {
        this.transform.position = position;
        this.transform.rotation = rotation;
    }

    public void SetStartState(Vector3 position, Vector2 direction)
    {
        this.transform.position = position;
        // LookRotation with Vector3.forward as the view axis turns the local up axis toward
        // direction, which is the axis Update moves along.
        this.transform.rotation = Quaternion.LookRotation(Vector3.forward, direction.normalized);
    }

    private void SetBulletProps(float speed, float timeToLive, float damage)
    {
        this.speed = speed;
        this.timeToLive = timeToLive;
        this.damage = damage;
    }

    public void Activate()
    {	
		GetComponent<SpriteRenderer>().enabled = true;
        timeAlive = 0;
        alive = true;
    }
    private void Deactivate()
    {
		GetComponent<SpriteRenderer>().enabled = false;
        alive = false;
    }

    void Update()
    {
        if (alive)
        {
            timeAlive += Time.deltaTime;
            if (timeAlive > timeToLive)
            {
                Deactivate();
            }
    
            // Moves along local up; for example, speed 10 over a 0.02 s frame covers 0.2 units.
            transform.position += this.transform.rotation * (new Vector3(0,1,0)) * speed * Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
		// Deactivate keeps the collider, so a hidden bullet would still trigger; this check stops
		// spent bullets from dealing hits.
		if (!alive) {
			return;
		}

        // Prevent hitting boss and its body rigs when recovering.
        if (other.name == "Mi")
        {
            Deactivate();
            return;
        }

        IHitable hitted = other.GetComponent<IHitable>();

        hitted.Hit(color, damage, this.transform.position);


        // Deactivating right after the hit limits each activation to one target.
        Deactivate();
    }

}
