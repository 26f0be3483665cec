/*
 * Blinks a UI Text while doBlinking is set by adding frame time to current and flipping the Text's
 * enabled flag whenever current reaches rate, then starting the count again.
 */
using UnityEngine;
using UnityEngine.UI;


public class BlinkingText : MonoBehaviour {

    Text text;
    public bool doBlinking;
    public bool isStandalone;
    public float rate = 0.5f;
    private float current;
	// Use this for initialization
	public void Start () {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update () {
        if(doBlinking)
            Blink();
    }


    public void DeactivateRenderer()
    {
        text.enabled = false;
    }

    void Blink()
    {
        if (doBlinking)
        {
            // With rate 0.5 the text changes state about every half second, so one full on-and-off
            // cycle takes about a second.
            if (current < rate)
            {
                current += Time.deltaTime;
            }
            else
            {
                current = 0;
                text.enabled = !text.enabled;
            }
        }
    }
}
