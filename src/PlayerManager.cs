/*
 * Keeps a static instance and the list of registered player healths. Update checks about every 0.1
 * s whether any registered player is alive; once none is, it destroys the input and player
 * objects, saves the high score and loads the highScore scene 3 s later.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour {

	private static PlayerManager instance;
	public static PlayerManager Instance{
		get {
			return instance;	
		}
	}

    private const float CHECK_TIME = 0.1f;
    /// <summary>
    /// Starting at -1 makes the first check come about 1.1 s in.
    /// </summary>
    private float elapsed = -1;

	public List<Health> players = new List<Health>();

    private bool endOfWorld = false;
	
	public void RegisterPlayer (Health player) {
		players.Add(player);
	}

    void Awake(){
		instance = this;
	}
	
	void Update () {
        elapsed += Time.deltaTime;
        // Checked every 0.1 s; endOfWorld makes the teardown run only once.
        if (!endOfWorld && elapsed >= CHECK_TIME)
        {
            elapsed = 0f;

            // An empty list also counts as no player left.
            bool noPlayerLeft = true;
            foreach (Health h in players)
            {
                if (h.IsAlive)
                {
                    noPlayerLeft = false;
                    break;
                }
            }

            if (noPlayerLeft)
            {
                endOfWorld = true;
                Destroy(GameObject.Find("InControl"));
                foreach (Health h in players)
                {
                    Destroy(h.gameObject);
                }
                Destroy(GameObject.Find("Players"));
                
                Score.Instance.SaveHighScore();
                Invoke("LoadLevel", 3.0f);
            }  
        }
	}

    private void LoadLevel()
    {
        Application.LoadLevel("highScore");
    }
}
