/*
 * Holds current and maximum hit points and raises events on damage, healing and death.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public delegate void HealthHitDelegate(Health sender, float dmg);
    public delegate void HealthDelegate(Health sender);
	
	public float max;
	public float cur;

    public event HealthHitDelegate OnHit;
    public event HealthHitDelegate OnHeal;
    public event HealthDelegate OnDeath;

    public bool IsAlive { get { return cur > 0f; }}

    void Start()
    {
        // Revive fills cur from max, so any starting value set for cur is replaced.
        Revive(); // If resurrected
    }

    public void Hit (float dmg) {
        cur -= dmg;
        
        if (OnHit != null) OnHit(this, dmg);
        // Hit does not check IsAlive, so further hits below zero raise OnDeath again;
        // HealthHittable checks IsAlive before calling it.
        if (cur <= 0f && OnDeath != null) OnDeath(this);
	}

    public void AddHealthPoints(int hp)
    {
        if (cur < max)
        {
            cur += hp;
        }
        if (OnHeal != null) OnHeal(this, hp);
    }

    public void Revive()
    {
        cur = max;
        if (OnHeal != null) OnHeal(this, max);
    }
}
