/*
 * Makes the fisheye and vignette effects on this camera wobble randomly. Time is cut into periods
 * of currentRate seconds. During a period each effect eases toward a target offset by rand, and at
 * the end of a period a new rand in -1 to 1 and a new period length are drawn. The Lerp factor
 * scales with absRand, so strong draws also move faster, and the first period, with rand still 0,
 * changes nothing.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class HighscorePostEffects : MonoBehaviour
{
    private static HighscorePostEffects instance;
    private float currentRate;
    public float lerpSpeed = 3;
    public float rate = 0.7f;
    public float strengthFE = 0.03f;
    public float strengthVignette = 1.5f;

    private Fisheye fisheye;
    private VignetteAndChromaticAberration vignette;
    private float originalStrengthYFE;
    private float originalStrengthV;
    private float current;
    private float rand;
    private float absRand;
    private float fakeAbsRand;
    public static HighscorePostEffects Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// A nonzero value replaces both rand and absRand at each new period; 0 returns to random
    /// draws.
    /// </summary>
    public void ExchangeAbsRandWithFixValue(float value) {
        fakeAbsRand = value;
    }

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        this.fisheye = this.GetComponent<Fisheye>();
        this.originalStrengthYFE = fisheye.strengthY;

        this.vignette = this.GetComponent<VignetteAndChromaticAberration>();
        this.originalStrengthV = 1.7f;
        currentRate = rate;
    }

    // Update is called once per frame
    void Update()
    {
        if (current < currentRate)
        {
            current += Time.deltaTime;
            fisheye.strengthY = Mathf.Lerp(fisheye.strengthY, originalStrengthYFE + rand * strengthFE, Time.deltaTime * lerpSpeed * absRand);
            vignette.axialAberration = Mathf.Lerp(vignette.axialAberration, originalStrengthV + rand * strengthVignette, Time.deltaTime * lerpSpeed * absRand);
            vignette.blur = Mathf.Lerp(vignette.blur,0.01f + absRand * 0.3f, Time.deltaTime * lerpSpeed * absRand);
        }
        else
        {
            current = 0;
            rand = Random.Range(-1, 1f);
            absRand = Mathf.Abs(rand);
            if (fakeAbsRand != 0)
            {
                rand = absRand = fakeAbsRand;
            }
            // For example, rate 0.7 and absRand 0.5 give a 0.45 s period; the added 0.1 keeps the
            // period from reaching zero.
            currentRate = rate * absRand + 0.1f;


        }
    }
}
