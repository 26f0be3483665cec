/*
 * Jitters the object: about every 0.1 s a new random value in [-0.1, 0.1] is drawn, and each frame
 * local position and scale ease toward offsets proportional to it.
 */
using UnityEngine;

public class RandomWiggleMovement : MonoBehaviour {

    Vector2 originalPos, originalScale;
	
	public float scaleStrength = 0.5f; 	// scale strength of a random event
    public float scaleSpeed = 5f;       // scale speed of a random event

    public float movementDistance = .5f;  // max movement strength  
    public float movementSpeed = 7f;       // movement speed of a random event

    float updateRate = 0.1f;
    private SpriteRenderer spriteRenderer;
    float current;
    float rand;

    private void Awake()
    {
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

	void RandomScale(float rand)
    {
		transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(originalScale.x + rand*scaleStrength*originalScale.x, originalScale.y + rand*scaleStrength*originalScale.y), Time.deltaTime * scaleSpeed);
	}

    void RandomMovement(float rand)
    {
        // The target offset is measured from the local origin and scaled by originalScale: rand
        // 0.1, movementDistance 0.5 and scale 1 give 0.05.
        transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(rand*movementDistance*(originalScale.x), rand*movementDistance*(originalScale.y), 0), Time.deltaTime * movementSpeed);
    }
	
	void Update () {
        // rand stays 0 until the first refresh, so for the first 0.1 s position eases toward the
        // origin and scale toward the original scale.
        if (current < updateRate)
        {
            current += Time.deltaTime;
        }
        else
        {
            rand = Random.Range(-0.1f, 0.1f);
            current = 0.0f;
        }

        RandomMovement(rand);
        RandomScale(rand);
	}
}
