/*
 * Plays shot sounds in response to the ShootingStarted and ShootingStopped messages that a BaseGun
 * sends to its own GameObject. nextSoundTime is a countdown to the next sound, and float.MaxValue
 * means no sound is scheduled. A Gun found under the parent plays at once and then every fireRate
 * seconds; a LaserGun delays the sound by its chargingTime.
 */
using UnityEngine;

public class GunSoundController : MonoBehaviour
{
    public float pitchVariance = 0.05f;

    float fireRate;

    float nextSoundTime = float.MaxValue;

    AudioSource shotSound;

    // Use this for initialization
    void Start()
    {
        shotSound = GetComponent<AudioSource>();
    }

    void MakeSomeNoise()
    {
        // With pitchVariance 0.05, the pitch lands between 0.95 and 1.05.
        shotSound.pitch = Random.Range(1f - pitchVariance, 1f + pitchVariance);
        if (shotSound.loop)
            shotSound.Play();
        else
            shotSound.PlayOneShot(shotSound.clip);
    }


    void ShootingStarted()
    {
        Gun gun = this.transform.parent.GetComponentInChildren<Gun>();
        if (gun != null)
        {
            fireRate = gun.fireRate;

            MakeSomeNoise();
            nextSoundTime = fireRate;
        }

        LaserGun laser = this.transform.parent.GetComponentInChildren<LaserGun>();
        if (laser != null)
        {
            nextSoundTime = laser.chargingTime;
        }
    }

    void ShootingStopped()
    {
        nextSoundTime = float.MaxValue;
        if (shotSound.loop)
            shotSound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (nextSoundTime != float.MaxValue)
        {
            nextSoundTime -= Time.deltaTime;
            if (nextSoundTime < 0)
            {
                MakeSomeNoise();
                // A looping clip keeps playing by itself, so no further sound is scheduled until
                // ShootingStopped stops it.
                if (shotSound.loop)
                {
                    nextSoundTime = float.MaxValue;

                }
                else
                {
                    nextSoundTime = fireRate;
                }
            }
        }
    }
}
