using UnityEngine;

public class testbutton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Logs only in debug builds.
	/// </summary>
	void OnClick() {
		if (Debug.isDebugBuild)
		{
			Debug.Log("TEST");
		}
	}
}
