using UnityEngine;

/// <summary>
/// Start calls DontDestroyOnLoad, so this object survives scene loads.
/// </summary>
public class SettingsAutoConnect : MonoBehaviour {

    #region declarations
    #endregion

	// Use this for initialization
	void Start () {
		// dont destroy when going from DefaultScreen to MainScreen

		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
