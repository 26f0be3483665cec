/*
 * Laser variant built on a VolumetricLineBehavior found in a child, whose beam grows while
 * charging and shrinks when switched off. Start finds the line and calls Initlaser 0.1 s later to
 * set the width, zero length and a blue colour. Activate turns on emission and the collider at
 * once. Each Update, Activating grows the line and collider lengths from zero to their full values
 * over chargingTime. After Deactivate is called on a live beam, Deactivating lerps both lengths
 * back to zero ten times faster, while Wobble jitters the line width.
 */
using UnityEngine;

public class DrawLaserLine_deprecated : MonoBehaviour
{

    /// <summary>
    /// //LE CODE N'EST PAS SOLIDE DU TOUT, UTILISE UNE AUTRE FONCTION POUR ÉTIRER UNE ASSET, les valeurs de la classe
    /// le lerp se fait à l'inverse de l'autre fonction
    /// </summary>
    VolumetricLines.VolumetricLineBehavior laser;
    public EllipsoidParticleEmitter particle;
    public BoxCollider2D boxCollider;
    /// <summary>
    /// doDeactivate is set only when Deactivate finds the beam live; Deactivating also requires
    /// isactive and no pending activate.
    /// </summary>
    bool activate, isactive, doDeactivate;

    float length;
    float current, wobbCurrent;

    /// <summary>
    /// This is the base width: Wobble adds its jitter on top of it, so the jitter never builds up
    /// over time.
    /// </summary>
    float currentLineWidth = 0.8f;

    public float chargingTime = 1;
    float wobbleFrequency = 0.07f, wobbleAmount = .14f;

    // Use this for initialization
    void Start()
    {
        laser = GetComponentInChildren<VolumetricLines.VolumetricLineBehavior>();
        // Invoke looks the method up by its name string, so that name must match Initlaser.
        Invoke("Initlaser", 0.1f);
    }

    void Initlaser()
    {
        SetWidth(currentLineWidth);
        SetRelativeLength(0f);
        SetColor(Color.blue);
    }

    public void Activate()
    {
        particle.emit = true;
        boxCollider.enabled = true;
        activate = true;
    }

    public void Deactivate()
    {
       
        particle.emit = false;
        boxCollider.enabled = false;
        if (isactive)
        {
            doDeactivate = true;      
        }
        Debug.Log("deaktive");
    }

    public void SetColor(Color color)
    {
        laser.LineColor = color;
    }

    public void SetWidth(float width)
    {
        laser.LineWidth = currentLineWidth = width;
    }

    /// <summary>
    /// These are the full lengths: absoluteLength is the line's local z scale, and
    /// colliderAbsoluteLength is the collider width.
    /// </summary>
    float absoluteLength = 2f, colliderAbsoluteLength = 10;
    void SetRelativeLength(float length)
    {
        // Only the z scale changes; x and y keep their current values.
        laser.transform.localScale = new Vector3(laser.transform.localScale.x, laser.transform.localScale.y, length);
    }

    void SetColliderRelativeLength(float length)
    {
        boxCollider.size = new Vector2( length, boxCollider.size.y);
        boxCollider.offset = new Vector2(length /-2f, boxCollider.offset.y);
    }

    // Update is called once per frame
    void Update()
    {
        Activating();
        Deactivating();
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
            laser.LineWidth = currentLineWidth + wobbleAmount*Random.Range(0f, 1f);
        }
    }

    void Activating()
    {
        if (activate && !isactive)
        {
            if (current < chargingTime)
            {
                current += Time.deltaTime;

                // Example with chargingTime 1: at current 0.5 the collider width is 5 and the line
                // z scale is 1. Because current is increased before this step, the last step can
                // go slightly past the full length.
                SetColliderRelativeLength(colliderAbsoluteLength * current / chargingTime);
                SetRelativeLength(absoluteLength * current/chargingTime );
            }
            else
            {
                current = 0;
                isactive = true;
                activate = false;
            }
        }
    }

    void Deactivating()
    {
        if (doDeactivate && isactive && !activate)
        {
            
            if (current < chargingTime)
            {
                // The factor 10 makes the shrink take a tenth of chargingTime, so about 0.1 s when
                // chargingTime is 1.
                current += Time.deltaTime * 10;

                // Lerp clamps its t to [0,1], so once current passes chargingTime the length is
                // exactly 0; at current 0.5 the collider width is 5.
                SetColliderRelativeLength(Mathf.Lerp(colliderAbsoluteLength, 0, current / chargingTime));
                SetRelativeLength(Mathf.Lerp(absoluteLength, 0, current / chargingTime));
            }
            else
            {
                if (doDeactivate)
                {
                    isactive = false;
                    doDeactivate = false;
                    current = 0;
                    // Both lengths end at exactly zero, and current resets for the next charge.
                    SetColliderRelativeLength(0);
                    SetRelativeLength(0);
                }
            }
        }
    }
}
