using UnityEngine;

public class SpiralShoot : AbstractState
{
    public SpiralShoot(IBoss boss, float duration = 7f) : base(boss)
    {
        // Expects PrepareSpiralShoot to have set one or two orbits Active; Enter uses only those.
        needsPreparation = true;
        this.duration = duration;
    }

    /// <summary>
    /// Lets all active orbits shoot while rotating in the same direction
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        relevantOrbits.Clear();
        // Replaces the constructor's duration on every Enter.
        duration = Random.Range(3f, 7f);
        // pick rotation and speed
        Orbit.RotDirection dir = Helpers.RandomRotDirection();
        // The int overload gives a speed from 15 to 29.
        var speed= Random.Range(15, 30);

        // get all active orbits
        foreach (var orbit in boss.Orbits) 
        {
            if (orbit.CurState == Orbit.State.Active)
            {
                relevantOrbits.Add(orbit);
                orbit.StartShootingAllWeapons();
                orbit.StartRotating(speed, dir);
            }
        }

        // SAFETY
        if (relevantOrbits.Count == 0)
        {
            Debug.LogError(" no relevanat orbits found - error in preparation?");
        }
        // These checks only log; the state runs on with whatever orbits were found.
        if (relevantOrbits.Count > 2)
        {
            Debug.LogError("too many orbits for laser found - error in prep?");
        }


    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // Check state exit
        if (elapsed > duration)
        {
            isFinished = true;
        }
    }

    /// <summary>
    /// Orbit state exit
    /// </summary>
    public override void Exit()
    {
        base.Exit();
        foreach (var orbit in relevantOrbits)
        {
            orbit.StopShootingAllWeapons();
            orbit.SetOff();
        }
    }
}
