/*
 * Keeps the display from sleeping and caps the frame rate at 30; pressing Escape tells both
 * network managers the app is quitting, then kills the process.
 */
using UnityEngine;
using System.Diagnostics;

public class Setting_Screen_Sleep : MonoBehaviour {

    #region declarations
    #endregion

	// Use this for initialization
	void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Application.targetFrameRate = 30;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            FindObjectOfType<SW_NetworkManager>().OnApplicationQuit();

            SwarmApp_NetworkManager.instance.OnApplicationQuit();

            Process.GetCurrentProcess().Kill();
        }

	}
}
