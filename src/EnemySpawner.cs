/*
 * Spawns the enemy prefab at a random position every mobSpawnSpeed seconds while fewer than 75
 * enemies are alive. It counts each death through Health.OnDeath.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	private const float INIT_TIME = 2f;
	public float mobSpawnSpeed = 2f;

	public GameObject enemy;
	float mobTime = INIT_TIME;
	int numAliveEnemies;
	float totalElapsedTime = 0;


	void Update () {
		totalElapsedTime += Time.deltaTime;

		// The interval shrinks by 0.35 seconds per player, so two players give 2 − 0.7 = 1.3
		// before the small time term. Values below 0.2 are raised to 0.2.
		mobSpawnSpeed = 2 - PlayerManager.Instance.players.Count * 0.35f- (totalElapsedTime / 60000) * 0.1f;
		mobSpawnSpeed = mobSpawnSpeed < 0.2f ? 0.2f : mobSpawnSpeed;

		mobTime -= Time.deltaTime;
		if (mobTime < 0.0 && numAliveEnemies < 75) {
			mobTime = mobSpawnSpeed;
			// The int overload of Random.Range excludes its upper bound, so x and y are whole
			// numbers from −5 to 4.
			GameObject newEnemy = (GameObject)Instantiate (enemy, new Vector3 (UnityEngine.Random.Range (-5, 5), UnityEngine.Random.Range (-5, 5), 0), Quaternion.identity);
			newEnemy.GetComponent<Health> ().OnDeath += OnDeath;
			numAliveEnemies++;
		}
	}

	void OnDeath (Health sender)
	{
		numAliveEnemies--;
		sender.OnDeath -= OnDeath;
	}
}
