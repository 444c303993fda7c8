using UnityEngine;

public class guiCanvas : MonoBehaviour {

	void Start () {
		// Switched at start. Screen Space Camera needs a render camera assigned on the Canvas.
		gameObject.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
