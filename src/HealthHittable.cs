/*
 * Turns bullet and laser hits into Health damage with camera shake and particles. On death it
 * deactivates the object and plays an effect that depends on the object's layer.
 */
using UnityEngine;

public class HealthHittable : MonoBehaviour, IHitable
{
    private Health health;

    void Start()
    {
        health = GetComponent<Health>();
        health.OnDeath += OnDeath;
    }

    public void Hit(BulletColor color, float damage, Vector3 bulletPos)
    {
        // Hits on a dead object are ignored, which also keeps OnDeath from firing twice.
        if (health.IsAlive)
        {
            health.Hit(damage);
            // Shake camera
            if (this.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                CameraShake.Instance.Shake(0.15f, 0.06f);
            }
            else
            {
                CameraShake.Instance.Shake(0.19f, 0.09f);
            }
            ParticleManager.Instance().PlayerHit(this.transform.position, this.transform.position - bulletPos);
        }
    }

    public void OnDeath(Health sender)
    {
        this.gameObject.SetActive(false);
        if (this.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            // The shockwave position below mirrors the viewport point about the screen centre:
            // viewport coordinates run 0 to 1, so (0.75, 0.5) becomes (-0.25, 0).
            ParticleManager.Instance().PlayerKilled(this.transform.position);

            //Shockwave
            ShockWave.Instance.InitiateSmallShockWave(Camera.main.WorldToViewportPoint(this.transform.position) * -1 + new Vector3(0.5f, 0.5f));
        }
        else if (this.gameObject.layer == LayerMask.NameToLayer("Enemies"))
        {
            // PlayClipAtPoint uses its own temporary source, so the sound is not cut off by the
            // SetActive(false) above.
            AudioSource.PlayClipAtPoint(this.GetComponent<AudioSource>().clip, Camera.main.transform.position, 0.2f);

        }
        else
        {
            ParticleManager.Instance().EnemyKilled(this.transform.position);
        }
    }
}
