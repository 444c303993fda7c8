using UnityEngine;

public class date : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Example output: "Mar, 07.", with the month abbreviation taken from the current culture.
		gameObject.GetComponent<UnityEngine.UI.Text>().text = System.DateTime.Now.ToString("MMM") + ", " + System.DateTime.Now.ToString("dd.");
	}
}
