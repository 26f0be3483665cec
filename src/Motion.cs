/*
 * Moves and turns a 2D object from messages: Move sets a target velocity and Aim turns local up
 * toward a direction. FixedUpdate eases the velocity toward that target, shrinks the scale toward
 * 70% as speed nears maxVelocity, and clamps the next position inside the camera viewport.
 */
using UnityEngine;

public class Motion : MonoBehaviour {

	public float maxVelocity = 5f;
	public float acceleration = 10f;
	public float friction = 20f;
	public float screenPadding = 0.01f;

	Vector2 targetVelocity;
	Vector2 velocity;

	Camera edgeCamera;

	Vector3 originalScale;

	void Start()
	{
		originalScale = transform.localScale;
	}

    public Vector2 Velocity{
        get { return velocity; }
    }

	void FixedUpdate () {

		edgeCamera = Camera.main;
		if (MainCamera.Instance != null) {
			edgeCamera = MainCamera.Instance.Camera;
		}

		float appliedAcceleration;

        if (targetVelocity.sqrMagnitude > velocity.sqrMagnitude)
        {
            appliedAcceleration = acceleration;
        }
        else
        {
            appliedAcceleration = friction;
        }

		// Closes dt times the rate of the gap each step; with dt 0.02 and acceleration 10 that is
		// 20%, and the larger friction makes slowing down faster than speeding up.
		velocity = Vector2.Lerp(velocity, targetVelocity, Time.deltaTime * appliedAcceleration);

		//keep scale scaleing with velocity 
		transform.localScale = new Vector3(Mathf.Lerp(originalScale.x,originalScale.x*0.7f,velocity.magnitude/maxVelocity),
		                                   Mathf.Lerp(originalScale.y,originalScale.y*0.7f,velocity.magnitude/maxVelocity),
		                                   transform.localScale.z);

		Vector2 newPos = new Vector2(transform.position.x, transform.position.y) + velocity * Time.deltaTime;
		Vector2 newPosViewportSpace = edgeCamera.WorldToViewportPoint(newPos);

		// Padding 0.01 keeps the object between 1% and 99% of the view on each axis.
		newPosViewportSpace.x = Mathf.Clamp(newPosViewportSpace.x, screenPadding, 1-screenPadding);
		newPosViewportSpace.y = Mathf.Clamp(newPosViewportSpace.y, screenPadding, 1-screenPadding);	

		newPos = edgeCamera.ViewportToWorldPoint(newPosViewportSpace);
		transform.position = newPos;
	}

	void Aim(Vector2 direction) {
		Health health = GetComponent<Health>();
		if (health != null && !health.IsAlive) {
			return;
		}

		if (direction.sqrMagnitude > 0.1f){
			// Atan2 measures from +x, so subtracting 90 aligns local up with the direction: (0, 1)
			// gives 0 degrees.
			float angle = Mathf.Atan2(direction.y, direction.x)*Mathf.Rad2Deg - 90.0f;		
			transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}
	}
	void Move(Vector2 direction) {
		targetVelocity = direction * maxVelocity;
	}
}
