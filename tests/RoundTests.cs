/*
 * End-to-end tests that play whole rounds through World and PlayerLoop. Each test starts the
 * lobby, joins players by key or pad presses, and switches off the boss or spawner it doesn't
 * want. It then steps frames and checks scene objects, the score text, the score file and the
 * loaded level. Time passes only through PlayerLoop.Frame and Run, so Until and Next turn seconds
 * into a frame count from Time.deltaTime.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using InControl;
using Xunit;

public class RoundTests {

	/// <summary>
	/// GameObject.Find returns only active objects, so this must be called while the named object
	/// is still active.
	/// </summary>
	static void Off (string name) {
		GameObject.Find (name).SetActive (false);
	}

	static string ScoreText () {
		return GameObject.Find ("Score").GetComponent<Text> ().text;
	}

	/// <summary>
	/// Puts the player on the boss core, whose touch does 10 damage: a sure death.
	/// </summary>
	static void Fall (GameObject player) {
		player.transform.position = GameObject.Find ("Mi").transform.position;
		PlayerLoop.Frame ();
		Assert.False (player.GetComponent<Health> ().IsAlive);
	}

	static GameObject[] Friends () {
		return GameObject.FindGameObjectsWithTag (Constants.TAG_FRIEND);
	}

	/// <summary>
	/// Steps at most round(seconds / deltaTime) frames and stops early once done is true. It checks
	/// done again after the loop, so a condition met on the last frame still counts; for example,
	/// if deltaTime were 0.02, 8 seconds would allow up to 400 frames.
	/// </summary>
	static bool Until (System.Func<bool> done, float seconds) {
		for (int i = Mathf.RoundToInt (seconds / Time.deltaTime); i > 0 && !done (); --i) {
			PlayerLoop.Frame ();
		}
		return done ();
	}

	/// <summary>
	/// Looks for an object not already in seen only after each stepped frame, never before the
	/// first one. It adds the object to seen, so a later call with the same list waits for a newer
	/// spawn, and it returns null when the frame budget runs out.
	/// </summary>
	static T Next<T> (List<T> seen, float seconds) where T : Object {
		for (int i = Mathf.RoundToInt (seconds / Time.deltaTime); i > 0; --i) {
			PlayerLoop.Frame ();
			foreach (T t in Object.FindObjectsOfType<T> ()) {
				if (!seen.Contains (t)) {
					seen.Add (t);
					return t;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// World.Start makes a fresh working folder, so this file holds only what the current test
	/// saved.
	/// </summary>
	static List<KeyValuePair<string, int>> ScoreFile () {
		return new Deserializer ().Deserialize ("score");
	}

	[Fact]
	public void MobsSpawnByPlayerCountChaseTheNearestHurtOnTouchAndDieToBulletsForTenPoints () {
		World.Start ();
		World.Press (KeyCode.RightShift);
		World.Press (KeyCode.Q);
		World.Press (KeyCode.RightShift);
		World.Press (KeyCode.Q);
		GameObject[] players = Friends ();
		Health left = players[0].GetComponent<Health> (), right = players[1].GetComponent<Health> ();
		Off ("Boss");
		List<Mob> mobs = new List<Mob> ();
		Mob toRight = Next (mobs, 3);
		// With two players the spawner interval must be 1.3, compared to three decimals.
		Assert.Equal (1.3f, World.Find<EnemySpawner> ().mobSpawnSpeed, 3);
		// Placed at x 1, the first mob must be past x 2 after the next spawn, showing it went
		// toward the right-hand player.
		toRight.transform.position = Vector3.right;
		Mob toLeft = Next (mobs, 1.4f);
		Off ("EnemySpawner");
		Assert.True (toRight.transform.position.x > 2);
		// The second mob starts 3 units above the left player and must close at least 0.1 of that
		// within 0.2 s.
		toLeft.transform.position = left.transform.position + new Vector3 (0, 3, 0);
		PlayerLoop.Run (0.2f);
		Assert.True (toLeft.transform.position.y < left.transform.position.y + 2.9f);

		// P stays held, so the players keep firing for 5 s. Health 5 and 4 means only the right
		// player was touched.
		Input.PressKey (KeyCode.P);
		PlayerLoop.Run (5);
		Assert.Empty (Object.FindObjectsOfType<Mob> ());
		Assert.Equal (5, left.cur);
		Assert.Equal (4, right.cur);
		Assert.Equal ("Score: 10", ScoreText ());
	}

	[Fact]
	public void PickupsSpawnTintedNearTheEdgeVanishUntakenAndHandTheirGunOnFiring () {
		GameObject player = World.StartGame (3);
		Off ("Boss");
		Off ("EnemySpawner");
		player.transform.position = Vector3.zero;
		// Maps each gun child name to its pickup tint; names containing "2" are expected at scale
		// 1, the rest at 0.5.
		Dictionary<string, Color> tints = new Dictionary<string, Color> {
			{ "GunMagenta(Clone)", Color.magenta }, { "GunRed(Clone)", Color.red }, { "GunYellow(Clone)", Color.yellow }, { "Gun2Cyan(Clone)", Color.cyan }
		};
		List<Pickup> seen = new List<Pickup> ();
		List<string> kinds = new List<string> ();
		System.Action<Pickup> check = delegate (Pickup p) {
			string kind = p.transform.GetChild (0).name;
			kinds.Add (kind);
			Assert.Equal (tints[kind], p.GetComponent<SpriteRenderer> ().color);
			Assert.Equal (kind.Contains ("2") ? 1f : 0.5f, p.transform.localScale.x, 1);
			Camera camera = Camera.main;
			// Recentres viewport coordinates to the range -1..1 around the screen middle; for
			// example, viewport (0.9, 0.5) gives (0.8, 0) and magnitude 0.8, inside the 0.69–0.93
			// ring.
			Vector3 v = (camera.WorldToViewportPoint (p.transform.position) - new Vector3 (0.5f, 0.5f)) * 2;
			Assert.InRange (new Vector2 (v.x, v.y).magnitude, 0.69f, 0.93f);
		};

		float start = Time.time;
		Pickup first = Next (seen, 10.1f);
		Assert.InRange (Time.time - start, 5, 10.1f);
		check (first);
		// Unity's == null is true once an object is destroyed, so the pickup lives past 9.9 s but
		// is gone by 10.1 s.
		PlayerLoop.Run (9.9f);
		Assert.False (first == null);
		PlayerLoop.Run (0.2f);
		Assert.True (first == null);

		Pickup second = Next (seen, 10);
		check (second);
		Transform gun = second.transform.GetChild (0);
		// Touching the pickup reparents its gun to the player at the local origin and destroys the
		// pickup.
		player.transform.position = second.transform.position;
		PlayerLoop.Frame ();
		Assert.Same (player.transform, gun.parent);
		Assert.Equal (Vector3.zero, gun.localPosition);
		Assert.True (second == null);
		player.transform.position = Vector3.zero;

		// With P held, the third gun replaces the second, which is destroyed, and starts shooting
		// at once.
		Input.PressKey (KeyCode.P);
		Pickup third = Next (seen, 10);
		check (third);
		Transform newGun = third.transform.GetChild (0);
		player.transform.position = third.transform.position;
		PlayerLoop.Frame ();
		Assert.True (gun == null);
		Assert.Same (player.transform, newGun.parent);
		Assert.True (newGun.GetComponent<Gun> ().IsShooting ());
		// Seed 3 must yield at least one Gun2 pickup and one other kind among the three.
		Assert.Contains ("Gun2Cyan(Clone)", kinds);
		Assert.Contains (kinds, k => !k.Contains ("2"));
	}

	[Fact]
	public void HitsShowOnTheHpImagesThatFollowThePlayerAndHealthComesBack () {
		GameObject player = World.StartGame ();
		Health health = player.GetComponent<Health> ();
		Off ("Boss");
		Next (new List<Mob> (), 3);
		Off ("EnemySpawner");
		// Waits up to 8 s for the single spawned mob to land one hit of 1 damage.
		Assert.True (Until (() => health.cur < 5, 8));
		Assert.Equal (4, health.cur);
		HPArray hp = World.Find<HPArray> ();
		System.Func<int> shown = () => System.Array.FindAll (hp.GetComponentsInChildren<Image> (), i => i.enabled).Length;
		Assert.Equal (4, shown ());
		Input.PressKey (KeyCode.UpArrow);
		PlayerLoop.Run (0.5f);
		Input.ReleaseKey (KeyCode.UpArrow);
		Assert.True (player.transform.position.y > 1);
		Assert.Equal (player.transform.position, hp.transform.position);

		// Health comes back one point somewhere between 49.5 and 50.5 s after the hit.
		PlayerLoop.Run (49);
		Assert.Equal (4, health.cur);
		PlayerLoop.Run (1);
		Assert.Equal (5, health.cur);
		Assert.Equal (5, shown ());
	}

	[Fact]
	public void ADeathCostsPointsWithSoundParticlesAndShockwaveAndAFriendRevivesFasterThanTheAutoReviver () {
		World.Start ();
		InputDevice pad = World.Pad ();
		World.Press (KeyCode.RightShift);
		// The second player joins on the pad, whose Action1 presses revive below.
		World.Press (pad, InputControlType.Start);
		World.Press (KeyCode.RightShift);
		World.Press (pad, InputControlType.Start);
		GameObject fallen = Friends ()[0], friend = Friends ()[1];
		Health health = fallen.GetComponent<Health> ();
		Off ("EnemySpawner");

		Fall (fallen);
		Assert.Equal ("Score: -100", ScoreText ());
		AudioSource sound = GameObject.Find ("One shot audio").GetComponent<AudioSource> ();
		Assert.True (sound.isPlaying);
		Assert.Same (fallen.transform.Find ("DeathSounds").GetComponent<AudioSource> ().clip, sound.clip);
		Assert.NotNull (GameObject.Find ("Particles2(Clone)"));
		// The shockwave is read from the _Radius of the scene renderer's material and must grow
		// within 0.1 s.
		Material wave = GameObject.Find ("SceneRenderer").GetComponent<Renderer> ().material;
		float radius = wave.GetFloat ("_Radius");
		PlayerLoop.Run (0.1f);
		Assert.True (radius > 0 && wave.GetFloat ("_Radius") > radius);

		GameObject boss = GameObject.Find ("Boss");
		// With the boss off, the friend standing 0.5 units away survives; 15 Action1 presses
		// revive the fallen player to full health.
		boss.SetActive (false);
		friend.transform.position = fallen.transform.position + new Vector3 (0.5f, 0, 0);
		for (int i = 0; i < 15; ++i) {
			World.Press (pad, InputControlType.Action1);
		}
		Assert.True (fallen.activeSelf);
		Assert.Equal (5, health.cur);

		boss.SetActive (true);
		Fall (fallen);
		boss.SetActive (false);
		// Left alone, the fallen player revives between 13.5 and 16 s later. The level stays
		// "game" because one player is still alive.
		PlayerLoop.Run (13.5f);
		Assert.False (health.IsAlive);
		PlayerLoop.Run (2.5f);
		Assert.True (health.IsAlive && fallen.activeSelf);
		Assert.Equal ("game", Application.loadedLevelName);
	}

	[Fact]
	public void WhenNoPlayerIsLeftTheScoreIsSavedAndTheHighScoreLoadsThreeSecondsLater () {
		Fall (World.StartGame ());
		// With no player left, the file appears within 2 s holding one entry under the default key
		// "name". The high-score scene loads between 2.9 and 3.05 s after that.
		Assert.True (Until (() => File.Exists ("score"), 2));
		Assert.Equal (new KeyValuePair<string, int> ("name", -100), Assert.Single (ScoreFile ()));
		PlayerLoop.Run (2.9f);
		Assert.Equal ("game", Application.loadedLevelName);
		PlayerLoop.Run (0.15f);
		Assert.Equal ("highScore", Application.loadedLevelName);
	}

	[Fact]
	public void TheNamedScoreFlashesInTheTableWithRedCurrentScorePulsingEffectsAndReturnGoesToTheLobby () {
		Fall (World.StartGame ());
		PlayerLoop.Run (4.5f);
		Text current = GameObject.Find ("Current").GetComponent<Text> ();
		Assert.Equal ("-100", current.text);
		Assert.Equal (new Color (0.9f, 0.2f, 0.2f, 1f), current.color);
		Fisheye fisheye = Camera.main.GetComponent<Fisheye> ();
		float low = float.MaxValue, high = float.MinValue;
		// Samples strengthY over 100 frames to prove the fisheye pulses.
		for (int i = 0; i < 100; ++i) {
			PlayerLoop.Frame ();
			low = Mathf.Min (low, fisheye.strengthY);
			high = Mathf.Max (high, fisheye.strengthY);
		}
		Assert.True (high - low > 0.001f);

		InputDevice pad = World.Pad ();
		// Two pad Start presses must open exactly one name field.
		World.Press (pad, InputControlType.Start);
		World.Press (pad, InputControlType.Start);
		Assert.Single (Object.FindObjectsOfType<InputField> ());
		Input.TypeText ("Ace");
		World.Press (KeyCode.Return);
		Text[] row = GameObject.Find ("Table").GetComponentsInChildren<Text> ();
		Assert.Equal (new[] { "1.", "Ace", "-100" }, System.Array.ConvertAll (row, t => t.text));
		Assert.All (row, t => Assert.True (t.GetComponent<SuperFlashText> ().enabled));
		Assert.Equal ("Ace", Assert.Single (ScoreFile ()).Key);
		// A new Text with SuperFlashText must leave white within 0.2 s.
		Text unshadowed = new GameObject ("Unshadowed").AddComponent<Text> ();
		unshadowed.gameObject.AddComponent<SuperFlashText> ();
		PlayerLoop.Run (0.2f);
		Assert.NotEqual (Color.white, unshadowed.color);

		PlayerLoop.Run (0.5f);
		// After the first Return the scene stays; the second Return loads the lobby between 0.75
		// and 0.85 s later.
		World.Press (KeyCode.Return);
		PlayerLoop.Run (1);
		Assert.Equal ("highScore", Application.loadedLevelName);
		World.Press (KeyCode.Return);
		PlayerLoop.Run (0.75f);
		Assert.Equal ("highScore", Application.loadedLevelName);
		PlayerLoop.Run (0.1f);
		Assert.Equal ("lobby", Application.loadedLevelName);
	}

	[Fact]
	public void AnEmptyNameStoresIllStillAndTheTableShowsTenRowsWhileTheFileKeepsAll () {
		GameObject player = World.StartGame ();
		List<KeyValuePair<string, int>> old = new List<KeyValuePair<string, int>> ();
		// Scores run from 600 down to -720 in steps of 120, so -100 falls between P5 at 0 and P6
		// at -120 and lands at index 6.
		for (int i = 0; i < 12; ++i) {
			old.Add (new KeyValuePair<string, int> ("P" + i, 600 - 120 * i));
		}
		new Serializer ().SerializeObject (old, "score");
		Fall (player);
		PlayerLoop.Run (4.5f);
		World.Press (KeyCode.Return);
		// The table shows ten rows, while the file keeps all thirteen entries; the second Text in
		// a row is the name.
		Assert.Equal (10, GameObject.Find ("Table").transform.childCount);
		List<KeyValuePair<string, int>> saved = ScoreFile ();
		Assert.Equal (13, saved.Count);
		Assert.Equal (new KeyValuePair<string, int> ("Ill Still", -100), saved[6]);
		Assert.Equal ("Ill Still", GameObject.Find ("Table").transform.GetChild (6).GetComponentsInChildren<Text> ()[1].text);
	}
}
