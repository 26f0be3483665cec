/*
 * Exposes this object's Camera component through a static instance that stays null until Start has
 * run.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {

	public static MainCamera instance;

	UnityEngine.Camera camera;
	
	void Start () {
		instance = this;
		camera = GetComponent<UnityEngine.Camera>();
	}
	
	public static MainCamera Instance {
		get {
			return instance;
		}
	}
	
	public UnityEngine.Camera Camera {
		get {
			return camera;
		}
		set {
			camera = value;
		}
	}
}
