/*
 * Spins this object about z and carries weapon instances as children on a circle of Radius. Start
 * picks a random speed between the default bounds and a random direction, and Update applies it
 * each frame unless the direction is None. AddWeapon uses the radius current at call time, so
 * Radius must be set first; SetIdle, SetOff and SetActive change the state, and the shooting calls
 * reach every held weapon.
 */
using UnityEngine;
using System.Collections.Generic;

public class Orbit : MonoBehaviour, IOrbit {
	float radius;

	public enum RotDirection {
		Left, Right, None
	}

	public enum State{
		Active, Idle, Off
	};

	State state = State.Idle;
	public State CurState{ get { return state; } }

	float curRotSpeed;
	RotDirection curRotDirection = RotDirection.None;

	float rageRotSpeed;
	public float defaultMinRotSpeed = 5;
	public float defaultMaxRotSpeed = 30;
	public float idleRotSpeed = 10;
	
	Vector3 rotationVector = new Vector3(0, 0, 0);

	// Used for weapon instantiation
	List<IWeapon> weapons = new List<IWeapon>();

	void Awake()
	{
	}
	void Start() {
		float rotationSpeed = Random.Range(defaultMinRotSpeed, defaultMaxRotSpeed);
		RotDirection dir = (Random.Range(0, 2) == 0 ? RotDirection.Left : RotDirection.Right);

		StartRotating(rotationSpeed, dir);
	}

	void Update() {
		if (curRotDirection != RotDirection.None)
		{
			// Left turns by a positive angle about z, Right by a negative one; speed 30 at dt 0.02
			// is 0.6 degrees per frame.
			float dirMultiplier = (curRotDirection == RotDirection.Left ? 1 : -1);

			float rotSpeed = curRotSpeed*dirMultiplier;
			rotationVector.z = rotSpeed * Time.deltaTime;
			transform.Rotate(rotationVector);
		}
	}

	public float Radius {
		get { 
			return radius; 
		}
		set { 
			radius = value; 
		}
	}

	public List<IWeapon> Weapons {
		get { return weapons; }
	}

	public GameObject GameObject {
		get { return gameObject; }
	}

	public void AddWeapon(GameObject weaponPrefab) {
		// Find a random angle and an offset to not reject multi weapon orbit configurations
		float angle = Random.Range(0, 2) * 180;

		AddWeapon(weaponPrefab, angle);
	}

	public void AddWeapon(GameObject weaponPrefab, float offsetInDegrees) {
		GameObject weaponObject = Instantiate(weaponPrefab);

		var weapon = weaponObject.GetComponent<IWeapon>();
		if (weapon == null)
		{
			Debug.LogError("No weapon component found on: " + weaponObject.name);
			return;
		}
		weapons.Add(weapon);
		// Rotating (0, radius, 0) by minus the offset moves clockwise: offset 90 with radius 2
		// gives local position (2, 0), and the same rotation points the weapon outward.
		Quaternion rotationUp = Quaternion.AngleAxis(-offsetInDegrees, new Vector3(0, 0, 1));

		Vector3 position = rotationUp * new Vector3(0, radius, 0);
		position.z = 0;
		weaponObject.transform.parent = transform;
		weaponObject.transform.localPosition = position;

		weaponObject.transform.localRotation = rotationUp;
	}

	public void StartRotating(float speed, RotDirection rotDir) {
		curRotSpeed = speed;
		curRotDirection = rotDir;
	}

	public void StopRotating() {
		curRotDirection = RotDirection.None;
	}

	void OnDrawGizmos() {
	}

	public void SetIdle() {
		state = State.Idle;
		StartRotating(idleRotSpeed, Helpers.RandomRotDirection());
	}

	public void SetOff() {
		state = State.Off;
		StopRotating();
	}

	public void SetActive() {
		state = State.Active;
	}

	public void StartShootingAllWeapons() {
		state = State.Active;

		foreach (IWeapon weapon in weapons) {
			weapon.StartShooting();
		}
	}

	public void StopShootingAllWeapons() {
		foreach (IWeapon weapon in weapons) {
			weapon.StopShooting();
		}
	}

	public void StartRage() {
		rageRotSpeed = Random.Range(250, 400);
	}

	public void StopRage() {
		rageRotSpeed = 0;
	}
}
