/*
 * Each frame points a pupil at the nearest object carrying any of the focusable tags, placing it
 * pupilDistance from the eye's centre along that direction. Objects at exactly the eye's position
 * are skipped, and with no candidate the pupil keeps its last position.
 */
using UnityEngine;

public class Eye : MonoBehaviour
{
	public Transform pupil;
	public string[] focusableTags = new string[] { "Player", Constants.TAG_FRIEND, Constants.TAG_FOE };
	public float pupilDistance = 0.05f;

	void FocusNearest() {
		float minSqrDist = float.MaxValue;
		Vector3 minDir = Vector3.zero;
		foreach (string tag in focusableTags) {
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) {
				if (go.transform.position != transform.position) {
					Vector3 point = go.transform.position;
					Vector3 dir = point - transform.position;
					float sqrDist = dir.sqrMagnitude;
					if (sqrDist < minSqrDist) {
						minSqrDist = sqrDist;
						minDir = dir;
					}
				}
			}
		}
		if (minSqrDist != float.MaxValue) {
			Focus(minDir.normalized);
		}
	}
	
	void Focus(Vector3 direction) {
		pupil.position = transform.position + direction * pupilDistance;
	}
	
	void Update () {
		FocusNearest();
	}
}
