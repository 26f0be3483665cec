/*
 * Scatters starCount star objects as children at random directions and distances with random
 * sizes, then turns the whole field about a fixed tilted axis and keeps visible stars facing the
 * main camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarBackground : MonoBehaviour {

	public GameObject starPrefab;
	List<Star> stars = new List<Star>();
	public float minScale = 0.05f;
	public float maxScale = 0.1f;
	public float minDistance = 4;
	public float maxDistance = 10;
	float rotation;
	public int starCount = 100;
	public float rotationSpeed =  10.0f;

	void Start () {
		for(int i = 0; i < starCount; ++i){
			Star star = new Star();
		
			star.transform = Instantiate(starPrefab).transform;
		
			star.transform.parent = this.transform;
			// onUnitSphere gives a direction, so each star lies between minDistance and
			// maxDistance from the centre.
			star.transform.localPosition = Random.onUnitSphere * Random.Range (minDistance, maxDistance);
			float scale = Random.Range (minScale, maxScale);
			star.transform.localScale = new Vector3 (scale, scale, scale);
			stars.Add (star);
		}
	}

	void Update () {
		// rotation grows by rotationSpeed degrees per second and is applied as an absolute angle
		// each frame.
		rotation += rotationSpeed * Time.deltaTime;
		this.transform.rotation = Quaternion.AngleAxis(rotation, new Vector3(8.0f, 100.0f, 0.0f).normalized); 
		foreach(Star star in stars){
			// Stars that move to positive z are deactivated until they come round in front again.
			bool isInFrontOfMe = star.transform.position.z < 0;
			if(isInFrontOfMe){
				star.transform.gameObject.SetActive(true);
				star.transform.LookAt(Camera.main.transform.position);
			} else {
				star.transform.gameObject.SetActive(isInFrontOfMe);
			}
		}
	}
}
