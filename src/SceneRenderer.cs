/*
 * Singleton that keeps the main camera's aspect, its render texture size and this object's
 * material _Ratio in line with the screen size. The negative x scale mirrors the object
 * horizontally at that aspect.
 */
using UnityEngine;

public class SceneRenderer : MonoBehaviour
{
    private static SceneRenderer instance;

    public static SceneRenderer Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        UpdateRatio(); 
	}
	
	public void SetResolution(int value)
    {
        // Integer division sets the size: a 1920×1080 screen with value 2 gives a 960×540 texture.
        Camera.main.targetTexture.width = Screen.width / value;
        Camera.main.targetTexture.height = Screen.height / value;
    }

    public void UpdateRatio()
    {
        // Texture resizing is skipped when the camera renders straight to the screen, but the
        // aspect and _Ratio are still updated.
        if (Camera.main.targetTexture != null)
        {
            Camera.main.targetTexture.width = Screen.width;
            Camera.main.targetTexture.height = Screen.height;
        }
        Camera.main.aspect = (float)Screen.width / Screen.height;
        GetComponent<Renderer>().material.SetFloat("_Ratio", Camera.main.aspect);
        transform.localScale = new Vector3(-Camera.main.aspect, 1, 1);
    }

    // Update is called once per frame
    void Update ()
    {

	}
}
