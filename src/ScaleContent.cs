using UnityEngine;

public class ScaleContent : MonoBehaviour {

	Settings settings;
	public Transform touchArea;
	private Vector3 localGUIPosition;
	
	float rx, ry;
	Vector3 scale;

	// Use this for initialization
	void Start ()
	{
		// Requires a scene object named "Settings" with a Settings component; otherwise this
		// throws.
		settings = (Settings)GameObject.Find("Settings").GetComponent("Settings");
		// Ratio of screen to design size, e.g. 1280 / 1920 = 0.667.
		rx=(float)Screen.width / settings.designSize.designWidthLandscape;
		ry=(float)Screen.height / settings.designSize.designHeightLandscape;
		scale.Set(rx,ry,1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
