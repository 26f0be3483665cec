/*
 * Scales the object evenly along a sine wave around its starting x scale: scaleRange 0.08 on scale
 * 1 swings between 0.96 and 1.04, pulseFreq times per second.
 */
using UnityEngine;

public class Pulsate : MonoBehaviour {

    public float scaleRange = 0.08f;
    public float pulseFreq = 10f;

	float minScale;
	float maxScale;
	
	float scaleTime;
	
	void Start() {
		minScale = transform.localScale.x*(1.0f-scaleRange/2);
		maxScale = transform.localScale.x*(1.0f+scaleRange/2);
	}
	
	void Update () {
		
		scaleTime += Time.deltaTime*pulseFreq*2.0f*Mathf.PI;
		
		float t = (Mathf.Sin(scaleTime)+1.0f)/2.0f;
		
		float scale = Mathf.Lerp(minScale, maxScale, t); 
		
		transform.localScale = new Vector3(scale,scale,scale);
	}
}
