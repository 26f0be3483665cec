using UnityEngine;

/// <summary>
/// Colours a boss shape and its glow. Shape calls SetColor from its own Awake, which may come
/// before this component's, so the renderers are looked up on every call.
/// </summary>
public class MiPartColorSetter : MonoBehaviour {

	public void SetColor (Color color) {
		GetComponent<SpriteRenderer>().color = color;
	}

	public void SetGlowColor (Color color) {
		Transform glow = transform.Find("Glow");
		if (glow == null) {
			Debug.LogError("No Glow child found on " + name);
			return;
		}
		glow.GetComponent<GlowTransform>().SetColor(color);
	}
}
