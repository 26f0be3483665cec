/*
 * Places one HP display on each player and makes it follow that player's position and rotation
 * every frame. Setup waits 0.7 seconds; until then both lists are empty and Update does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowHP : MonoBehaviour {
	public GameObject hpArray;
	List<Health> playerHealth;
	List<HPArray> hpArrays;
	// Use this for initialization
	void Start () {
		Invoke("Init", 0.7f);
		hpArrays = new List<HPArray>();
		playerHealth = new List<Health>();
	}

	void Init(){
		playerHealth = PlayerManager.Instance.players;
		for(int i = 0; i < playerHealth.Count; ++i){
			HPArray newHPArray = GameObject.Instantiate(hpArray).GetComponent<HPArray>();
			newHPArray.health = playerHealth[i];
			newHPArray.Init();
			hpArrays.Add(newHPArray);
			newHPArray.transform.SetParent(this.transform);
		}
	}
	
	// Update is called once per frame
	void Update () {
		for(int i = 0; i < playerHealth.Count; ++i){
			if(playerHealth[i] != null){
				// Displays pair with players by index, and null players are skipped.
				hpArrays[i].transform.position = playerHealth[i].transform.position;
				hpArrays[i].transform.rotation = playerHealth[i].transform.rotation;
			}
		}
	}
}
