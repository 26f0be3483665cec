/*
 * Projectile gun that, while in the shoot state, fires a volley of beamCount bullets from
 * BulletPool every fireRate seconds and kicks back once per volley.
 */
using System;
using UnityEngine;

public class Gun : BaseGun
{

    public GameObject bulletPrefab;
    public float beamAngle = 0f; // the angle between two beams, in degrees
    public float beamDistance = 0f;
    public int beamCount = 1;
    public float fireRate = 0.1f; // allowed to fire one bullet set every x seconds

    private float fireTime;
    private float maxRandom = 1f;


    public override void StartShooting()
    {
        base.StartShooting();
        // Any value above fireRate makes the first Shoot call fire at once.
        fireTime = 1000;
    }

    protected override void Update()
    {
        base.Update();
        if (gunState == GunStates.shoot)
        {
            Shoot();
        }
    }

    private void Shoot()
    {
        fireTime += Time.deltaTime;
        if (fireTime > fireRate)
        {
            // Reset to zero rather than reduced by fireRate, so time left over in the frame is
            // dropped.
            fireTime = 0;

			Vector3 lineDir = new Vector3(-this.transform.up.y, this.transform.up.x, 0f).normalized; // perpendicular to forward-vector, rotated 90° left
			// Beams are centred on the gun. With beamCount 3 and beamDistance 0.2, the first
			// starts 0.2 behind along lineDir, then 0, then 0.2. A beamAngle of 10 likewise gives
			// -10°, 0° and +10°, each jittered by up to maxRandom degrees.
			Vector3 pos = this.transform.position - (beamCount - 1) * 0.5f * lineDir * beamDistance;

			Quaternion beamRot = this.transform.rotation * Quaternion.AngleAxis(-((beamCount - 1) * 0.5f) * beamAngle, Vector3.forward);
			Quaternion beamDiff = Quaternion.AngleAxis(beamAngle, Vector3.forward);

			for (int i = 0; i < beamCount; i++) {
				// Randomness
				Quaternion randomRot = Quaternion.AngleAxis(UnityEngine.Random.Range(-maxRandom, maxRandom), Vector3.forward);

				ShootBullet(pos, beamRot * randomRot);
				pos += lineDir * beamDistance;
				beamRot *= beamDiff;
			}

			Recoil();
        }
    }


    protected void ShootBullet(Vector3 position, Quaternion rotation)
    {
        Bullet newBullet = BulletPool.Instance.RequestBullet(bulletPrefab);
        newBullet.SetStartState(position, rotation);
		newBullet.Activate();
    }
}
