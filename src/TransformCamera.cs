/*
 * Drifts the camera around its start position: every 1.7 seconds it picks a new random offset and
 * eases toward it each frame.
 */
using UnityEngine;

public class TransformCamera : MonoBehaviour {
	Vector3 originalPosition;
	float rand;
	float current;
    float movementSpeed = 2;
	float movementDistance = 1.1f;
	float updateRate = 1.7f;
	// Use this for initialization
	void Start () {
		originalPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(current < updateRate){
			current += Time.deltaTime;
			
		} else {
			rand = Random.Range(-0.1f, 0.1f);
			print("RAND "+rand);
			current = 0;
		}
		// The same rand moves x and y, so the target lies on a diagonal up to 0.11 from the start.
		transform.position = Vector3.Lerp(transform.localPosition, new Vector3(rand * movementDistance + originalPosition.x, rand * movementDistance + originalPosition.y, originalPosition.z), Time.deltaTime * movementSpeed);
	}
}
