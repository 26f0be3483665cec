/*
 * Runs the boss: a core shape found under the child "Mi", orbits that carry weapons, and a state
 * machine of attack sequences. Update advances the states and spins the body only while status is
 * Default. Grow and BeginRage stop the running state and change status. EnterNormalState rebuilds
 * the state graph from a root Wait state and starts it, so it has to follow a Grow or a rage
 * before attacks resume.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boss : MonoBehaviour, IBoss
{
	public const float DEFAULT_ROT_SPEED = 5;
	public float angleOffset = 90;
	public List<GameObject> weaponPrefabs;
	public GameObject orbitPrefab;

	private bool prevRMouse=false;
	private IExoShape exoShape;
    private IState curState;
    private IState godState;
    private List<IOrbit> orbits = new List<IOrbit>();
	private List<IState> allStates = new List<IState> ();
	private Status status;
	private enum Status
	{
		Setup,
		Default,
		Rage,
		Grow
	}
	Vector3 curRot = new Vector3 (0,0,0);

	public IExoShape ExoShape {
		get {
			return exoShape;
		}
	}

	int NumOrbits {
		get {
			return orbits.Count;
		}
	}

	public List<IOrbit> Orbits {
		get {
			return orbits;
		}
	}

	public bool FinishedSetup {
		get {
			// Stays false until Grow, BeginRage or EnterNormalState moves status out of Setup.
			return status != Status.Setup;
		}
	}

	void Awake ()
	{
		exoShape = transform.FindChild ("Mi").GetComponent<IExoShape> ();
		status = Status.Setup;
	}

	void Start ()
	{
		// Registers the Health of every Revivor in the scene with PlayerManager once, at Start.
		foreach (Revivor r in GameObject.FindObjectsOfType<Revivor>()) {
			PlayerManager.Instance.RegisterPlayer (r.GetComponent<Health> ());
        }
	}

	void InitStartState ()
	{
		curState.Prepare ();
		curState.Enter ();
	}

	void ConfigureStates ()
	{
        // godState is a zero-length Wait whose follow-ups are the attack sequences. UpdateStates
        // returns to it whenever a finished state has no follow-ups, so attacks keep cycling.
        godState = new Wait(this, 0f);

        godState.Next(SequenceFactory.CreateSpiralSequence(this));
        godState.Next(SequenceFactory.CreateRandomShotsSequence(this));
        godState.Next(SequenceFactory.CreateShootOnceWithAll(this));
        godState.Next(SequenceFactory.CreateChaoticSequence(this));
        godState.Next(SequenceFactory.CreateStartStopSequence(this));
        godState.Next(SequenceFactory.CreateLeftRightSequence(this));
        godState.Next(SequenceFactory.CreateRotateBody(this));
        godState.Next(SequenceFactory.CreateRotateBody(this));

        // curState is replaced by a new graph each time this runs.
        curState = godState;
    }
	
	void Update ()
	{
        bool curRMouse = Input.GetMouseButton(1);
		if (status == Status.Default) {
			UpdateStates ();
			transform.Rotate (curRot * Time.deltaTime);
		} else if (status == Status.Grow) {
		} else if (status == Status.Rage) {
		}
        prevRMouse = curRMouse;
    }

	private void UpdateStates ()
	{
		curState.Update (Time.deltaTime);
		if (curState.IsFinished) {
			// The finished state's Exit runs before its follow-up list is read, and the successor
			// gets Prepare and then Enter.
			curState.Exit ();
			List<IState> followUp = curState.FollowUpStates;
			if (followUp.Count == 0) {
				curState = godState;
			} else {
				// The int overload of Random.Range excludes its upper bound, so each follow-up is
				// equally likely.
				curState = followUp [UnityEngine.Random.Range (0, followUp.Count)];
			}
			curState.Prepare ();
			curState.Enter ();
		}
	}

	public void AddNewOrbit ()
	{
		GameObject newOrbit = GameObject.Instantiate<GameObject> (orbitPrefab);
		newOrbit.transform.parent = transform;

		IOrbit o = newOrbit.GetComponent<Orbit> ();
		orbits.Add (o);

		GameObject weaponPrefab = weaponPrefabs [UnityEngine.Random.Range (0, weaponPrefabs.Count)];
		// Each new orbit is 0.7 wider than the one before: the first gets Count 1 and radius 1.0,
		// the second 1.7, the third 2.4.
		o.Radius = 0.3f + orbits.Count * 0.7f;
		o.AddWeapon (weaponPrefab, 0);
		// Two copies of one randomly chosen weapon sit on opposite sides of the orbit, at 0 and
		// 180.
		o.AddWeapon (weaponPrefab, 180);

		// The orbit sprite is scaled to the radius so the drawn ring matches the orbit size.
		newOrbit.transform.Find ("OrbitSprite").transform.localScale = new Vector3 (o.Radius, o.Radius, 1);
	}

	private void OnDrawGizmos ()
	{
	}


	public void StartRotating (float speed)
	{
		// Update multiplies curRot by deltaTime before Transform.Rotate, so speed is degrees per
		// second about the z axis.
		curRot.z = speed;
	}

	public void StartRotatingAllOrbitsWithDifferentSpeeds (float minSpeed = 90, float maxSpeed = 360)
	{
		foreach (IOrbit o in Orbits) {
			o.StartRotating (UnityEngine.Random.Range (minSpeed, maxSpeed), Helpers.RandomRotDirection ());
		}
	}
	public void StopRotatingAllOrbits ()
	{
		foreach (IOrbit o in Orbits) {
			o.StopRotating ();
		}
	}

	void StopCurrentState ()
	{
		if (curState != null) {
			curState.Exit ();
			// Setting curState to null makes a second call do nothing.
			curState = null;
		}
	}

	public void BeginRage (float intensity)
	{
		status = Status.Rage;
		StopCurrentState ();
		exoShape.startRage (intensity);
	}
	public void StopRage ()
	{
		exoShape.stopRage ();
	}

	public void Grow (int numAdditionalOrbits = 1)
	{
		status = Status.Grow;
		StopCurrentState ();
		// Each Grow enlarges the core body by 0.5 before Initialize rebuilds it.
		exoShape.BodyRadius += 0.5f;
		exoShape.Initialize ();

		for (int i = 0; i < numAdditionalOrbits; ++i) {
			AddNewOrbit ();
		}
	}

	public void EnterNormalState ()
	{
		status = Status.Default;
		ConfigureStates ();
		InitStartState ();
		status = Status.Default;
		StartRotating (DEFAULT_ROT_SPEED);
	}
}
