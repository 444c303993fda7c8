using UnityEngine;

public class ampm : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// "tt" is the current culture's AM/PM designator. It can be empty in 24-hour cultures.
		gameObject.GetComponent<UnityEngine.UI.Text>().text = System.DateTime.Now.ToString("tt");
	}
}
