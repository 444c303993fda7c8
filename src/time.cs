using UnityEngine;

public class time : MonoBehaviour {

	// Use this for initialization
	void Start () {
		}

	// Update is called once per frame
	void Update () {
		// The short time format follows the current culture.
		gameObject.GetComponent<UnityEngine.UI.Text>().text = System.DateTime.Now.ToShortTimeString();
	}
}
