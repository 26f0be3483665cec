using UnityEngine;
 
/// <summary>
/// Activates orbits - start rotating, stop and let them shoot one after the other
/// </summary>
public class StartStop : AbstractState
{
    private const int LINE_BULLET_ORBITS_REQUIRED = 1;
    private const int TURN_SPEED = 90;
    private int orbitIndex = 0;

    private float turnTime = 2.0f; // time in which orbit is turning
    private float shootTime = 2.0f; // time in which orbit is shooting
    private float turnSpeed = 300f;
    public bool once = true;
    public StartStop(IBoss boss) : base(boss)
    {
    }

    /// <summary>
    /// First frame of this state
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        foreach (var orbit in boss.Orbits)
        {
            orbit.StopShootingAllWeapons();
            orbit.StopRotating();
            orbit.SetActive();
            orbit.StartRotating(turnSpeed, Helpers.RandomRotDirection());
        }
    }

    /// <summary>
    /// Each time this state is active
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // Check state exit
        if (elapsed > turnTime)
        {
            // The once flag limits stop-and-shoot to a single frame per orbit instead of every
            // frame after turnTime.
            if (once){
            boss.Orbits[orbitIndex].StopRotating();
            boss.Orbits[orbitIndex].StartShootingAllWeapons();
                once = false;
            }
            // Each orbit gets turnTime plus shootTime, 4 seconds with the defaults; 3 orbits take
            // about 12 seconds.
            if (elapsed > turnTime + shootTime)
            {
                boss.Orbits[orbitIndex].StartRotating(turnSpeed, Helpers.RandomRotDirection());
                boss.Orbits[orbitIndex].StopShootingAllWeapons();
                
                orbitIndex++;
                // Restarts the timing for the next orbit; at least one orbit must exist, or index
                // 0 throws.
                elapsed = 0f;
                once = true;
                if(orbitIndex >= boss.Orbits.Count)
                {
                    isFinished = true;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Orbit state exit
    /// </summary>
    public override void Exit()
    {
        base.Exit();
        // So the next Enter begins again with the first orbit.
        orbitIndex = 0;
        // Resets
        foreach (var orbit in boss.Orbits)
        {
            orbit.StopRotating();
            orbit.StopShootingAllWeapons();
            orbit.SetOff();

        }
    }
}
