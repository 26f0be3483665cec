/*
 * Stores the started instance in a static field, read through Instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	static SoundManager instance;

	public SoundManager Instance{
		get { return instance; }
	}

	void Start () {
		instance = this;
	}
	
	void Update () {
	
	}
}
