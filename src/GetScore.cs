/*
 * Shows the high-score table after a run: it reads the saved list, takes its last entry as the run
 * just played, sorts by score from highest, draws up to ten rows, renames the first row matching
 * that run to the entered name and writes the whole sorted list back. After a short delay, Enter
 * or the join button plays an effect and loads the lobby.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine.UI;

public class GetScore : MonoBehaviour {

	private List<KeyValuePair<string, int>> score;
	public GameObject entryPrefab;
	public GameObject panelPrefab;
	bool enableInput;
	GameObject continueInstruction;
	public ControllerInputSettings defaultControllerInput = new ControllerInputSettings {
		join = InputControlType.Start,
	};

	public void ShowScore(string newName){
		score = new Deserializer().Deserialize(Constants.HIGH_SCORE_FILE_NAME);
		// Read before sorting, since Score appends the new run at the end of the file.
		var current = score[score.Count-1];
		score.Sort(Compare);
		var index = 0;
		bool duplicate = false;
		foreach(var entry in score.ToArray()){
			var newEntry = GameObject.Instantiate<GameObject>(entryPrefab);
			newEntry.transform.SetParent(panelPrefab.transform);
			newEntry.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
			var rectTransform = newEntry.GetComponent<RectTransform>();
			rectTransform.anchoredPosition = new Vector2(0, rectTransform.rect.height * -index);
			Text[] texts = newEntry.GetComponentsInChildren<Text>();
			texts[0].text = (index+1) + ".";
			texts[1].text = entry.Key;
			texts[2].text = entry.Value.ToString();
			// Only the first row in sorted order with the same name and value is renamed and set
			// flashing.
			if(!duplicate && entry.Key == current.Key && entry.Value == current.Value){
				duplicate = true;
				foreach(var text in texts){
					text.GetComponent<SuperFlashText>().enabled = true;
				}
				texts[1].text = newName;
				// index equals this row's position in the sorted list, so the rename reaches the
				// file written below.
				score[index] = new KeyValuePair<string, int>(newName, entry.Value);
			}
			++index;
			// index runs 0 to 9, so at most ten rows are drawn; later entries are still saved.
			if(index > 9){
				break;
			}
		}
		Serialize();
		Invoke("EnableInput", 1.25f);
		continueInstruction = GameObject.Find("ReadyInstruction");
		continueInstruction.SetActive(false);
	}

	void EnableInput(){
		enableInput = true;
		continueInstruction.SetActive(true);
	}

	public KeyValuePair<string, int> GetCurrentScore(){
		var list = new Deserializer().Deserialize(Constants.HIGH_SCORE_FILE_NAME);
		return list[list.Count-1];
	}

	void Serialize(){
		Serializer serializerFormatter = new Serializer();
		serializerFormatter.SerializeObject(score, Constants.HIGH_SCORE_FILE_NAME);
	}

	static int Compare(KeyValuePair<string, int> a, KeyValuePair<string, int> b){
		// Arguments are swapped so the highest scores sort first.
		return b.Value.CompareTo(a.Value);
	}

	void Update(){
		var device = InControl.InputManager.ActiveDevice;
		if(enableInput && device != null){
			if(Input.GetKeyDown (KeyCode.Return) || device.GetControl(defaultControllerInput.join).WasPressed){
				HighscorePostEffects.Instance.strengthFE = 2;
				HighscorePostEffects.Instance.lerpSpeed = 0.5f;
				HighscorePostEffects.Instance.ExchangeAbsRandWithFixValue(11);
				HighscorePostEffects.Instance.strengthVignette = 4f;
				Invoke("LoadLevel", 0.85f);
			}
		}
	}

	void LoadLevel(){
		Application.LoadLevel("lobby");
	}
}
