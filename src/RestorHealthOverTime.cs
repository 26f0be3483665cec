/*
 * Adds one health point every restoreRate seconds; a hit restarts the wait, and restoring is only
 * rescheduled while the reported value is below max.
 */
using UnityEngine;

public class RestorHealthOverTime : MonoBehaviour {
	
	Health health;
    float current;
	float restoreRate = 50;
	float restoreMultiplier = 1f;

	void Start () {
		health = GetComponent<Health>();
		// The first schedule uses the base 50 s; later ones use the rate multiplied by the player
		// count, so 100 s with two players.
		InvokeRepeating("Restore", restoreRate, restoreRate);
		health.OnHit += OnHit;
		InvokeRepeating("SetRestoreMultiplier", 1.5f, 1.5f);
	}

	void SetRestoreMultiplier(){
		if (PlayerManager.Instance != null) {
			restoreMultiplier = PlayerManager.Instance.players.Count;
			if (restoreMultiplier < 1) {
				restoreMultiplier = 1;
			}

			restoreRate = restoreRate*restoreMultiplier;
			CancelInvoke("SetRestoreMultiplier");
		}
	}

	void OnHit (Health sender, float hp){
		if (IsInvoking("Restore")) {
			CancelInvoke("Restore");
		}

		if (hp < sender.max){
			InvokeRepeating("Restore", restoreRate, restoreRate);
		}
	}

    void Restore()
    {
        health.AddHealthPoints(1);
    }

	void OnDisable(){
		health.OnHit -= OnHit;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
