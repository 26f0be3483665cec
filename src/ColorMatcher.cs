/*
 * Maps bullet colours and player indices 0 to 3 to four colours set in the Inspector. Awake stores
 * this instance as a singleton and fills a static dictionary, so GetColor works only after Awake
 * has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorMatcher : MonoBehaviour
{
    private static ColorMatcher instance;

    static Dictionary<BulletColor, Color> colorDic = new Dictionary<BulletColor, Color>();

    public static ColorMatcher Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        // BulletColor.NULL maps to colNone, which defaults to white.
        colorDic[BulletColor.NULL] = colNone;
        colorDic[BulletColor.cyan] = col1;
        colorDic[BulletColor.magenta] = col2;
        colorDic[BulletColor.red] = col3;
        colorDic[BulletColor.yellow] = col4;
    }

    public Color col1;
    public Color col2;
    public Color col3;
    public Color col4;
    public Color colNone = Color.white;

    public Color GetColor(BulletColor col)
    {
        return colorDic[col];
    }

	public Color GetColor (int idx)
	{
		// Index 0 gives col1 and index 3 gives col4; any other index throws.
		switch (idx) {
		case 0:
			return col1;
		case 1:
			return col2;
		case 2:
			return col3;
		case 3:
			return col4;
		default:
			throw new UnityException ("No color for idx " + idx);
		}
	}
}
