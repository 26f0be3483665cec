using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Interface for boss
/// </summary>
public interface IBoss
{
    // Exo shape
    IExoShape ExoShape { get; }

    // List of 3-5 orbits
    List<IOrbit> Orbits { get; }

    // Starts rotating all orbits lets orbits rotate with different speeds
    // and random rotation directions between minspeed and maxspeed
    void StartRotatingAllOrbitsWithDifferentSpeeds(float minSpeed = 90, float maxSpeed = 360);

    // Stops to rotate all orbits
    void StopRotatingAllOrbits();

    // Check if boss finished setting up orbits
    bool FinishedSetup { get; }

    void BeginRage(float intensity); // set intens between 0f and 0.5 -> to high would be weird
    void StopRage();

    // to be called when boss shall grow
    void Grow(int numAdditionalOrbits = 1);

    void EnterNormalState(); // reset orbit speed etc
    /// <summary>
    /// Takes only a speed; unlike IOrbit.StartRotating, no direction is passed here.
    /// </summary>
    void StartRotating(float speed);
}
