/*
 * Exercises the boss fight through the test harness: each test starts a scene with World, usually
 * switches off the PlayerManager object, then advances simulated time with PlayerLoop.Run or Frame
 * and asserts on orbits, shapes, bullets, score and effects. ColorOf recovers a shape's colour
 * from its Glow sprite, and Fire pushes one pooled bullet through a shape; the damage and scoring
 * tests rely on both.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;
using Xunit;

public class BossTests {

	/// <summary>
	/// Tries the four playable colours against ColorMatcher's palette with exact Color equality; a
	/// glow that matches none, such as one caught mid-fade, gives BulletColor.NULL.
	/// </summary>
	static BulletColor ColorOf (Shape shape) {
		Color glow = shape.transform.Find ("Glow").GetComponent<SpriteRenderer> ().color;
		foreach (BulletColor c in new BulletColor[] { BulletColor.cyan, BulletColor.magenta, BulletColor.red, BulletColor.yellow }) {
			if (ColorMatcher.Instance.GetColor (c) == glow) {
				return c;
			}
		}
		return BulletColor.NULL;
	}

	// From outside the ring toward the boss's centre, through the shape.
	static Bullet Fire (GameObject player, BulletColor color, Shape shape) {
		Bullet bullet = BulletPool.Instance.RequestBullet (player.GetComponentInChildren<Gun> ().bulletPrefab);
		bullet.color = color;
		// The start point lies on the same ray from the world origin as the shape, 2.5 times as
		// far out, and the direction points back at the origin: a shape at (2, 0, 0) gives a start
		// of (5, 0, 0) heading (-2, 0, 0).
		bullet.SetStartState (shape.transform.position * 2.5f, -shape.transform.position);
		bullet.Activate ();
		// Gives the bullet 0.3 s of frames to reach the shape, so callers can read health and
		// bullet state straight after.
		PlayerLoop.Run (0.3f);
		return bullet;
	}

	[Fact]
	public void CycleMasterGrowsTheBossWhoseOrbitGunsFire () {
		World.StartGame (3);
		GameObject.Find ("PlayerManager").SetActive (false);
		Boss boss = World.Find<Boss> ();
		Assert.Equal (2, boss.Orbits.Count);
		Assert.All (boss.Orbits, o => Assert.Equal (2, o.Weapons.Count));
		Assert.Equal (4, boss.ExoShape.Shapes.Count);
		PlayerLoop.Run (15);
		// A NULL-coloured bullet in the pool is what the test takes as proof that the orbit
		// weapons fired during the 15 s.
		Assert.Contains (BulletPool.Instance.GetComponentsInChildren<Bullet> (), b => b.color == BulletColor.NULL);
		foreach (IOrbit o in boss.Orbits) {
			// localPosition is measured from the orbit's centre, so each weapon must sit at least
			// Radius minus 0.1, less 1e-4 of float slack, out: a radius of 3 allows 2.8999.
			Assert.All (o.Weapons, w => Assert.True (((Component)w).transform.localPosition.magnitude >= o.Radius - 0.1f - 1e-4f));
		}
	}

	// Driven as Boss.UpdateStates drives it, with the body turning at its default speed.
	[Fact]
	public void TheLeftRightSequenceWithTwoOrbitsRunsToItsEnd () {
		World.StartGame (4);
		GameObject.Find ("PlayerManager").SetActive (false);
		Boss boss = World.Find<Boss> ();
		// Stops the boss's own update from driving states, so this loop alone advances the
		// sequence.
		boss.enabled = false;
		IState state = SequenceFactory.CreateLeftRightSequence (boss);
		state.Enter ();
		// The state becomes null only when a finished state has no follow-up, so Assert.Null
		// proves the chain ended within 500 frames; only the first follow-up is ever taken.
		for (int i = 0; i < 500 && state != null; ++i) {
			boss.transform.Rotate (0, 0, Boss.DEFAULT_ROT_SPEED * Time.deltaTime);
			PlayerLoop.Frame ();
			state.Update (Time.deltaTime);
			if (state.IsFinished) {
				state.Exit ();
				state = state.FollowUpStates.Count == 0 ? null : state.FollowUpStates[0];
				if (state != null) {
					state.Prepare ();
					state.Enter ();
				}
			}
		}
		Assert.Null (state);
	}

	[Fact]
	public void LasersChargeFireAndShakeTheCamera () {
		World.Start (5);
		// The first press joins a keyboard player; the second, held for one frame and released by
		// hand, readies it, which leaves the lobby.
		World.Press (KeyCode.RightShift);
		Input.PressKey (KeyCode.RightShift);
		PlayerLoop.Frame ();
		Input.ReleaseKey (KeyCode.RightShift);
		Boss boss = World.Find<Boss> ();
		// Keeps only weapon prefabs that carry a LaserGun, so every weapon the boss adds fires
		// lasers.
		boss.weaponPrefabs.RemoveAll (w => w.GetComponent<LaserGun> () == null);
		GameObject.Find ("PlayerManager").SetActive (false);
		for (int i = 0; i < 1500 && World.Find<LaserRay> () == null; ++i) {
			PlayerLoop.Frame ();
		}
		DrawLaserLine line = World.Find<LaserRay> ().transform.parent.GetComponentInChildren<DrawLaserLine> ();
		// While charging, the ray graphic stays hidden; 0.6 s later it shows, and the camera has
		// left its resting (0, 0, -10), which is the shake.
		Assert.False (line.rayGraphic.enabled);
		PlayerLoop.Run (0.6f);
		Assert.True (line.rayGraphic.enabled);
		Assert.NotEqual (new Vector3 (0, 0, -10), Camera.main.transform.position);
	}

	[Fact]
	public void BrokenShapesScoreAndTheLastEndsTheCycle () {
		World.StartGame ().SetActive (false);
		GameObject.Find ("PlayerManager").SetActive (false);
		Boss boss = World.Find<Boss> ();
		System.Func<string> colours = () => string.Join (",", boss.ExoShape.Shapes.ConvertAll (s => ColorOf (s)));
		string first = colours ();
		// The colours hold through 9.9 s and change by 10.1 s, so the shapes recolour between
		// those times.
		PlayerLoop.Run (9.9f);
		Assert.Equal (first, colours ());
		PlayerLoop.Run (0.2f);
		Assert.NotEqual (first, colours ());
		Shape shape = boss.ExoShape.Shapes.Find (s => s.IsDamagable);
		// In the damage test a full shape has 5 health and loses 1 per bullet, so 5 damage breaks
		// it at once.
		shape.Hit (ColorOf (shape), 5, shape.transform.position);
		PlayerLoop.Frame ();
		Assert.Equal ("Score: 75", GameObject.Find ("Score").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.False (shape.gameObject.activeSelf);
		Assert.Contains (GameObject.Find ("ExplosionSoundController").GetComponents<AudioSource> (), s => s.isPlaying);
		Assert.True (GameObject.Find ("SceneRenderer").GetComponent<Renderer> ().material.GetFloat ("_Radius") > 0);
		Color glow = shape.transform.Find ("Glow").GetComponent<SpriteRenderer> ().color;
		// Index 3 of the explosion particles' colour animation must equal the broken shape's glow.
		Assert.Equal (glow, GameObject.Find ("Particles3(Clone)").GetComponent<ParticleAnimator> ().colorAnimation[3]);
		Assert.Equal (75, HealthbarScript.Instance.health);

		// Runs cycles 2 to 8, seven in all: each breaks every alive shape in up to 50 rounds of
		// 0.2 s, then expects the CycleMaster sound and, 2.1 s later, one more orbit.
		for (int cycle = 2; cycle <= 8; ++cycle) {
			for (int i = 0; i < 50 && boss.ExoShape.Shapes.Exists (s => s.IsAlive); ++i) {
				foreach (Shape s in boss.ExoShape.Shapes.FindAll (s => s.IsAlive && s.IsDamagable)) {
					s.Hit (ColorOf (s), 5, s.transform.position);
				}
				PlayerLoop.Run (0.2f);
			}
			Assert.True (GameObject.Find ("CycleMaster").GetComponent<AudioSource> ().isPlaying);
			int orbits = boss.Orbits.Count;
			PlayerLoop.Run (2.1f);
			Assert.Equal (orbits + 1, boss.Orbits.Count);
		}
		// After the seventh extra cycle the camera's orthographic size is 6 and the AutoReviver
		// sits at x = -9, checked to three decimals.
		Assert.Equal (6, Camera.main.orthographicSize);
		Assert.Equal (-9, GameObject.Find ("AutoReviver").transform.position.x, 3);
	}

	[Fact]
	public void AShapeTakesDamageOnlyFromBulletsOfItsColour () {
		GameObject player = World.StartGame ();
		Shape shape = World.Find<Boss> ().ExoShape.Shapes.Find (s => s.IsDamagable);
		Health health = shape.GetComponent<Health> ();
		BulletColor own = ColorOf (shape);
		// Picks a colour that differs from the shape's own: red, or yellow when the shape is red.
		Bullet other = Fire (player, own == BulletColor.red ? BulletColor.yellow : BulletColor.red, shape);
		// A wrong-coloured bullet dies on contact and leaves health at 5; the right colour then
		// takes it to 4.
		Assert.Equal (5, health.cur);
		Assert.False (other.IsAlive);
		Fire (player, own, shape);
		Assert.Equal (4, health.cur);
	}

	[Fact]
	public void AJoinPressOnAnotherPlayersJoinFrameDoesNotCountAsReady () {
		World.Start ();
		InputDevice pad = World.Pad ();
		World.Press (KeyCode.RightShift);
		// RightShift stays held through the frame in which the pad joins, and is released only
		// before the pad's second Start.
		Input.PressKey (KeyCode.RightShift);
		World.Press (pad, InputControlType.Start);
		Input.ReleaseKey (KeyCode.RightShift);
		World.Press (pad, InputControlType.Start);
		// The pad has readied, but the held key did not ready the keyboard player, so the scene is
		// still the lobby until RightShift is pressed anew.
		Assert.Equal ("lobby", Application.loadedLevelName);
		World.Press (KeyCode.RightShift);
		Assert.Equal ("game", Application.loadedLevelName);
	}

	[Fact]
	public void TheSpiralFiresWithTheOrbitsPrepareSpiralShootChose () {
		World.StartGame ();
		Boss boss = World.Find<Boss> ();
		boss.BeginRage (0.1f);
		// Adds a third orbit, so index 2 below exists.
		boss.AddNewOrbit ();
		PrepareSpiralShoot prepare = new PrepareSpiralShoot (boss);
		Assert.True (prepare.Prepare ());
		prepare.Enter ();
		new SpiralShoot (boss).Enter ();
		// Only the first weapons of orbits 0 and 1 fire and orbit 2's does not, so SpiralShoot
		// uses the orbits that PrepareSpiralShoot chose rather than every orbit.
		Assert.True (boss.Orbits[0].Weapons[0].IsShooting () && boss.Orbits[1].Weapons[0].IsShooting ());
		Assert.False (boss.Orbits[2].Weapons[0].IsShooting ());
	}
}
