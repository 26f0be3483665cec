/*
 * Beam weapon whose damaging logic object is active only while the gun is in the shoot state,
 * checked every frame. Starting a shot recoils once and starts the visual with chargingTime, which
 * GunSoundController also reads to time its sound.
 */
using UnityEngine;

public class LaserGun : BaseGun
{
	public GameObject laserLogic;
	public GameObject laserVisual;
	public float chargingTime = 0.5f;

	protected override void Update()
	{
		base.Update();
		if (gunState == GunStates.shoot)
		{
			laserLogic.SetActive (true);
		} else {
			laserLogic.SetActive (false);
		}
	}

    public override void StartShooting()
    {
        base.StartShooting();
		Recoil ();
		laserVisual.GetComponent<DrawLaserLine>().Activate(chargingTime);
    }

	public override void StopShooting()
	{
		base.StopShooting ();
		laserVisual.GetComponent<DrawLaserLine>().Deactivate();
	}
}
