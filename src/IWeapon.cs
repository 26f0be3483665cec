using UnityEngine;

/// <summary>
/// NULL comes first, so default(BulletColor) is NULL.
/// </summary>
public enum BulletColor {NULL, cyan, magenta, red, yellow};
/// <summary>
/// NULL comes last, so default(WeaponType) is LaserRay, not NULL.
/// </summary>
public enum WeaponType { LaserRay, BulletSpray, BulletLine, NULL};

/// <summary>
/// Interface for weapon
/// </summary> 
public interface IWeapon
{
    // Type of weapon
    WeaponType Type { get; }

    // Charge weapon (e g play charge particle)
    void Charge();

    // Start shooting with this weapon
    void StartShooting();

    // Stop shooting with this weapon
    void StopShooting();

    bool IsShooting();

}
