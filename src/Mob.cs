using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Motion))]
public class Mob : MonoBehaviour {

	Motion motion;
	public int damage = 1;
	
	static List<GameObject> players = new List<GameObject>();

	// Use this for initialization
	void Start () {
		motion = GetComponent<Motion>();
		// The list is static and shared by all mobs; each new mob clears and refills it with every
		// current Revivor.
		players.Clear();

		foreach (Revivor p in FindObjectsOfType<Revivor>()){
			players.Add(p.gameObject);
		}	

		GetComponent<Health>().OnDeath += delegate(Health sender) {
			Score.Instance.ScoreMobKill();
			Destroy(gameObject);
		};
	}

	Vector2 NearestPlayerDirection(){

		Vector3 dir = Vector3.zero;
		float dist = float.MaxValue;
		foreach(GameObject g in players) { 

			if (!g) {
				// Skips destroyed players; the rest are still compared.
				continue;
			}
			Vector3 d = g.transform.position - transform.position;

			float distToPlayer = d.sqrMagnitude;
		
			if (distToPlayer < dist){
				dist = distToPlayer;
				dir = d;
			}
		}

		// With no players, dir stays zero and normalizes to zero, so the mob stands still.
		return dir.normalized;
	}
    	
	void OnTriggerEnter2D(Collider2D other) 
	{
		// Player bullets are ignored here; any other trigger is hit for damage and the mob
		// destroys itself.
		if (other.gameObject.layer==LayerMask.NameToLayer("PlayerBullet"))
		{
			return;
		}
		IHitable hitable = other.GetComponent<IHitable>();
		hitable.Hit(BulletColor.NULL, damage, transform.position);
		Destroy (gameObject);
	}

    

	// Update is called once per frame
	void Update () {
		Vector2 dir = NearestPlayerDirection();
		SendMessage("Move", dir);
		SendMessage("Aim", dir);
	}
}
