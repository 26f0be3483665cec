/*
 * Shows a row of child Images as health icons for a Health component. Init must be called after
 * health is set, since it subscribes to the events and tints each icon with the color of health's
 * child named Body.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPArray : MonoBehaviour
{
	Image[] hpGraphics;
	public Health health;

	void Start()
	{

	}

	public void Init()
    {
		hpGraphics = this.GetComponentsInChildren<Image>();
		health.OnHit += OnHit;
		health.OnDeath += OnDeath;
		health.OnHeal += OnHit;

		for (int i = 0; i < hpGraphics.Length; i++)
        {
			hpGraphics [i].color = health.transform.FindChild ("Body").GetComponent<SpriteRenderer> ().color;
		}
	}

	void OnHit(Health sender, float dmg)
    {
		for (int i = 0; i < hpGraphics.Length; i++)
		{
			// Icons stay shown while their index is below cur, so cur 2.5 shows icons 0, 1 and 2.
			if (i < sender.cur)
            {
				hpGraphics[i].enabled = true;
			} else
            {
				hpGraphics[i].enabled = false;
			}
		}
	}

	void OnDeath(Health sender)
    {
		for (int i = 0; i < hpGraphics.Length; i++)
        {
			hpGraphics[i].enabled = false;
		}
	}

	void OnDisable()
	{

	}
}
