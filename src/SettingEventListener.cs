using UnityEngine;

/// <summary>
/// Start calls DontDestroyOnLoad, so this object survives scene loads.
/// </summary>
public class SettingEventListener : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		// dont destroy when going from DefaultScreen to MainScreen

		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
