using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using InControl;

/// <summary>
/// Plays the host's part: registers the scenes, loads the lobby and runs frames, feeding the input
/// script given on the command line. Each line is "seconds command"; '#' starts a comment.
/// </summary>
public class Program {

	static Dictionary<int, InputDevice> pads = new Dictionary<int, InputDevice> ();

	public static void Main (string[] args) {
		string script = args.Length > 0 ? args[0] : "example/play.txt";
		PlayerLoop.Reset ();
		SceneFactory.RegisterScenes ();
		Application.LoadLevel ("lobby");
		foreach (string raw in File.ReadAllLines (script)) {
			string line = raw.Split ('#')[0].Trim ();
			if (line == string.Empty) {
				continue;
			}
			string[] words = line.Split (' ', 3);
			while (Time.time < float.Parse (words[0], System.Globalization.CultureInfo.InvariantCulture) - 0.001f) {
				PlayerLoop.Frame ();
			}
			if (!Do (words[1], words.Length > 2 ? words[2] : string.Empty)) {
				return;
			}
		}
	}

	/// <summary>
	/// Carries out one command; false ends the run.
	/// </summary>
	public static bool Do (string command, string argument) {
		string[] words = argument.Split (' ');
		switch (command) {
		case "down":
			Input.PressKey (System.Enum.Parse<KeyCode> (argument));
			break;
		case "up":
			Input.ReleaseKey (System.Enum.Parse<KeyCode> (argument));
			break;
		case "type":
			Input.TypeText (argument);
			break;
		case "pad":
			int index = int.Parse (words[0]);
			if (!pads.ContainsKey (index)) {
				pads[index] = new InputDevice ("Pad " + index);
				InputManager.AttachDevice (pads[index]);
			}
			pads[index].SetControl (System.Enum.Parse<InputControlType> (words[1]), float.Parse (words[2], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "seed":
			Random.InitState (int.Parse (argument));
			break;
		case "show":
			Show ();
			break;
		case "end":
			return false;
		default:
			throw new UnityException ("Unknown command " + command);
		}
		return true;
	}

	/// <summary>
	/// Prints the scene's name, every enabled Text and every active Health.
	/// </summary>
	static void Show () {
		System.Console.WriteLine (string.Format (System.Globalization.CultureInfo.InvariantCulture, "--- {0:F2}s scene {1}", Time.time, Application.loadedLevelName));
		foreach (Text text in Object.FindObjectsOfType<Text> ()) {
			if (text.enabled && text.text != string.Empty) {
				System.Console.WriteLine ("  text: " + text.text);
			}
		}
		foreach (Health health in Object.FindObjectsOfType<Health> ()) {
			System.Console.WriteLine (string.Format (System.Globalization.CultureInfo.InvariantCulture, "  health: {0} {1}/{2} at {3}", health.name, health.cur, health.max, health.transform.position));
		}
	}
}
