/*
 * Alternates waiting and shooting phases: while waiting, all orbits spin fast for 0.2 to 0.4
 * seconds; while shooting, one random orbit fires for 0.2 to 0.5 seconds as the orbits slow down.
 * It finishes when a shooting phase ends with the drawn shot count reached.
 */
using UnityEngine;

public class ShootNTimesWithAnyOrbit : AbstractState {
	int minDesiredShots;
	int maxDesiredShots;
	int desiredShots;
	int numShots;
	float timeToWaitBetweenShots;
	float timeToShoot;
	int curShootingOrbit = -1;
	State state = State.Wait;

	int ExistingOrbits {
		get { return boss.Orbits.Count; }
	}

	public ShootNTimesWithAnyOrbit(IBoss boss, int minShots = 6, int maxShots = 15) : base(boss){
		minDesiredShots	= minShots;
		maxDesiredShots = maxShots;
	}

	enum State {
		Shoot, Wait
	}

	public override void Enter ()
	{
		base.Enter ();
		// The maximum is excluded, so the defaults 6 and 15 give 6 to 14 shots.
		desiredShots = Random.Range(minDesiredShots, maxDesiredShots);
		numShots = 0;
		StartWaiting();
	}

	void StartWaiting(){
		elapsed = 0;
		state = State.Wait;
		
		if(curShootingOrbit != -1){
			boss.Orbits[curShootingOrbit].StopShootingAllWeapons();
		}
		boss.StartRotatingAllOrbitsWithDifferentSpeeds(180, 360);
		timeToWaitBetweenShots = Random.Range(0.2f, 0.4f);
	}
	
	void StartShooting(){
		elapsed = 0;
		state = State.Shoot;
		timeToShoot = Random.Range(0.2f, 0.5f);
		curShootingOrbit = Random.Range(0, ExistingOrbits);
		// An orbit whose first weapon is a laser ray stays silent, but the turn still counts as a
		// shot.
		if(boss.Orbits[curShootingOrbit].Weapons[0].Type != WeaponType.LaserRay)
			boss.Orbits[curShootingOrbit].StartShootingAllWeapons();
		boss.StartRotatingAllOrbitsWithDifferentSpeeds(10, 30);
		numShots++;
	}

	// Update is called once per frame
	public override void Update (float deltaTime)
	{
		base.Update(deltaTime);
		if(state == State.Shoot){
			if(elapsed > timeToShoot){
				// Example: three shots run wait, shoot, wait, shoot, wait, shoot, then finish.
				if(numShots >= desiredShots){
					this.isFinished = true;
				} else {
					StartWaiting();
				}
			}
		} else if(state == State.Wait){
			if(elapsed > timeToWaitBetweenShots){
				StartShooting();
			}
		}
	}

	public override void Exit ()
	{
		base.Exit ();
		if(curShootingOrbit != -1){
			boss.Orbits[curShootingOrbit].StopShootingAllWeapons();
	
		}
	}
}
