/*
 * Base for boss behavior states: each holds its boss, a timer and a list of follow-up states, and
 * subclasses set isFinished from their own Update logic once Enter has reset the timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractState : IState {
	
	protected bool needsPreparation;
	protected bool isFinished;
	public List<IState> followUpStates = new List<IState>();
	protected IBoss boss;
	protected List<IOrbit> relevantOrbits = new List<IOrbit>();
	protected float duration;
	protected float elapsed;

	public AbstractState(IBoss boss){
		this.boss = boss;
	}

	public bool NeedsPreparation{
		get{return needsPreparation;}
	}

	public bool IsFinished {
		get{return isFinished;}
	}

	public List<IState> FollowUpStates {
		get{return followUpStates;}
	}

	public virtual bool Prepare () {
		return true;
	}

	public virtual void Enter () {
		isFinished = false;
		elapsed = 0;
	}

	public virtual void Update (float deltaTime) {
		elapsed += Time.deltaTime;
	}

	public virtual void Exit () {

	}

	/// <summary>
	/// Returns the argument, not this, so a.Next(b).Next(c) links a to b and b to c rather than
	/// giving a two follow-ups.
	/// </summary>
	public IState Next(IState followUpState){
		followUpStates.Add(followUpState);
		return followUpState;
	}

}
