using UnityEngine;

/// <summary>
/// Shoots once with all orbits
/// </summary>
public class ShootOnceWillAllOrbits : AbstractState 
{
    private int maxOrbits; 
    private float shootDuration = 0.4f; // seconds
    public ShootOnceWillAllOrbits(IBoss boss, int maxOrbits = 5) : base(boss)
    {
        this.maxOrbits = maxOrbits;
    }


	public override void Enter () 
    {
        base.Enter();

        var numOrbitsOnBoss = boss.Orbits.Count;

        // When the boss has fewer orbits than allowed, every orbit fires; with equal counts the
        // random branch below still covers each orbit once.
        if (maxOrbits > numOrbitsOnBoss){ // so that all orbits shoot at once
            foreach (var orbit in boss.Orbits)
            {
                // Only the first weapon's type decides for the whole orbit; an orbit with no
                // weapons throws here.
                if (orbit.Weapons[0].Type != WeaponType.LaserRay){ // only weapons that can shoot once....
                   orbit.StartShootingAllWeapons(); 
                }
            }
            return;
        }

        // if we reach here, the amount of orbits that is allowed to shoot is smaller than the amount of orbits
        // on the boss -> we have to randomize that
        var startIndex = Random.Range(0, numOrbitsOnBoss);
        // Walks maxOrbits consecutive orbits from a random start and wraps: 5 orbits, maxOrbits 3,
        // start 3 gives 3, 4, 0.
        for (int i = 0; i < maxOrbits; i++)
        {
            var index = startIndex++ % numOrbitsOnBoss;
            if (boss.Orbits[index].Weapons[0].Type != WeaponType.LaserRay)
            { // only weapons that can shoot once....
                boss.Orbits[index].StartShootingAllWeapons(); 
            }

        }
    }

    /// <summary>
    /// Computation per frame
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if(elapsed > shootDuration)
        {
            isFinished = true;
        }
    }

    /// <summary>
    /// Last frame will be executed before this state leaves control
    /// </summary>
    public override void Exit()
    {
        // Stops every orbit, including ones that were never started above.
        base.Exit();
        foreach (var orbit in boss.Orbits)
        {
            orbit.StopShootingAllWeapons();
        }
    }
}
