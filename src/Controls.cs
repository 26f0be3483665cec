/*
 * Turns one player's input into SendMessage calls that this object and its direct children may
 * handle. With no InControl device assigned, Update reads the keys in keyboardInput; otherwise it
 * reads the device controls named in controllerInput. Directions are sent every frame as Move, and
 * on a controller also as Aim, each with a Vector2. Buttons send StartX on the press frame and
 * StopX on the release frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;

/// <summary>
/// Keyboard bindings; Controls sets their defaults.
/// </summary>
[System.Serializable]
public class KeyboardInputSettings
{
	public KeyCode join;
	public KeyCode shoot;
	public KeyCode up, right, down, left;
}

/// <summary>
/// InControl control bindings; Controls sets their defaults, and BodySelector also reads moveX and
/// join.
/// </summary>
[System.Serializable]
public class ControllerInputSettings
{
	public InControl.InputControlType join;
	public InControl.InputControlType shoot;
    public InControl.InputControlType revive;
    public InControl.InputControlType moveX;
    public InControl.InputControlType moveY;
    public InControl.InputControlType aimX;
    public InControl.InputControlType aimY;
}

public class Controls : MonoBehaviour
{
	public InputDevice device;

	public KeyboardInputSettings keyboardInput = new KeyboardInputSettings (){ join = KeyCode.Q, shoot = KeyCode.F, up = KeyCode.W, right = KeyCode.D, down = KeyCode.S, left = KeyCode.A };
	public ControllerInputSettings controllerInput = new ControllerInputSettings(){ join = InControl.InputControlType.Start, shoot = InControl.InputControlType.RightTrigger, revive=InControl.InputControlType.Action1, moveX = InControl.InputControlType.LeftStickX, moveY = InControl.InputControlType.LeftStickY, aimX=InputControlType.RightStickX, aimY=InputControlType.RightStickY };
	
	void SendControlMessage (string message)
	{
		// DontRequireReceiver means an object with no matching method is skipped without an error.
		// Enumerating the transform reaches direct children only.
		SendMessage (message, SendMessageOptions.DontRequireReceiver);
		foreach (Transform t in transform) {
			t.SendMessage (message, SendMessageOptions.DontRequireReceiver);
		}
	}

	void SendControlMessage (string message, Vector2 param)
	{
		SendMessage (message, param, SendMessageOptions.DontRequireReceiver);
		foreach (Transform t in transform) {
			t.SendMessage (message, param, SendMessageOptions.DontRequireReceiver);
		}
	}

	void CheckKeyboardMove ()
	{
		Vector2 move = new Vector2 ();
		// Opposite keys cancel out to 0. A diagonal gives (1,1), which Normalize turns into about
		// (0.707,0.707), so keyboard movement has length 1 or 0.
		move.x = (Input.GetKey (keyboardInput.left) ? -1 : 0) + (Input.GetKey (keyboardInput.right) ? 1 : 0);
		move.y = (Input.GetKey (keyboardInput.down) ? -1 : 0) + (Input.GetKey (keyboardInput.up) ? 1 : 0);
		move.Normalize();
		SendControlMessage ("Move", move);
	}

	void CheckKeyboardStartStopAction(string action, KeyCode key)
	{
		if (Input.GetKeyDown (key)) {
			SendControlMessage ("Start" + action);
		} else if (Input.GetKeyUp (key)) {
			SendControlMessage ("Stop" + action);
		}
	}

	void CheckKeyboardActions ()
	{
		// The keyboard path sends only Shooting, with no Aim or Reviving messages.
		CheckKeyboardStartStopAction ("Shooting", keyboardInput.shoot);
	}

	void CheckKeyboardInput ()
	{
		CheckKeyboardMove ();
		CheckKeyboardActions ();
	}

	void CheckControllerInput ()
	{
		CheckControllerDirections ();
		CheckControllerActions ();
	}

	void CheckControllerDirections ()
	{
		CheckControllerDirection ("Move", controllerInput.moveX, controllerInput.moveY);
		CheckControllerDirection ("Aim", controllerInput.aimX, controllerInput.aimY);
	}

	void CheckControllerActions ()
	{
		CheckControllerStartStopAction ("Shooting", controllerInput.shoot);
        CheckControllerStartStopAction("Reviving", controllerInput.revive);
	}

	void CheckControllerDirection (string action, InControl.InputControlType xAxisControlType, InControl.InputControlType yAxisControlType)
	{
		InputControl hor = device.GetControl (xAxisControlType);
		InputControl vert = device.GetControl (yAxisControlType);

		Vector2 move = new Vector2 (hor.Value, vert.Value);
		// A stick vector is shortened only when its length is over 1, so a partial tilt such as
		// (0.3,0.4) keeps its analogue size.
		if (move.sqrMagnitude > 1) {
			move.Normalize ();
		}
		SendControlMessage (action, move);
	}

	void CheckControllerStartStopAction (string action, InControl.InputControlType controlType)
	{
		InputControl c = device.GetControl (controlType);
		// Messages go out only on the press or release edge; holding a button sends nothing more.
		if (c.WasPressed) {
			SendControlMessage ("Start" + action);
		} else if (c.WasReleased) {
			SendControlMessage ("Stop" + action);
		}
	}

	void Update ()
	{
		// A null device selects keyboard input for this player.
		if (device == null) {
			CheckKeyboardInput ();
		} else {
			CheckControllerInput ();
		}
	}

}
