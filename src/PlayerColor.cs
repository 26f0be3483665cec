/*
 * On the Joined message, tints the Body and Aim child sprites with the player's colour, then
 * removes this component.
 */
using UnityEngine;

public class PlayerColor : MonoBehaviour {

	void Joined (int playerIdx) {
		Color color = ColorMatcher.Instance.GetColor(playerIdx);
		GameObject body = transform.Find("Body").gameObject;
		body.GetComponent<SpriteRenderer>().color = color;

		GameObject rot = transform.Find("Aim").gameObject;
		rot.GetComponent<SpriteRenderer>().color = color;

		Destroy(this);
	}
}
