using UnityEngine;

public class LaserRay : MonoBehaviour
{
    public float damage = 2;

    /// <summary>
    /// Damage is dealt once per trigger entry, with no bullet color.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        other.GetComponent<IHitable>().Hit(BulletColor.NULL, damage, transform.position);
    }
}
