/*
 * Fires the boss's orbits one at a time: all spin in random directions, and every 0.4 seconds the
 * next orbit whose first weapon isn't a laser ray takes over shooting, until none remain.
 */
using UnityEngine;
using InControl;

public class ChaosShoot : AbstractState {
	float turnTime = 0.4f;
	float turnSpeed = 100f;
	const int LINE_BULLET_ORBITS_REQUIRED = 1;
	const int TURN_SPEED = 90;
	int orbitIndex = -1;

	public ChaosShoot(IBoss boss) : base(boss){

	}

	public override void Enter ()
	{
		base.Enter ();
		// Starting far past turnTime makes the first Update pick an orbit at once.
		elapsed = 1000;
		foreach(var orbit in boss.Orbits){
			orbit.StopShootingAllWeapons();
			orbit.StopRotating();
			orbit.SetActive();
			orbit.StartRotating(turnSpeed, Helpers.RandomRotDirection());
		}
	}

	public override void Update(float deltaTime){
		base.Update(deltaTime);
		if(elapsed > turnTime){
			elapsed = 0;
			orbitIndex++;
			// Example: with three orbits where orbit 1 is a laser ray, orbit 0 fires first, orbit
			// 2 next, then the index passes the end and the state finishes.
			while(orbitIndex < boss.Orbits.Count && boss.Orbits[orbitIndex].Weapons[0].Type == WeaponType.LaserRay){
				orbitIndex++;
			} 
			if(orbitIndex >= boss.Orbits.Count){
				isFinished = true;
				return;
			}
			foreach(var orbit in boss.Orbits) {
				orbit.StopShootingAllWeapons();
			}

			boss.Orbits[orbitIndex].StartRotating(turnSpeed, Helpers.RandomRotDirection());
			boss.Orbits[orbitIndex].StartShootingAllWeapons();
		}
	}

	public override void Exit ()
	{
		base.Exit ();
		// Resetting here lets a later Enter start again from the first orbit.
		orbitIndex = -1;
		foreach(var orbit in boss.Orbits){
			orbit.StopRotating();
			orbit.StopShootingAllWeapons();
			orbit.SetOff();
		}
	}

}
