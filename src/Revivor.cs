/*
 * Revives a dead friend near this object; friend Health and Revivable components are cached once
 * at Start, so friend-tagged objects created later are not checked.
 */
using UnityEngine;

public class Revivor : MonoBehaviour {
	private Health[] friendHealths;
	private Revivable[] friendRevivable;
	public float revivalRange = 1f;
	private float sqrRevivalRange;

	void Start () {
		var friends = GameObject.FindGameObjectsWithTag (Constants.TAG_FRIEND);
		friendHealths = new Health[friends.Length];
		friendRevivable = new Revivable[friends.Length];
		for(int i = 0; i < friends.Length; i++) {
			friendHealths[i] = friends[i].GetComponent<Health>();
			friendRevivable[i] = friends[i].GetComponent<Revivable>();
		}
		// Squared once so each check compares sqrMagnitude without a square root; a range of 1
		// revives a friend 0.8 away, since 0.64 < 1.
		sqrRevivalRange = revivalRange * revivalRange;
	}
	
	public void StartReviving() {
		for(int i = 0; i < friendHealths.Length; i++) {
			Health health = friendHealths[i];
			Revivable revivable = friendRevivable[i];
		
			if(!health.IsAlive) {

				var distance = (health.transform.position - transform.position).sqrMagnitude;

				if(distance < sqrRevivalRange) {
					revivable.Revive();
					// Only the first dead friend in range is revived per call.
					break;
				}
			}
		}

	}
}
