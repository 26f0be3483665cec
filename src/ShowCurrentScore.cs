using UnityEngine;
using UnityEngine.UI;

public class ShowCurrentScore : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Reads the score file again; throws if no score has been saved.
		var current = GetComponentInParent<GetScore>().GetCurrentScore().Value;
		var text = GetComponent<Text>();
		text.text = current.ToString();

		// A negative total is shown in red.
		if(current < 0){
			text.color = new Color(0.9f, 0.2f, 0.2f, 1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
