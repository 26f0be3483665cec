/*
 * Finishes once more than the given time has passed, counting its own timer and resetting it so
 * the state can run again.
 */
using UnityEngine;

public class AimedAttacks : AbstractState
{
	float timeToWait;
	float timeWaited;
	
	public AimedAttacks (IBoss boss, float time) : base(boss)
	{
		timeToWait = time;
	}

	public override void Update(float deltaTime){
		timeWaited += deltaTime;
		if(timeWaited > timeToWait){
			timeWaited = 0;
			isFinished = true;
		}
	}
}
