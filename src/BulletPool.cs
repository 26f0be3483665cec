/*
 * Keeps one growing list of Bullet instances per prefab, keyed by the prefab's instance ID, and
 * hands out the first one that is not alive before instantiating another. The pool is a lazily
 * created singleton. A returned bullet is not activated, so callers position it and call Activate
 * themselves, as Gun.ShootBullet does.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletPool : MonoBehaviour
{
    public static BulletPool Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject o = new GameObject();
                o.name = "BulletPool";
                // AddComponent runs Awake at once, so the dictionaries exist before the getter
                // returns.
                instance = o.AddComponent<BulletPool>();
            }
            return instance;
        }
    }

    void Awake()
    {
        bulletPrefabs = new Dictionary<int, GameObject>();
        bullets = new Dictionary<int, List<Bullet>>();
    }

    public Bullet RequestBullet(GameObject bulletPrefab)
    {

        int bulletId = bulletPrefab.GetInstanceID();

        if (!bullets.ContainsKey(bulletId))
        {
            bulletPrefabs.Add(bulletId, bulletPrefab);
            bullets[bulletId] = new List<Bullet>();			
        }

        return GetFreeBullet(bulletId);
    }

    private Bullet GetFreeBullet(int bulletId)
    {

        foreach (Bullet bullet in bullets[bulletId])
        {
            if (!bullet.IsAlive)
            {
				return bullet;
            }
        }
        // Lists only grow: with no free bullet, a new instance is added and kept.
        return AddBulletToPool(bulletId);
    }

    private Bullet AddBulletToPool(int bulletId)
    {
		GameObject bulletObj = Instantiate (bulletPrefabs [bulletId], this.transform.position, this.transform.rotation) as GameObject;
		bulletObj.transform.parent = this.transform; // just to keep the scene-graph clean

        Bullet newBullet = bulletObj.GetComponent<Bullet>();
        bullets[bulletId].Add(newBullet);
        return newBullet;
    }

    static BulletPool instance = null;
    Dictionary<int, GameObject> bulletPrefabs;
    Dictionary<int, List<Bullet>> bullets;
}
