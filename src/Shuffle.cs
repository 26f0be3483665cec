using UnityEngine;

/// <summary>
/// Shuffles orbit momentary
/// </summary>
public class Shuffle : AbstractState
{
    // For shuffle rotation speed
    private const float MIN_ROT_SPEED = 150f;
    private const float MAX_ROT_SPEED = 360f;
	
    public Shuffle(IBoss boss, float duration = 3f) : base(boss)
    {
        this.duration = duration;
    }

    /// <summary>
    /// Shuffles orbit
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        // No preparation needed - start of state
        // Random rotation
        foreach (var orbit in boss.Orbits)
        {
            // The int overload excludes the upper bound, so this yields 0 or 1, an even chance for
            // each direction.
            var rotDir = ((Random.Range(0, 2) == 0) ? Orbit.RotDirection.Right : Orbit.RotDirection.Left);
            var rotSpeed = Random.Range(MIN_ROT_SPEED, MAX_ROT_SPEED);
            orbit.StartRotating(rotSpeed, rotDir);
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
            // Rotation stops here, on the frame the state finishes, because this class has no Exit
            // override.
            isFinished = true;
            foreach (var orbit in boss.Orbits)
            {
                orbit.StopRotating();
            }
        }
    }
}
