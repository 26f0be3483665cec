/*
 * When a collider on the Player layer enters this trigger, deals 10 damage through its IHitable
 * with no bullet colour, spawns hit particles pointing from the player toward this object and
 * shakes the camera.
 */
using UnityEngine;

public class HurtPlayerOnCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.gameObject.layer!=LayerMask.NameToLayer("Player"))
		{
			return;
		}

		IHitable hitable = other.GetComponent<IHitable>();
		if(hitable == null)
		{
			Debug.LogError ("No hittable on player found");
			return;
		}
		hitable.Hit(BulletColor.NULL, 10, transform.position);
		ParticleManager.Instance().BulletHit(transform.position,(transform.position - other.transform.position).normalized);
		CameraShake.Instance.Shake(0.15f, 0.04f);
	}
}
