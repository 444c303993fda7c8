using UnityEngine;

/// <summary>
/// Holds graph targets, sizes and colours. Start and Update here do nothing with them.
/// </summary>
public class Button_Network : MonoBehaviour {

	const float interval = 0.5f;

	public Transform downGraph;
	public Transform upGraph;

	public int density = 32;
	public int borderLeftRight = 10;
	public int borderTopBottom = 10;

	Rect downGraphRect;
	Rect upGraphRect;

	public Color downloadColor;
	public Color uploadColor;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
