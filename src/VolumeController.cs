/*
 * Applies volume to the global listener at start and every frame, so changes take effect while
 * running.
 */
using UnityEngine;

public class VolumeController : MonoBehaviour {
	public float volume;
	
	void Start () {
	    AudioListener.volume = volume;
	}
	
	void Update () {
	    AudioListener.volume = volume;
	}
}
