using UnityEngine;

/// <summary>
/// just a test script
/// </summary>
public class TestScript : MonoBehaviour {
	
	/// <summary>
	/// Inspector flag; nothing in this class reads it.
	/// </summary>
	public bool test = false;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
