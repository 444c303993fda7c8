using UnityEngine;

public class tabFunctions : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Receives the tab as a string and only logs it in debug builds.
	/// </summary>
	public void OnValueChanged(string tab) {
	    if (Debug.isDebugBuild) { Debug.Log("Wanna change to TAB No.: " + tab); }
	    }

}
