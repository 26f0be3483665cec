/*
 * Drives a laser beam's charge-up and live state. Activate starts particle emission and arms a
 * charge timer. Each Update, Activating adds frame time until chargingTime has passed, then turns
 * on the collider and ray sprite and starts a continuous camera shake. While the beam is live,
 * Wobble jitters the sprite's vertical scale around the width read in Start. Deactivate resets all
 * of this at once and stops the shake.
 */
using UnityEngine;

public class DrawLaserLine : MonoBehaviour
{

    public EllipsoidParticleEmitter particle;
    public BoxCollider2D boxCollider;
    public SpriteRenderer rayGraphic;

    /// <summary>
    /// activate marks a pending charge and isactive a live beam; Activating only advances while the
    /// first is set and the second is not.
    /// </summary>
    bool activate, isactive;
    float defaultLineWidth;
    /// <summary>
    /// current is the charge timer in seconds; wobbCurrent is the time since the last width change.
    /// </summary>
    float current, wobbCurrent;

    public float chargingTime = 1;
    float wobbleFrequency = 0.07f, wobbleAmount = .14f;

    // Use this for initialization
    void Start()
    {
        defaultLineWidth = rayGraphic.transform.localScale.y;
    }

    public void Activate(float chargingTime = 1f)
    {

        // This is overwritten even during a charge, so a new value changes the time still left on
        // that charge.
        this.chargingTime = chargingTime;
        if (!activate)
        {
            particle.emit = true;
            activate = true;
        }
    }

    public void Deactivate()
    {
        particle.emit = false;
        boxCollider.enabled = false;
        isactive = false;
        activate = false;
        
        // Resetting the timer makes the next Activate charge from zero.
        current = 0;
        boxCollider.enabled = false;
        rayGraphic.enabled = false;
        CameraShake.Instance.StopPermaShake();
    }

    public void SetColor(Color color)
    {
        GetComponent<Renderer>().material.SetColor("_TintColor", color);
    }

    public void SetWidth(float width)
    {
    }

    void SetRelativeLength(float length)
    {
    }

    void SetColliderRelativeLength(float length)
    {
        boxCollider.size = new Vector2(length, boxCollider.size.y);
        // A negative half-length offset makes the box run back from the origin along -x; for
        // example, length 10 gives size 10 and offset -5, spanning x from -10 to 0.
        boxCollider.offset = new Vector2(length / -2f, boxCollider.offset.y);
    }

    // Update is called once per frame
    void Update()
    {
        // Activating runs first, so the frame that turns the beam on also makes its first wobble
        // check.
        Activating();
        if (isactive)
        {
            Wobble();
        }
    }

    void Wobble()
    {
        if (wobbCurrent < wobbleFrequency)
        {
            wobbCurrent += Time.deltaTime;
        }
        else
        {
            
            wobbCurrent = 0;
            // The height becomes the base width plus 0 to 0.14, so it never drops below
            // defaultLineWidth.
            rayGraphic.transform.localScale = new Vector3(rayGraphic.transform.localScale.x, defaultLineWidth + wobbleAmount * Random.Range(0f, 1f), rayGraphic.transform.localScale.z) ;
        }
    }

    void Activating()
    {
        if (activate && !isactive)
        {
            if (current < chargingTime)
            {
                current += Time.deltaTime;
            }
            else
            {
                // The shake started here is stopped only in Deactivate.
                CameraShake.Instance.StartPermaShake(0.05f);
                current = 0;
                boxCollider.enabled = true;
                rayGraphic.enabled = true;
                isactive = true;
                activate = false;
            }
        }
    }
}
