/*
 * A timed pickup box that destroys itself after lifeTime seconds unless an object with Revivor
 * touches it first. On contact it replaces the player's Pickup-layer children with its own first
 * child, keeps the new weapon firing if a replaced one was firing, and sends PickedUp messages.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {

	public float lifeTime = 10;

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.GetComponent<Revivor>() != null) {
            Transform player = coll.gameObject.transform;
            bool startShooting = false;
			foreach (Transform t in player) {
				if (t.gameObject.layer == LayerMask.NameToLayer("Pickup")) {
                    IWeapon weapon = t.GetComponent<IWeapon>();
                    if(weapon != null && weapon.IsShooting())
                    {
                        startShooting = true;
                    }
                    // Destroy takes effect after the current frame, so removing children inside
                    // this loop does not disturb the iteration.
                    Destroy(t.gameObject);
				}
			}

			Transform pickup = transform.GetChild(0);
            pickup.parent = player;
            pickup.localPosition = Vector3.zero;
            pickup.localRotation = Quaternion.identity;
            pickup.SendMessage("PickedUp", SendMessageOptions.DontRequireReceiver);
            if (startShooting && pickup.GetComponent<IWeapon>() != null)
            {
                pickup.GetComponent<IWeapon>().StartShooting();
            }

            coll.gameObject.SendMessage("PickedUp", SendMessageOptions.DontRequireReceiver); 
			player.SendMessage("PickedUp", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {

		lifeTime -= Time.deltaTime;
		if (lifeTime < 0.0f) {
			Destroy(gameObject);
		}

	}
}
