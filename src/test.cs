using UnityEngine;

/// <summary>
/// class for testing stuff
/// </summary>
public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
      

	}
	
	// Update is called once per frame
	void Update () {
	}
}
/// <summary>
/// Holds no members or state.
/// </summary>
class TestDummy {
    
}
