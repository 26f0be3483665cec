using UnityEngine;
using UnityEngine.UI;
using InControl;
using Xunit;

public class LobbyTests {

	static GameObject ActiveBody (Transform player) {
		foreach (Transform child in player) {
			if (child.name == "Body" && child.gameObject.activeSelf) {
				return child.gameObject;
			}
		}
		return null;
	}

	[Fact]
	public void KeyboardAndPadPlayersJoinPickBodiesAndStartTheGame () {
		World.Start ();
		InputDevice pad = World.Pad ();
		World.Press (KeyCode.RightShift);
		World.Press (pad, InputControlType.Start);
		Transform players = GameObject.Find ("Players").transform;
		Assert.Equal (2, players.childCount);
		Image slot = GameObject.Find ("Slot1").GetComponent<Image> ();
		Assert.Equal (new Color (1, 0, 1, 0.4f), slot.color);
		Transform padPlayer = players.GetChild (1);
		Assert.Equal (Color.magenta, ActiveBody (padPlayer).GetComponent<SpriteRenderer> ().color);

		GameObject before = ActiveBody (padPlayer);
		pad.SetControl (InputControlType.LeftStickX, 1);
		PlayerLoop.Frame ();
		GameObject next = ActiveBody (padPlayer);
		Assert.NotSame (before, next);
		PlayerLoop.Run (0.4f);
		Assert.NotSame (next, ActiveBody (padPlayer));
		pad.SetControl (InputControlType.LeftStickX, 0);

		World.Press (KeyCode.RightShift);
		Assert.Equal ("lobby", Application.loadedLevelName);
		World.Press (pad, InputControlType.Start);
		Assert.Equal ("game", Application.loadedLevelName);
		Camera camera = Camera.main;
		Assert.Equal (0.15f, camera.WorldToViewportPoint (players.GetChild (0).position).x, 2);
		Assert.Equal (0.85f, camera.WorldToViewportPoint (padPlayer.position).x, 2);
		Assert.Equal (1, padPlayer.GetComponentsInChildren<SpriteRenderer> ().Length - 1);
	}
}
