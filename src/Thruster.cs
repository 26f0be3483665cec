/*
 * Shows thruster particles while the Motion velocity is above about 0.63, which is a square
 * magnitude of 0.4. The particles are pushed opposite to the direction of travel.
 */
using UnityEngine;

public class Thruster : MonoBehaviour
{
	private ParticleEmitter thruster;
	private Motion motion;
	private float power = 1.3f;

	void Start ()
	{
		motion = GetComponent<Motion> ();
		thruster = GetComponentInChildren<ParticleEmitter> ();
	}
	void Update ()
	{
		if (motion.Velocity.sqrMagnitude > 0.4f) {
			if (!thruster.emit) {
				thruster.emit = true;
			}
			thruster.localVelocity = motion.Velocity.normalized * -power;
		} else if (thruster.emit) {
			thruster.emit = false;
		}
	}
}
