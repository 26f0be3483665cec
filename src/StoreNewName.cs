/*
 * Takes the player's typed name, or "Ill Still" when the field is empty, hands it to the parent's
 * GetScore to show and save the table, then hides its parent.
 */
using UnityEngine;
using InControl;
using UnityEngine.UI;

public class StoreNewName : MonoBehaviour {

	public Text textField;
	InputField inputField;
	public ControllerInputSettings defaultControllerInput = new ControllerInputSettings {
		join = InputControlType.Start,
	};

	[HideInInspector]
	public string newName = "Ill Still";

	public void StoreName(){
		newName = textField.text == string.Empty ? "Ill Still": textField.text;
		gameObject.GetComponentInParent<GetScore>().ShowScore(newName);
		transform.parent.gameObject.SetActive(false);
	}

	void Start () {
		inputField = GetComponent<InputField>();
		// Focusing at start lets typing begin without a click.
		inputField.Select();
	}

	void Update(){
		var device = InputManager.ActiveDevice;
		// Assumes a device is always present; pressing join selects the input field again.
		if(device.GetControl(defaultControllerInput.join).WasPressed){
			inputField.Select();
		}
	}
}
