using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fallen players wait on this object and get one revival action each at a steady rate until
/// they are back; CycleMaster moves it left as the camera widens.
/// </summary>
public class AutoReviver : MonoBehaviour {

	private static AutoReviver instance;

	// Revival actions per second; Revivable needs 15 by default, so 15 seconds at 1.
	public float revivalRate = 1f;

	List<Revivable> theDead = new List<Revivable>();
	float current;

	public static AutoReviver Instance {
		get { return instance; }
	}

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Every death costs points, even one of a player already waiting here.
	/// </summary>
	public void RegisterTheDead (Revivable revivable) {
		revivable.transform.position = transform.position;
		Score.Instance.ScoreDead();
		if (!theDead.Contains(revivable)) {
			theDead.Add(revivable);
		}
	}

	void Update () {
		if (theDead.Count == 0) {
			return;
		}
		current += Time.deltaTime;
		if (current < 1f / revivalRate) {
			return;
		}
		current = 0f;
		// Backwards, so removing a revived player doesn't skip the next one; players revived
		// meanwhile by a Revivor are dropped too.
		for (int i = theDead.Count - 1; i >= 0; i--) {
			// PlayerManager destroys every player when none is left alive.
			if (theDead[i] == null) {
				theDead.RemoveAt(i);
				continue;
			}
			theDead[i].Revive();
			if (theDead[i].GetComponent<Health>().IsAlive) {
				theDead.RemoveAt(i);
			}
		}
	}
}
