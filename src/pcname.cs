using UnityEngine;

public class pcname : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The device name is rewritten every frame.
		gameObject.GetComponent<UnityEngine.UI.Text>().text = "PC " + SystemInfo.deviceName;
		}
}
