using UnityEngine;

/// <summary>
/// Activates all orbits and lets them shoot
/// </summary>
public class ShootWithAll : AbstractState
{
    public ShootWithAll(IBoss boss, float time)
        : base(boss)
    {
        duration = time;
    }

    /// <summary>
    /// Activates all orbits and lets them shoot
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        // No preparation needed - start of state

        foreach (var orbit in boss.Orbits)
        {
            // Stopping first clears whatever a previous state left running, so every orbit fires
            // from a standstill.
            orbit.StopShootingAllWeapons();
            orbit.StopRotating();
            orbit.SetActive();
            orbit.StartShootingAllWeapons();
      
        }
    }

    /// <summary>
    /// Each frame
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        // Check end of state
        if (elapsed > duration)
        {
            isFinished = true;
        }
    }

    /// <summary>
    /// Last frame of state
    /// </summary>
    public override void Exit()
    {
        base.Exit();
        // Leaves every orbit off and still, whatever it was doing before.
        foreach (var orbit in boss.Orbits)
        {
            orbit.StopRotating();
            orbit.StopShootingAllWeapons();
            orbit.SetOff();
        }
    }
}
