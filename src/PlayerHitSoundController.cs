/*
 * On each Health hit event, plays a random clip from the HitSounds child's audio sources, or from
 * DeathSounds once the health reports dead, at the main camera's position.
 */
using UnityEngine;

public class PlayerHitSoundController : MonoBehaviour {

	AudioSource[] hitSounds; 
	AudioSource[] deathSounds; 

    public float pitchVariance = 0.1f;

	// Use this for initialization
	void Start () {
		hitSounds = transform.Find("HitSounds").GetComponents<AudioSource>();
		deathSounds = transform.Find("DeathSounds").GetComponents<AudioSource>();
		GetComponent<Health>().OnHit += delegate (Health health, float dmg){
            AudioSource[] sounds;
            if (health.IsAlive)
            {
                sounds = hitSounds;
            }
            else
            {
                sounds = deathSounds;
            }
            
            
            // Integer Random.Range excludes the upper bound, so any source in the array can be
            // picked.
            AudioSource curSound = sounds[Random.Range(0, sounds.Length)];
            curSound.pitch = 1 + Random.Range(-pitchVariance, pitchVariance);
            AudioSource.PlayClipAtPoint(curSound.clip, Camera.main.transform.position, curSound.volume);

        };
	}
}
