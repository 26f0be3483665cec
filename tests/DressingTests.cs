/*
 * Checks the game's visual and audio dressing, persistence and device layers by starting scenes
 * through World, running simulated time with PlayerLoop and reading transforms, material floats
 * and component fields. Nearest locates the closest friend or foe for the eye test; the gamepad
 * test goes through the XInput stub's host hooks, and the deprecated laser test builds its own
 * objects on a reset PlayerLoop instead of loading a scene.
 */
using System.Linq;
using UnityEngine;
using XInputDotNetPure;
using Xunit;

public class DressingTests {

	/// <summary>
	/// Returns the world position of the closest friend- or foe-tagged object by squared distance;
	/// First throws when no such object exists.
	/// </summary>
	static Vector3 Nearest (Vector3 from) {
		return GameObject.FindGameObjectsWithTag (Constants.TAG_FRIEND).Concat (GameObject.FindGameObjectsWithTag (Constants.TAG_FOE))
			.Select (go => go.transform.position).OrderBy (p => (p - from).sqrMagnitude).First ();
	}

	[Fact]
	public void StarsCameraGlowWigglePulsateRotateAndTheEyeMove () {
		World.StartGame ();
		GameObject.Find ("PlayerManager").SetActive (false);
		Transform reviverSprite = GameObject.Find ("AutoReviver").transform.GetChild (0);
		float angle = reviverSprite.eulerAngles.z;
		PlayerLoop.Run (10);
		// Mathf.Repeat wraps the angle change into [0, 360), so a turn of 200 degrees in 10 s (20
		// a second) passes even when z wraps past 360.
		Assert.Equal (200 % 360, Mathf.Repeat (reviverSprite.eulerAngles.z - angle, 360), 1);

		Transform stars = GameObject.Find ("Stars").transform;
		Assert.Equal (100, stars.childCount);
		Assert.NotEqual (Quaternion.identity, stars.rotation);
		// Every active star must sit in front of the camera plane, at negative z.
		Assert.All (stars.Cast<Transform> ().Where (s => s.gameObject.activeSelf), s => Assert.True (s.position.z < 0));
		stars.GetComponent<StarBackground> ().rotationSpeed = 180;
		System.Func<string> shown = () => string.Concat (stars.Cast<Transform> ().Select (s => s.gameObject.activeSelf ? "1" : "0"));
		string before = shown ();
		PlayerLoop.Run (2);
		// Even when spun at 180, no star turns on or off over 2 s.
		Assert.Equal (before, shown ());

		Vector3 drift = GameObject.Find ("Background Camera").transform.position - new Vector3 (0, 0, -10);
		// The background camera drifts from (0, 0, -10) by a non-zero x of at most 0.11, with y
		// equal to x to four decimals.
		Assert.True (drift.x != 0 && Mathf.Abs (drift.x) <= 0.11f);
		Assert.Equal (drift.x, drift.y, 4);

		Transform glow = World.Find<Shape> ().transform.Find ("Glow");
		Assert.NotEqual (1.2f, glow.localScale.x);
		// Near 1.2 to one decimal but not exactly 1.2 shows the glow scale is animating around its
		// base; the wiggle check below does the same around 0.4.
		Assert.Equal (1.2f, glow.localScale.x, 1);
		Transform wiggle = World.Find<Mob> ().GetComponentInChildren<RandomWiggleMovement> ().transform;
		Assert.NotEqual (0.4f, wiggle.localScale.x);
		Assert.Equal (0.4f, wiggle.localScale.x, 1);
		Transform pickup = World.Find<Pulsate> ().transform;
		float scale = pickup.localScale.x;
		PlayerLoop.Frame ();
		Assert.NotEqual (scale, pickup.localScale.x);
		Assert.Equal (pickup.localScale.x, pickup.localScale.z);

		Transform eye = GameObject.Find ("Eye").transform;
		// The expected pupil sits 0.05 from the eye's centre toward the nearest friend or foe.
		Vector3 pupil = eye.position + (Nearest (eye.position) - eye.position).normalized * 0.05f;
		Assert.Equal (0, Vector3.Distance (pupil, eye.Find ("Pupil").position), 4);
	}

	[Fact]
	public void SceneRendererSetsAspectResolutionVolumeAndShockWaves () {
		World.StartGame ();
		Transform quad = SceneRenderer.Instance.transform;
		Material material = quad.GetComponent<Renderer> ().material;
		float aspect = (float)Screen.width / Screen.height;
		Assert.Equal (aspect, Camera.main.aspect, 4);
		// The quad's x scale is minus the aspect, mirroring the image horizontally.
		Assert.Equal (-aspect, quad.localScale.x, 4);
		Assert.Equal (aspect, material.GetFloat ("_Ratio"), 4);
		SceneRenderer.Instance.SetResolution (2);
		// SetResolution(2) divides with integer division, so a 1920 by 1080 screen gives a 960 by
		// 540 target texture.
		Assert.Equal (Screen.width / 2, Camera.main.targetTexture.width);
		Assert.Equal (Screen.height / 2, Camera.main.targetTexture.height);

		World.Find<VolumeController> ().volume = 0.5f;
		PlayerLoop.Frame ();
		Assert.Equal (0.5f, AudioListener.volume);

		ShockWave.Instance.InitiateBigShockWave (new Vector3 (0.3f, 0.6f, 0));
		PlayerLoop.Run (0.2f);
		float radius = material.GetFloat ("_Radius");
		Assert.True (radius > 0);
		Assert.Equal (0.3f, material.GetFloat ("_CenterX"));
		PlayerLoop.Run (0.2f);
		Assert.True (material.GetFloat ("_Radius") > radius);
		PlayerLoop.Run (1);
		// After 1.4 s in all, the shock wave's radius is back to 0.
		Assert.Equal (0, material.GetFloat ("_Radius"));
	}

	[Fact]
	public void BestScoreStaysInPlayerPrefs () {
		World.StartGame ();
		Score.Instance.ScoreMobKill ();
		Score.Instance.ScoreMobKill ();
		Score.Instance.SaveScoreInPrefs ();
		// Two mob kills give a best score of 20; after ScoreDead, a second save still leaves 20
		// stored.
		Assert.Equal (20, PlayerPrefs.GetInt ("bestScore"));
		Score.Instance.ScoreDead ();
		Score.Instance.SaveScoreInPrefs ();
		Assert.Equal (20, PlayerPrefs.GetInt ("bestScore"));
	}

	[Fact]
	public void GamePadReadsStatesAndSendsVibration () {
		// The stub's pads and motors are static, so this clears what other tests set.
		Imports.Reset ();
		Imports.SetState (0, new GamePadState.RawState { dwPacketNumber = 7 });
		GamePadState one = GamePad.GetState (PlayerIndex.One);
		Assert.True (one.IsConnected);
		Assert.Equal (7u, one.PacketNumber);
		Assert.False (GamePad.GetState (PlayerIndex.Two).IsConnected);
		GamePad.SetVibration (PlayerIndex.Three, 0.25f, 0.75f);
		// PlayerIndex.Three reaches motor slot 2, as One read pad 0 and Two, with nothing at index
		// 1, reads disconnected.
		Assert.Equal (new float[] { 0.25f, 0.75f }, Imports.Motors (2));
	}

	[Fact]
	public void DeprecatedLaserLineGrowsWhileChargingAndShrinksAfterDeactivate () {
		PlayerLoop.Reset ();
		GameObject go = new GameObject ("Laser");
		DrawLaserLine_deprecated line = go.AddComponent<DrawLaserLine_deprecated> ();
		Transform visual = new GameObject ("Line").transform;
		visual.SetParent (go.transform, false);
		visual.gameObject.AddComponent<VolumetricLines.VolumetricLineBehavior> ();
		line.particle = go.AddComponent<EllipsoidParticleEmitter> ();
		line.boxCollider = go.AddComponent<BoxCollider2D> ();
		PlayerLoop.Run (0.2f);
		Assert.Equal (0, visual.localScale.z);

		line.chargingTime = 0.5f;
		line.Activate ();
		PlayerLoop.Run (0.24f);
		// 12 frames of 0.02 s into a 0.5 s charge: 0.24 / 0.5 of full length gives 0.96 of a full
		// z of 2 and 4.8 of a full width of 10.
		Assert.Equal (0.96f, visual.localScale.z, 3);
		Assert.Equal (4.8f, line.boxCollider.size.x, 3);
		PlayerLoop.Run (0.3f);
		// The ranges allow one frame of growth past full length.
		Assert.InRange (visual.localScale.z, 2, 2.05f);
		Assert.InRange (line.boxCollider.size.x, 10, 10.25f);

		// Each 0.02 s frame shrinks by 0.2 s of the 0.5 s charge: 6, 2, then 0, never below.
		line.Deactivate ();
		string lengths = "";
		for (int i = 0; i < 4; ++i) {
			PlayerLoop.Frame ();
			Assert.True (visual.localScale.z >= 0);
			// A negative width would add "!" and break the expected string.
			lengths += Mathf.RoundToInt (line.boxCollider.size.x) + (line.boxCollider.size.x < 0 ? "!" : " ");
		}
		Assert.Equal ("6 2 0 0 ", lengths);
	}

	[Fact]
	public void FallenPlayerNeedsEveryRevivalAction () {
		GameObject player = World.StartGame ();
		Health health = player.GetComponent<Health> ();
		Revivable revivable = player.GetComponent<Revivable> ();
		health.Hit (health.max);
		// Runs one revive fewer than needed, so the player must still be down and inactive; the
		// last revive restores full health.
		for (int i = 1; i < revivable.revivalActionsNeeded; ++i) {
			revivable.Revive ();
		}
		Assert.False (player.activeSelf);
		Assert.False (health.IsAlive);
		revivable.Revive ();
		Assert.True (player.activeSelf);
		Assert.Equal (health.max, health.cur);
	}
}
