using UnityEngine;

public class ThrusterSoundController : MonoBehaviour {
	private AudioSource thrustSound;
	private Motion motion;
	// Use this for initialization
	void Start () {
		motion = transform.parent.GetComponent<Motion>();
		thrustSound = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// Velocity is divided component-wise by maxVelocity; full speed gives about 1, mapping to
		// volume 0.1.
		var percent = (motion.Velocity / motion.maxVelocity).magnitude;
		// Lerp clamps percent to 0..1, so volume stays within 0 to 0.1.
		thrustSound.volume = Mathf.Lerp(0, 0.1f,percent);
	}
}
