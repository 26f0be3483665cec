/*
 * Base for weapons that tracks a three-state firing mode and plays a positional recoil kick.
 * StartShooting and StopShooting switch the state and broadcast ShootingStarted or ShootingStopped
 * to the other components on the same GameObject, and no receiver is required. Subclasses call
 * Recoil when they fire, and they must call base.Update so that RecoilUpdate can ease the gun back
 * each frame.
 */
using UnityEngine;

public abstract class BaseGun : MonoBehaviour, IWeapon
{
    public enum GunStates { charge, shoot, idle };

    public WeaponType type = WeaponType.NULL;

    public float recoilDistance = 1f;
	public float recoilTime = 0.2f;
	private float originalDist;
	private float recoilDist;
	private float recoilProgress = -1f;
    protected GunStates gunState = GunStates.idle;

    public GunStates GunState
    {
        get
        {
            return gunState;
        }
    }

    public WeaponType Type
    {
        get
        {
            return type;
        }
    }

    void Start()
    {
        // A weapon left at WeaponType.NULL is only reported in the log; it is not disabled.
        if (type == WeaponType.NULL)
        {
            Debug.LogError("Weapon type not set for weapon: " + gameObject.name);
        }
    }

    public virtual void Charge()
    {
        gunState = GunStates.charge;
    }

    public virtual void StartShooting()
    {
        gunState = GunStates.shoot;
        SendMessage("ShootingStarted", SendMessageOptions.DontRequireReceiver);
    }
    public virtual void StopShooting()
    {
        gunState = GunStates.idle;
        SendMessage("ShootingStopped", SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void Update()
    {
        RecoilUpdate();
    }

    protected void Recoil()
    {
        // The rest distance is captured only when no recoil is running, so firing again mid-recoil
        // restarts the kick from the same rest point instead of drifting inward.
        if (recoilProgress < 0f)
        {
            originalDist = this.transform.localPosition.magnitude;
            recoilDist = originalDist - recoilDistance;
        }
        recoilProgress = recoilTime;
        this.transform.localPosition = vectorFromDistance(recoilDist);
    }

    private void RecoilUpdate()
    {
        if (recoilProgress >= 0f)
        {
            recoilProgress -= Time.deltaTime;
            Vector2 from = vectorFromDistance(originalDist);
            Vector2 to = vectorFromDistance(recoilDist);
            // The Lerp factor recoilProgress / recoilTime runs from 1 (recoiled) down to 0 (rest),
            // and Lerp clamps it, so the frame that drives progress negative lands exactly at
            // rest. For example, rest (0,2) with recoilDistance 1 gives a recoil position of
            // (0,1), and at a factor of 0.5 the gun sits at (0,1.5).
            transform.localPosition = new Vector3(
                Mathf.Lerp(from.x, to.x, recoilProgress / recoilTime),
                Mathf.Lerp(from.y, to.y, recoilProgress / recoilTime),
                0f);
        }
    }

    private Vector2 vectorFromDistance(float distance)
    {
        return transform.localPosition.normalized * distance;
    }

    public bool IsShooting()
    {
        return gunState == GunStates.shoot;
    }
}
