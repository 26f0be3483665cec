/*
 * A hittable shape that bobs around an anchor transform and takes damage only from bullets whose
 * colour matches its glow colour. ExoShapes turns damageability on and off through setDamagable,
 * which picks one of four colours or colNone. A hit shakes it for a second, and on death it plays
 * effects, scores, sends startRage upwards and deactivates itself.
 */
using UnityEngine;

public class Shape : MonoBehaviour, IHitable {

	enum State{
		pulse,
		shake
	}

	private bool isDamagable;
	public Material mat;

	Transform parent;
	float randx, randy;
	float time;
	Health health;
	Color col;
	State state;
	float timer;
	float shakeStrength = 0.1f;

	void Awake () {
		// Random phases keep the shapes from bobbing in step.
		randx = Random.Range(0.0f, 10.0f);
		randy = Random.Range(0.0f, 10.0f);
		state = State.pulse;
		health = GetComponent<Health>();
		health.OnDeath += Health_OnDeath;

		isDamagable = false;
		col = ColorMatcher.Instance.colNone;
		GetComponent<MiPartColorSetter>().SetColor(Color.black);
	}

	public bool IsDamagable {
		get { return isDamagable; }
	}

	public void setDamagable(bool damagable)
	{
		isDamagable = damagable;

		GetComponent<MiPartColorSetter>().SetColor(Color.black);

		if (damagable) {
			// The integer range is 0 to 3, one case per colour.
			int randomcol = Random.Range(0,4);
			switch (randomcol){
			case 0: col = ColorMatcher.Instance.col1; break;
			case 1: col = ColorMatcher.Instance.col2; break;
			case 2: col = ColorMatcher.Instance.col3; break;
			case 3: col = ColorMatcher.Instance.col4; break;
			}
		}
		else {
			col = ColorMatcher.Instance.colNone;
		}

		GetComponent<MiPartColorSetter>().SetGlowColor(col);
	}

	public bool getDamagable()
	{
		return isDamagable;
	}

	void Health_OnDeath (Health sender){		
		GameObject.Find ("ExplosionSoundController").SendMessage("ShapeDied",this);
		gameObject.SendMessageUpwards("startRage", 0.1f);
        Score.Instance.ScoreShapeKill();
		// Mirrors the viewport point about the centre: a shape at the screen centre gives (0, 0),
		// and one at the top-right corner gives (-0.5, -0.5).
		ShockWave.Instance.InitiateSmallShockWave (Camera.main.WorldToViewportPoint(transform.position)*-1.0f+new Vector3(0.5f,0.5f,0f));
		ParticleManager.Instance().ExoDestroyed(transform.position,col);
		CameraShake.Instance.Shake(0.725f, 0.01f);
		gameObject.SetActive(false);
	}

	public bool IsAlive{
		get{
			return health.IsAlive;
		}
	}

	void Update () {
		switch (state){
			case State.pulse:
				updateShape(1f, 0.1f);
			break;
			case State.shake:
				// A shake runs 60 times faster than the pulse and returns to pulse after one
				// second.
				updateShape(60f, shakeStrength);
				timer+=Time.deltaTime;
				if(timer>1.0f){
					state = State.pulse;
					timer = 0.0f;
				}
			break;
		}
	}

	public void updateShape(float frequency, float strength){
		time+=Time.deltaTime*frequency;
		// parent must be set by setPosObject before the first Update; z is forced to 0.
		transform.position = new Vector3(parent.position.x+Mathf.Sin(time+randx)*strength, parent.position.y+Mathf.Sin(time+randy)*strength, 0);
	}

	public void setPosObject(Transform trans)
	{	
		parent = trans;
		trans.gameObject.GetComponentInParent<ExoShapes>().addShape(this);
	}

	//
	//implementing IHitable
	//
	public void Hit(BulletColor color, float damage, Vector3 bulletPos) {

		Color bulletCol = ColorMatcher.Instance.GetColor(color);

		// Colours must match exactly; a mismatch only plays the lighter particle effect.
		if (bulletCol == col)
		{
			health.Hit(damage);
			// Resetting timer makes the shake last a full second from the latest hit.
			timer = 0.0f;
			startShake();
            ParticleManager.Instance().BulletHit(bulletPos,-bulletPos+transform.position);
			CameraShake.Instance.Shake(0.15f, 0.04f);
		}
		else
		{
			ParticleManager.Instance().BulletHitSome(bulletPos, -bulletPos+transform.position);
		}
	}

	public Transform PositionParent {
		get{
			return parent;
		}
	}

	public void startShake(float shakeStrength = 0.1f)
	{
		this.shakeStrength = shakeStrength;
		state = State.shake;
	}

	public void stopShake()
	{
		state = State.pulse;
	}
}
