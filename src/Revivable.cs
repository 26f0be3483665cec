/*
 * On death, disables Motion and registers with AutoReviver. Each Revive call then counts down from
 * revivalActionsNeeded, and with the default the fifteenth call reactivates the object, its Health
 * and Motion; further calls do nothing.
 */
using UnityEngine;

public class Revivable : MonoBehaviour {

	public int revivalActionsNeeded = 15;
	int remainingRevivalActions;

	public void Start() {
		GetComponent<Health>().OnDeath += delegate(Health health) {
			OnDeath();
		};
	}

	void SetPlayerActive(bool active) {
		GetComponent<Motion>().enabled = active;
	}
	
	public void OnDeath() {
		SetPlayerActive(false);

		remainingRevivalActions = revivalActionsNeeded;
		AutoReviver.Instance.RegisterTheDead(this);
	}

	public void Revive() {
		if (remainingRevivalActions > 0) {
			remainingRevivalActions--;
			if (remainingRevivalActions == 0) {				
				gameObject.SetActive(true);
				GetComponent<Health>().Revive();
				SetPlayerActive(true);
			}	
		}
	}
}
