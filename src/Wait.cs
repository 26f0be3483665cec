using UnityEngine;

/// <summary>
/// Waits for the specified time
/// </summary>
public class Wait : AbstractState
{
    /// <summary>
    /// This class does not touch orbits; it only waits until duration has passed.
    /// </summary>
    public Wait(IBoss boss, float time) : base(boss)
    {
        duration = time;
    }

    /// <summary>
    /// Each frame this state is active
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        // Check state exit
        if (elapsed > duration)
        {
            isFinished = true;
        }
    }
}
