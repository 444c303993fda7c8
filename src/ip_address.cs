using UnityEngine;

public class ip_address : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Reads the legacy Network API every frame.
		gameObject.GetComponent<UnityEngine.UI.Text>().text = Network.player.ipAddress;
	}
}
