using UnityEngine;
using System.Collections.Generic;

public interface IOrbit
{
    // Radius
    float Radius { get; set; }

    // List of weapons
    List<IWeapon> Weapons { get; }
    GameObject GameObject { get; }

    // Add weapon to orbit with offset in degrees
    void AddWeapon(GameObject weaponPrefab, float offsetInDegrees);
    // Add weapon to orbit without offset in degrees
    void AddWeapon(GameObject weaponPrefab);
    // Start rotating with speed and always in the same direction
    void StartRotating(float speed, Orbit.RotDirection dir);
    // Stop rotating
    void StopRotating();

    // Set orbit to idle -> can then get activated selectively
    void SetIdle();

    // Set orbit to off
    void SetOff();

    /// <summary>
    /// ShootWithAll and StartStop call this before rotating or shooting; their Exit calls SetOff.
    /// </summary>
    void SetActive();
    // Start all weapons
    void StartShootingAllWeapons();
    // Stop all weapons
    void StopShootingAllWeapons();

    /// <summary>
    /// SpiralShoot only uses orbits reading Active, so PrepareSpiralShoot's SetActive decides which orbits it takes.
    /// </summary>
    Orbit.State CurState { get; }

    void StartRage();
    void StopRage();
}
