/*
 * At random intervals between nextPickupTimeMin and nextPickupTimeMax seconds, spawns a pickup box
 * near the screen edge with a random content prefab as its child. Gun content tints the box with
 * its bullet colour, and content whose name contains "2" doubles the box's size.
 */
using UnityEngine;

public class PickupSpawner : MonoBehaviour {

	public GameObject pickupPrefab;
	public GameObject[] pickupContentPrefabs;

	private float nextPickupTime;
	public float nextPickupTimeMin = 5.0f;
	public float nextPickupTimeMax = 10.0f;
	
	void Start() {
		nextPickupTime = Random.Range(nextPickupTimeMin, nextPickupTimeMax);
	}
	
	private void SpawnPickup() {
		//calculate spawn position
		float camVertExt = MainCamera.Instance.Camera.orthographicSize;
		// Width half-extent is height half-extent times aspect.
		float camHorzExt = camVertExt*MainCamera.Instance.Camera.aspect;
		
		// The bounds form a band at 70% to 92% of each half-extent: orthographicSize 5 with aspect
		// 16/9 gives 3.5 to 4.6 vertically and about 6.2 to 8.2 horizontally.
		float minHorz = camHorzExt*0.7f;
		float maxHorz = camHorzExt*0.92f;
		
		float minVert = camVertExt*0.7f;
		float maxVert = camVertExt*0.92f;
		
		Vector2 pos = Random.insideUnitCircle.normalized;
		pos.x *= Random.Range(minHorz, maxHorz);
		pos.y *= Random.Range(minVert, maxVert);
		
		GameObject pickup = Instantiate(pickupPrefab);
		pickup.transform.parent = transform;
		// The world position is set after parenting, so the spawner's own position does not shift
		// it.
		pickup.transform.position = pos;

		GameObject content = Instantiate(pickupContentPrefabs[Random.Range(0, pickupContentPrefabs.Length)]);
        content.transform.parent = pickup.transform;

		Gun s = content.GetComponent<Gun>();
		if (s != null) {
			Color color = ColorMatcher.Instance.GetColor(s.bulletPrefab.GetComponent<Bullet>().color);
			pickup.GetComponent<SpriteRenderer>().color = color;
		}

        if (content.name.Contains("2"))
        {
            pickup.transform.localScale = new Vector3(pickup.transform.localScale.x * 2f, pickup.transform.localScale.y * 2f, pickup.transform.localScale.z);
        }
	}

	void Update() {
		nextPickupTime -= Time.deltaTime;

		if (nextPickupTime < 0.0f) {
			SpawnPickup();
			nextPickupTime = Random.Range(nextPickupTimeMin, nextPickupTimeMax);
		}
	}
}
