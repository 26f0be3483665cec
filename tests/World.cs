using System.IO;
using UnityEngine;
using InControl;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does: a fresh engine world in a new temporary folder (the score
/// file), the scenes of SceneFactory, keys and pads through the stand-ins, frames stepped.
/// </summary>
public static class World {

	public static void Start (int seed = 1) {
		PlayerLoop.Reset ();
		string folder = Path.Combine (Path.GetTempPath (), "game-tests", System.Guid.NewGuid ().ToString ());
		Directory.CreateDirectory (folder);
		Directory.SetCurrentDirectory (folder);
		Random.InitState (seed);
		SceneFactory.RegisterScenes ();
		Application.LoadLevel ("lobby");
		PlayerLoop.Frame ();
	}

	/// <summary>
	/// Presses a key for one frame and releases it for the next.
	/// </summary>
	public static void Press (KeyCode key) {
		Input.PressKey (key);
		PlayerLoop.Frame ();
		Input.ReleaseKey (key);
		PlayerLoop.Frame ();
	}

	public static InputDevice Pad () {
		InputDevice pad = new InputDevice ("Pad");
		InputManager.AttachDevice (pad);
		return pad;
	}

	public static void Press (InputDevice pad, InputControlType control) {
		pad.SetControl (control, 1);
		PlayerLoop.Frame ();
		pad.SetControl (control, 0);
		PlayerLoop.Frame ();
	}

	/// <summary>
	/// Joins one keyboard player (arrows and P), marks it ready and returns it in the started game scene.
	/// </summary>
	public static GameObject StartGame (int seed = 1) {
		Start (seed);
		Press (KeyCode.RightShift);
		Press (KeyCode.RightShift);
		Assert.Equal ("game", Application.loadedLevelName);
		return GameObject.FindGameObjectsWithTag (Constants.TAG_FRIEND)[0];
	}

	public static T Find<T> () where T : Object {
		return Object.FindObjectOfType<T> ();
	}
}
