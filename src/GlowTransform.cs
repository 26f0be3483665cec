/*
 * Makes a sprite flicker by jittering its local position and scale. Every 0.1 s of frame time,
 * Update draws a new random value in [-0.1, 0.1]. Each frame, both helpers ease toward targets
 * built from that value and the scale captured in Start. SetColor tints the sprite through the
 * renderer cached in Awake.
 */
using UnityEngine;

public class GlowTransform : MonoBehaviour {
    Vector2 originalPos;
    Vector2 originalScale;

    private SpriteRenderer spriteRenderer;
    private float current, rand;
    private float scaleStrength = .5f, scaleSpeed = 5f, movementDistance = .5f, movementSpeed = 7f;
    private float updateRate = 0.1f;

    // Use this for initialization
    void Awake () {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Start () {
        originalPos = transform.localPosition;
        originalScale = transform.localScale;
    }

    public void SetColor(Color color)
    {
        spriteRenderer.color = color;
    }

    void RandomScale(float rand){
        // Example: rand 0.1 with strength 0.5 gives a target of 1.05 times the original size; the
        // lerp fraction deltaTime*5 is about 0.083 at 60 fps.
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3( originalScale.x + rand*scaleStrength* originalScale.x, originalScale.y + rand*scaleStrength* originalScale.y), Time.deltaTime * scaleSpeed);
    }

    void RandomMovement(float rand){
        // The target lies around the local origin, scaled by the original scale, not by the
        // position. For example, rand 0.1, distance 0.5 and scale 2 give (0.1, 0.1). The same rand
        // is used for x and y, so the motion runs along a diagonal.
        transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3( rand*movementDistance*originalScale.x, rand*movementDistance*originalScale.y, 0), Time.deltaTime*movementSpeed);
    }

    void Update () {
        if (current < updateRate)
        {
            current += Time.deltaTime;
        }
        else
        {

            // rand is kept between draws, so the targets stay fixed for each 0.1 s interval.
            rand = Random.Range(-.1f, .1f);
            current = 0;
        }
        RandomMovement(rand);
        RandomScale(rand);
    }
}
