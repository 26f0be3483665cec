/*
 * Declares the contract for objects that react to a bullet's color, damage and hit position.
 */
using UnityEngine;

public interface IHitable
{
    void Hit(BulletColor color, float damage, Vector3 bulletPos);
}
