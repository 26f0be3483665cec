using UnityEngine;

/// <summary>
/// Drives the shockwave of the SceneRenderer quad's material: _CenterX and _CenterY hold the point
/// handed in, _Radius grows from 0 to the wave's size and drops back to 0 when the wave ends.
/// </summary>
public class ShockWave : MonoBehaviour {

	private static ShockWave instance;

	public float smallSize = 0.3f;
	public float smallDuration = 0.4f;
	public float bigSize = 1.5f;
	public float bigDuration = 1.2f;

	bool running;
	float radius;
	float size;
	float speed;

	public static ShockWave Instance {
		get { return instance; }
	}

	void Awake () {
		instance = this;
	}

	public void InitiateSmallShockWave (Vector3 center) {
		Initiate(center, smallSize, smallDuration);
	}

	public void InitiateBigShockWave (Vector3 center) {
		Initiate(center, bigSize, bigDuration);
	}

	/// <summary>
	/// A new wave replaces any wave still running.
	/// </summary>
	void Initiate (Vector3 center, float size, float duration) {
		this.size = size;
		speed = size / duration;
		radius = 0f;
		running = true;
		// Looked up on every use, as SceneRenderer does, so no Awake or Start order is assumed.
		Material mat = GetComponent<Renderer>().material;
		mat.SetFloat("_CenterX", center.x);
		mat.SetFloat("_CenterY", center.y);
		mat.SetFloat("_Radius", radius);
	}

	void Update () {
		if (!running) {
			return;
		}
		radius += speed * Time.deltaTime;
		if (radius >= size) {
			running = false;
			radius = 0f;
		}
		GetComponent<Renderer>().material.SetFloat("_Radius", radius);
	}
}
