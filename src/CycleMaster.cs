/*
 * Runs the boss fight in cycles. Each cycle grows the boss, restarts its attacks and subscribes to
 * the Health of every shape. Each shape death starts a short rage and updates the health bar, and
 * the last death ends the cycle with effects and a zoom check. Update then waits
 * TIME_BETWEEN_CYCLES seconds before starting the next cycle.
 */
using UnityEngine;

public class CycleMaster : MonoBehaviour
{
	private const float TIME_BETWEEN_CYCLES = 2f;

	enum State
	{
		Cycle,
		BetweenCycle
	}

	IBoss boss;
	int numShapesAlive;
	int totalShapes;
	State state = State.BetweenCycle;
	float elapsed;
	int currentCycle = 1;
	AudioSource creepyLaughter;
	int[] zoomOutCycles = new int[]{8, 10, 12};

	void Start ()
	{
		boss = FindObjectOfType<Boss> ();
		creepyLaughter = GetComponent<AudioSource> ();
		// The first cycle adds two orbits and later cycles add one.
		BeginNextCycle (2);
	}

	void BeginNextCycle (int numAdditionalOrbits = 1)
	{
		state = State.Cycle;
		boss.Grow (numAdditionalOrbits);
		boss.EnterNormalState ();
		RegisterHealthEvents ();
	}

	void RegisterHealthEvents ()
	{
		// Both counts are rebuilt from the boss's current shapes each cycle.
		numShapesAlive = 0;
		totalShapes = 0;
		foreach (Shape s in boss.ExoShape.Shapes) {
			s.GetComponent<Health>().OnHit += OnHit;
			s.GetComponent<Health>().OnDeath += OnDeath;
			numShapesAlive++;
			totalShapes++;
		}
	}

	void OnHit(Health sender, float dmg)
	{
        
    }

	void OnDeath (Health sender)
	{
		// Unsubscribing stops a dead shape from being counted again.
		sender.OnHit -= OnHit;
		sender.OnDeath -= OnDeath;
		boss.BeginRage (0.3f);
		// The rage lasts 1.5 seconds, after which StopRage puts the boss back into its normal
		// state.
		Invoke ("StopRage", 1.5f);
		numShapesAlive--;
		// Gives the share of shapes still alive as a percentage: 3 of 4 alive gives 75.
		float val = ((float)numShapesAlive / totalShapes) * 100;
		HealthbarScript.Instance.setHealth (val);

		if (numShapesAlive <= 0) {
			state = State.BetweenCycle;
            ShockWave.Instance.InitiateBigShockWave(Vector3.zero);
            ParticleManager.Instance().CycleEnd(Vector2.zero);
			creepyLaughter.Play ();
            
			ZoomOut ();
        }
    }

	void ZoomOut ()
	{
		currentCycle++;
		// On reaching cycle 8, 10 or 12, the camera's orthographic size grows by one and the
		// object named AutoReviver moves one unit left.
		int idx = System.Array.IndexOf (zoomOutCycles, currentCycle);
		if (idx > -1) {
			Camera.main.orthographicSize++;
			GameObject.Find ("AutoReviver").transform.Translate (-1, 0, 0);
		}
	}

	void StopRage ()
	{
		boss.StopRage();
		boss.EnterNormalState ();
	}

    bool prevRM = false;
    private bool debug = false;
	void Update ()
	{
        if (debug)
        {
            bool curRM = Input.GetMouseButton(1);
            if (prevRM && !(curRM))
            {
                foreach (Shape s in boss.ExoShape.Shapes)
                    s.GetComponent<Health>().Hit(100000);
            }
            prevRM = curRM;
        }

		if (state == State.BetweenCycle) {
			elapsed += Time.deltaTime;
			if (elapsed > TIME_BETWEEN_CYCLES) {
				elapsed = 0;
				BeginNextCycle ();
			}
		}
	}
}
