/*
 * Drives a UI health bar on a 0 to 100 scale by sliding the bar image left from its starting
 * position in proportion to missing health.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthbarScript : MonoBehaviour
{
    public float health = 100f;

    public Image healthBar;
	
	public Vector3 originalPos;
	
	static HealthbarScript instance;
	
	/// <summary>
	/// instance is set in Start, so Instance is null before this component has started.
	/// </summary>
	public static HealthbarScript Instance {
		get {
			return instance;
		}
	}

    // Use this for initialization
    void Start()
    {
		originalPos = GetComponent<RectTransform> ().position; // acts as an upper bounding for the healthbar.
		
		instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // The offset is (1 - health/100) times the bar width; for example, health 75 with width
        // 200 moves the bar 50 units left.
        healthBar.rectTransform.position = new Vector3(originalPos.x - (1- health / 100f) * healthBar.GetComponent<RectTransform>().sizeDelta.x, originalPos.y, originalPos.z);
    }
	
	public void setHealth(float newHealth)
	{
		if (newHealth > 100) {
			health = 100;
		} else if (newHealth <= 0) {
            onDeath();
			health = 0;
		} else {
			health = newHealth;
		}
	}

    public void doDamage(float damage)
	{
		setHealth (health - damage);
	}

    private void onDeath()
    {
		health = 100f;
	}
}
