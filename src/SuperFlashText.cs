/*
 * Makes a text and its shadow flicker: every rate seconds it picks new random target colors from a
 * fixed list, and each frame it eases the current colors toward them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperFlashText : MonoBehaviour {

	Text text;
	Shadow textShadow;

	System.Collections.Generic.List<Color> colors;
	public bool randomShadow;

	Color newTextColor;
	Color newShadowColor;
	Vector2 newShadowDistance;
	// Use this for initialization
	void Start () {
	 	textShadow = GetComponent<Shadow>();
		text = GetComponent<Text>();

		colors = new System.Collections.Generic.List<Color>();
		colors.Add(Color.green);
		colors.Add(Color.blue);
		colors.Add(Color.magenta);
		colors.Add(Color.cyan);
		colors.Add(Color.yellow);
		colors.Add(Color.black);
		colors.Add(Color.yellow);
	}

	// Update is called once per frame
	float current = 0;
	public float rate = 0.05f;
	void Update () {
		if(current < rate){
			current += Time.deltaTime;
		} else {
			current = 0;
			// The null checks let it run with only a Text or only a Shadow attached.
			if(textShadow != null) {
				newShadowColor = colors[Random.Range(0, colors.Count-1)];
				// Without randomShadow the target offset keeps its zero default, so the shadow
				// eases onto the text.
				if(randomShadow)
					newShadowDistance = new Vector2(Random.Range(-8, 8), Random.Range(-2, 2));
			}
			if(text != null){
				newTextColor = colors[Random.Range(0, colors.Count-1)];
			}
			
				
		}
		if(textShadow != null) {
			// Higher factors settle faster: the offset uses 11, the shadow color 7 and the text
			// color 5 times the frame time.
			textShadow.effectDistance = Vector2.Lerp(textShadow.effectDistance, newShadowDistance, Time.deltaTime * 11);
			textShadow.effectColor = Color.Lerp(textShadow.effectColor, newShadowColor, Time.deltaTime * 7);
		}
		if(text != null)
			text.color = Color.Lerp(text.color, newTextColor, Time.deltaTime * 5);
	}
}
