/*
 * Drives the lobby and early play with keyboard keys and a simulated InControl pad: players join
 * and ready with RightShift, Q or the pad's Start, and the game scene loads only once every joined
 * player has readied. ActiveBody finds the first active child named Body, which the tests compare
 * by reference to see a body change.
 */
using System.Linq;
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
		// Slot 1 shows the second player's magenta at 0.4 alpha, and that player's body is magenta
		// too.
		Assert.Equal (new Color (1, 0, 1, 0.4f), slot.color);
		Transform padPlayer = players.GetChild (1);
		Assert.Equal (Color.magenta, ActiveBody (padPlayer).GetComponent<SpriteRenderer> ().color);

		GameObject before = ActiveBody (padPlayer);
		pad.SetControl (InputControlType.LeftStickX, 1);
		PlayerLoop.Frame ();
		GameObject next = ActiveBody (padPlayer);
		// A held stick changes the body on the next frame and again within 0.4 s, so holding keeps
		// cycling.
		Assert.NotSame (before, next);
		PlayerLoop.Run (0.4f);
		Assert.NotSame (next, ActiveBody (padPlayer));
		pad.SetControl (InputControlType.LeftStickX, 0);

		World.Press (KeyCode.RightShift);
		// The keyboard player's ready alone keeps the lobby; the pad's ready then loads the game.
		Assert.Equal ("lobby", Application.loadedLevelName);
		World.Press (pad, InputControlType.Start);
		Assert.Equal ("game", Application.loadedLevelName);
		Camera camera = Camera.main;
		// In the game the two players start at 0.15 and 0.85 of the viewport width.
		Assert.Equal (0.15f, camera.WorldToViewportPoint (players.GetChild (0).position).x, 2);
		Assert.Equal (0.85f, camera.WorldToViewportPoint (padPlayer.position).x, 2);
		PlayerLoop.Frame ();
		// One frame later the pad player has exactly one child named Body.
		Assert.Single (padPlayer.Cast<Transform> (), child => child.name == "Body");
	}

	[Fact]
	public void TwoLayoutsJoiningOnOneStepEachWaitForTheirOwnReady () {
		World.Start ();
		// RightShift and Q go down on the same frame, joining two keyboard layouts at once; each
		// must then ready on its own.
		Input.PressKey (KeyCode.RightShift);
		Input.PressKey (KeyCode.Q);
		PlayerLoop.Frame ();
		Input.ReleaseKey (KeyCode.RightShift);
		Input.ReleaseKey (KeyCode.Q);
		PlayerLoop.Frame ();
		World.Press (KeyCode.Q);
		Assert.Equal ("lobby", Application.loadedLevelName);
		Assert.Equal (2, GameObject.Find ("Players").transform.childCount);
		World.Press (KeyCode.RightShift);
		Assert.Equal ("game", Application.loadedLevelName);
	}

	[Fact]
	public void APlayerMovesWithinTheScreenAimsAndShoots () {
		World.Start ();
		InputDevice pad = World.Pad ();
		World.Press (pad, InputControlType.Start);
		World.Press (pad, InputControlType.Start);
		GameObject.Find ("PlayerManager").SetActive (false);
		Transform player = GameObject.Find ("Players").transform.GetChild (0);
		Transform thrust = player.Find ("Thrust");
		pad.SetControl (InputControlType.LeftStickX, -1);
		PlayerLoop.Run (0.5f);
		Assert.True (thrust.GetComponent<ParticleEmitter> ().emit);
		Assert.True (thrust.GetComponent<AudioSource> ().volume > 0.05f);
		PlayerLoop.Run (2);
		// After 2.5 s of full left stick the player is held at the screen's left edge, within 0.02
		// of the viewport.
		Assert.InRange (Camera.main.WorldToViewportPoint (player.position).x, 0f, 0.02f);

		pad.SetControl (InputControlType.LeftStickX, 0);
		pad.SetControl (InputControlType.RightStickX, 1);
		pad.SetControl (InputControlType.RightTrigger, 1);
		PlayerLoop.Run (0.5f);
		// Right stick +x turns the player to z = 270, where transform.up points along +x, as the
		// bullet check below expects.
		Assert.Equal (270, player.eulerAngles.z, 1);
		Assert.False (thrust.GetComponent<ParticleEmitter> ().emit);
		Assert.True (player.Find ("Gun").GetComponent<AudioSource> ().isPlaying);
		Bullet[] bullets = BulletPool.Instance.GetComponentsInChildren<Bullet> ();
		// Half a second of trigger fires 4 to 6 bullets; with the trigger released, the count
		// stays the same over the next 0.5 s.
		Assert.InRange (bullets.Length, 4, 6);
		Assert.All (bullets, b => Assert.True (b.transform.up.x > 0.99f));
		pad.SetControl (InputControlType.RightTrigger, 0);
		PlayerLoop.Run (0.5f);
		Assert.Equal (bullets.Length, BulletPool.Instance.GetComponentsInChildren<Bullet> ().Length);
	}
}
