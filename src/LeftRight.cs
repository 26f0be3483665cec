/*
 * Fans the boss's orbits out toward far points spread over an arc, horizontally or vertically,
 * turns each toward its point every frame, and finishes on a frame when Helpers.TurnToPos returns
 * false for all of them; Exit stops and switches off every orbit.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using InControl;

public class LeftRight : AbstractState {
	float turnTime = 2.0f;
	float shootTime = 2.0f;
	float turnSpeed = 125.0f;
	float openAngle = 40.0f;
	const int LINE_BULLET_ORBITS_REQUIRED = 1;
	const int TURN_SPEED = 90;
	Vector2 direction;
	Dictionary<IOrbit, Vector3> desiredLookPositions = new Dictionary<IOrbit, Vector3>();
	public bool once = true;

    public LeftRight (IBoss boss, bool shootHorizontally):base(boss){
		if(shootHorizontally) {
			direction = new Vector2(10000, 0);
			openAngle = Mathf.Abs(openAngle);
		} else {
			direction = new Vector2(0, 10000);
			// Vertical flips the angle's sign so the fan runs the other way: from 90 degrees the
			// first target sits at 130 and the steps go down.
			openAngle = -Mathf.Abs(openAngle);
		}
	}

	public override void Enter ()
	{
		base.Enter ();
		Vector2 currDirection = direction;

		currDirection = Quaternion.AngleAxis(-openAngle, Vector3.forward) * currDirection;
		desiredLookPositions.Clear();
		foreach(var orbit in boss.Orbits){
			orbit.StopShootingAllWeapons();
			orbit.StopRotating();
			orbit.SetActive();
			desiredLookPositions[orbit] = new Vector3(currDirection.x, currDirection.y, 0);
			// Example: horizontal with four orbits starts at -40 degrees and steps by 80 / 4 = 20,
			// giving targets at -40, -20, 0 and 20.
			currDirection = Quaternion.AngleAxis(openAngle * 2 / boss.Orbits.Count, Vector3.forward) * currDirection ;
		}
	}

	public override void Update(float deltaTime){
		base.Update(deltaTime);
		var isFinished = true;
		foreach(var desiredPositionEntry in desiredLookPositions){
			var desiredPositionMet = Helpers.TurnToPos(desiredPositionEntry.Key.GameObject.transform, desiredPositionEntry.Value, turnSpeed);
			isFinished &= !desiredPositionMet;
		}
		this.isFinished = isFinished;
	}

	public override void Exit ()
	{
		base.Exit ();
		foreach(var orbit in boss.Orbits){
			orbit.StopRotating();
			orbit.StopShootingAllWeapons();
			orbit.SetOff();
		}
	}
}
