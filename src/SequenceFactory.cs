/*
 * Builds the boss's attack sequences as linked states: each builder creates its states, links each
 * to the next through Next and returns the first, so the whole sequence hangs off its head's
 * follow-up list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SequenceFactory {

	public SequenceFactory () {
	}

	public static IState CreateSpiralSequence(IBoss boss){		
		var wait1 = new Wait(boss, 1);
		var prepareSpiral = new PrepareSpiralShoot(boss);
		var spiral = new SpiralShoot(boss, 7);
		var wait2 = new Wait(boss, 0.5f);
		var shuffle = new Shuffle(boss, 2.5f);	
		
		// Each Next returns its argument, so this chain links the five states in order.
		wait1.Next(prepareSpiral).Next(spiral).Next(wait2).Next(shuffle);
		
		return wait1;
	}
	
	public static IState CreateRandomShotsSequence(IBoss boss){		
		// ShootNTimesWithAnyOrbit.Enter draws the shot count with the maximum excluded: 5 to 9
		// shots here, 1 to 3 below.
		var randomShoot1 = new ShootNTimesWithAnyOrbit(boss, 5, 10);
		var wait = new Wait(boss, 0.5f);
		var randomShoot2 = new ShootNTimesWithAnyOrbit(boss, 1, 4);
		randomShoot1.Next(wait).Next(randomShoot2);
		
		return randomShoot1;
	}
	
	public static IState CreateShootOnceWithAll(IBoss boss){		
		IState wait = new Wait(boss, 1);
		IState shootOnceWithAll = new ShootOnceWillAllOrbits(boss, 5);
		wait.Next(shootOnceWithAll);
		return wait;
	}	
	
	public static IState CreateChaoticSequence(IBoss boss){
		var list = new List<IState>();
		list.Add(new Wait(boss, 0.3f));
		// Gives seven states: one wait, then three pairs of wait and chaos shoot.
		for(var i = 0; i < 3; ++i){
			list.Add(new Wait(boss, 0.3f));
			list.Add(new ChaosShoot(boss));
		}
		
		// Links each state to the one after it; the last gets no follow-up.
		for(var i = 0; i < list.Count-1; ++i){
			list[i].Next(list[i+1]);
		}
		
		return list[0];
	}
	
	public static IState CreateStartStopSequence(IBoss boss){
		var list = new List<IState>();
		list.Add(new Wait(boss, 0.3f));
		list.Add(new StartStop(boss));
		list.Add(new Wait(boss, 0.3f));
		
		for(var i = 0; i < list.Count-1; ++i){
			list[i].Next(list[i+1]);
		}
		
		return list[0];
	}
	
	public static IState CreateLeftRightSequence(IBoss boss){
		var list = new List<IState>();
		
		list.Add(new Wait(boss, 0.3f));
		// Sweeps horizontally then vertically, each fan followed by a short pause and a
		// ShootWithAll state.
		list.Add(new LeftRight(boss, true));
		list.Add(new Wait(boss, 0.15f));
		list.Add(new ShootWithAll(boss, 3));
		list.Add(new Wait(boss, 0.5f));
		list.Add(new LeftRight(boss, false));
		list.Add(new Wait(boss, 0.15f));
		list.Add(new ShootWithAll(boss, 3));
		list.Add(new Wait(boss, 0.3f));
		
		for(var i = 0; i < list.Count-1; ++i){
			list[i].Next(list[i+1]);
		}
		
		return list[0];
	}
	
	public static IState CreateRotateBody(IBoss boss){
		var wait1 = new Wait(boss, 0.5f);
		// Float Random.Range includes both ends, so the spin lasts 0.5 to 1.4 seconds.
		var rotateBody = new RotateBody(boss, Random.Range(0.5f, 1.4f));
		var wait2 = new Wait(boss, 0.5f);
		wait1.Next(rotateBody).Next(wait2);
		return wait1;
	}
}
