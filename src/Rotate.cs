using UnityEngine;

public class Rotate : MonoBehaviour {
	public float speed = 20.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Degrees per second around the local z axis, independent of frame rate.
		this.transform.Rotate(0, 0, speed * Time.deltaTime) ;
		
	}
}
