/*
 * Picks up to two orbits that carry weapons and turns them to face up and right, ahead of the
 * spiral attack. Prepare must run before Enter, as Enter and Update only use the orbits it stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrepareSpiralShoot : AbstractState {

	const int LINE_BULLET_ORBITS_REQUIRED = 1;
	const int MAX_LINE_BULLET_ORBITS = 2;
	const int TURN_SPEED = 120;
	Dictionary<IOrbit, Vector3> desiredLookPositions = new Dictionary<IOrbit, Vector3>();

	public PrepareSpiralShoot (IBoss boss) : base(boss)
	{
	}

	public override bool Prepare () {
		 base.Prepare();
		relevantOrbits.Clear();
		var lineBulletOrbitsFound = 0;
		foreach(var orbit in boss.Orbits){
			foreach(var weapon in orbit.Weapons){
				// Any orbit with at least one weapon counts once: the break after the first weapon
				// moves on to the next orbit.
				++lineBulletOrbitsFound;
				relevantOrbits.Add(orbit);

				if(lineBulletOrbitsFound == MAX_LINE_BULLET_ORBITS){
                    return true;
				}

				break;
			}
		}
		// True with one orbit found; with none the state reports not ready.
		return lineBulletOrbitsFound >= LINE_BULLET_ORBITS_REQUIRED;
	}

	public override void Enter ()
	{
		base.Enter ();
		
		// All orbits go idle first, then only the chosen ones are made active.
		foreach(var orbit in boss.Orbits){
			orbit.SetIdle();
		}
		
		foreach(var orbit in relevantOrbits){
			orbit.StopRotating();
			orbit.SetActive();
		}

		desiredLookPositions.Clear();
		if(relevantOrbits.Count > 0)
			desiredLookPositions[relevantOrbits[0]] = new Vector3(0, 100000, 0);
		if(relevantOrbits.Count > 1)
			desiredLookPositions[relevantOrbits[1]] = new Vector3(100000, 0, 0);

	}

	public override void Update(float deltaTime){
		base.Update(deltaTime);
		var isFinished = true;
		// With no chosen orbits the dictionary is empty and the state finishes on its first
		// Update.
		foreach(var desiredPositionEntry in desiredLookPositions){
			var desiredPositionMet = Helpers.TurnToPos(desiredPositionEntry.Key.GameObject.transform, desiredPositionEntry.Value, TURN_SPEED);
			isFinished &= !desiredPositionMet;
		}
		this.isFinished = isFinished;
	}
	
}
