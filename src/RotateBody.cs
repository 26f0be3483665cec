/*
 * Spins the boss body at a random speed for a set time, then returns it to the default rotation
 * speed on Exit.
 */
using UnityEngine;

public class RotateBody : AbstractState {

	public RotateBody (IBoss boss, float time) : base(boss)
	{
		duration = time;
	}

	public override void Enter ()
	{
		base.Enter ();
		// Integer Random.Range excludes its maximum, so the speed is 360 to 899.
		boss.StartRotating(Random.Range(360,900));
	}

	public override void Update(float deltaTime){
		base.Update(deltaTime);
		if(elapsed > duration){
			isFinished = true;
		}
	}

	public override void Exit ()
	{
		base.Exit ();
		boss.StartRotating(Boss.DEFAULT_ROT_SPEED);
	}
}
