/*
 * Scrolls an assigned drag panel to a tab's page with a spring animation when clicked.
 */
using UnityEngine;

public class tabButton : MonoBehaviour {

	public int tabMarker;
	public UIScrollView dragPanel;
	
	 private Vector3 newPos;

	// Use this for initialization
	void Start () {
		
		newPos = new Vector3(0f, 0f, 0f);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick() {
		if (Debug.isDebugBuild) {
			Debug.Log("Clicked: " + gameObject.name);
		}
		if (Debug.isDebugBuild) {
			Debug.Log("Wann change to: " + tabMarker);
		}
		
		// Moves 1920 units left per tab index: tabMarker 2 targets x = -3840.
		newPos.Set(-(tabMarker*1920f), 0f, 0f);
		SpringPanel.Begin(dragPanel.gameObject, newPos, 8f);
	}
}
