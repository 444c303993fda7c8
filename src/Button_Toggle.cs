/*
 * A toggle button in a group that tells the Container_Toggle_Buttons two levels up when it is
 * pressed. In its active look its markers are shown, the parent label takes activeColor and the
 * "Background" sprite next to it is hidden. The inactive look does the reverse, using normalColor.
 */
using UnityEngine;

public class Button_Toggle : StandardButton {

	//MARK: PUBLIC VARIABLES
	public Transform[] activeMarker;
	public Color activeColor;
	public Color normalColor;
	public Color inactiveColor;
	public string buttonID;
	public buttonPosition position;

	//MARK: PRIVATE VARIABLES
	private Container_Toggle_Buttons toggleContainer;
	private UISprite background;

	public override void Awake() {
		// The container and the background sprite are looked up once here, so the hierarchy must
		// already be in place when Awake runs.
		toggleContainer = transform.parent.parent.GetComponent<Container_Toggle_Buttons> ();
		foreach (Transform marker in activeMarker) {
			if (marker != null) {
				marker.gameObject.SetActive (false);
			}
		}

		Transform backgroundTransform = null;
		backgroundTransform = transform.parent.FindChild ("Background");
		if (backgroundTransform != null) {
			background = backgroundTransform.GetComponent<UISprite> ();
		}

		base.Awake ();
	}

	// Actions upon button press
	protected override void DoOnPressInternal() {
		// The container is told about the press before this button switches itself to active.
		toggleContainer.doThisOnClick (transform, true);
		SetActive ();
		base.DoOnPressInternal ();
	}

	protected override void setAdditionalActiveDesign() {
		UILabel buttonLabel = null;
		buttonLabel = transform.parent.GetComponent<UILabel> ();
		// The label is optional; without a UILabel on the parent, only the markers and background
		// change.
		if (buttonLabel) {
			buttonLabel.color = activeColor;
		}

		foreach (Transform marker in activeMarker) {
			if (marker) {
				marker.gameObject.SetActive (true);
			}
		}

		if (background != null) {
			NGUITools.SetActive (background.gameObject, false);
		}

		base.setAdditionalActiveDesign ();
	}

	protected override void setAdditionalInactiveDesign() {
		UILabel buttonLabel = null;
		buttonLabel = transform.parent.GetComponent<UILabel>();
		if (buttonLabel) {
			buttonLabel.color = normalColor;
		}

		foreach (Transform marker in activeMarker) {
			if (marker) {
				marker.gameObject.SetActive (false);
			}
		}
		if (background != null) {
			NGUITools.SetActive (background.gameObject, true);
		}

		base.setAdditionalInactiveDesign ();
	}

	public string getButtonID() {
		return buttonID;
	}
}
