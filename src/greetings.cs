using UnityEngine;

public class greetings : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Set once at start; nothing changes it afterwards.
		gameObject.GetComponent<UnityEngine.UI.Text>().text = "Hello Roccateer!";
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
