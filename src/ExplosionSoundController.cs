/*
 * On a ShapeDied message, plays one AudioSource chosen at random from those on this object, with
 * that source's own clip and volume.
 */
using UnityEngine;

public class ExplosionSoundController : MonoBehaviour
{
	private AudioSource[] explosionFx;

	void Start ()
	{
		explosionFx = GetComponents<AudioSource> ();

	}

	void ShapeDied (Shape shape)
	{
		AudioSource c = explosionFx [UnityEngine.Random.Range (0, explosionFx.Length)];
		c.PlayOneShot (c.clip, c.volume);
	}
}
