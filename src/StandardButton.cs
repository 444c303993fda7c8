using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the NGUI buttons. A touch arrives as OnPress(true), OnPress(false) and OnClick: the press
/// shows the press design, the release the default design and onButtonReleaseInternal, the click
/// runs DoOnPressInternal. isActivated picks the additional active or inactive design.
/// </summary>
public class StandardButton : MonoBehaviour {

	public bool isActivated = false;

	/// <summary>
	/// Actions wired in the scene, run by the base DoOnPressInternal on every tap; buttons without
	/// code of their own act only through these.
	/// </summary>
	public List<EventDelegate> DoOnPress = new List<EventDelegate>();

	private bool awakeDone = false;
	private bool designDrawn = false;
	private bool drawnActivated = false;

	public virtual void Awake() {
		awakeDone = true;
	}

	public virtual void Start() {
	}

	public virtual void Update() {
		// Draws the additional design on the first frame and whenever isActivated was written
		// directly since the last drawing.
		if (!designDrawn || drawnActivated != isActivated) {
			drawActivationDesign();
		}
	}

	void OnPress(bool isPressed) {
		if (isPressed) {
			setPressDesign();
		}
		else {
			setDefaultDesign();
			onButtonReleaseInternal();
		}
	}

	// NGUI sends OnClick after the release of a tap but not after a drag, so a scrolled list entry
	// or a dragged slider thumb does not count as a press.
	void OnClick() {
		DoOnPressInternal();
	}

	public void SetActive() {
		isActivated = true;
		// Before Awake the subclass has not found its parts yet; the first Update draws it then.
		if (awakeDone) {
			drawActivationDesign();
		}
	}

	public void SetInactive() {
		isActivated = false;
		if (awakeDone) {
			drawActivationDesign();
		}
	}

	public UIButton getButton() {
		return GetComponent<UIButton>();
	}

	public virtual void onButtonReleaseInternal() {
	}

	protected virtual void DoOnPressInternal() {
		EventDelegate.Execute(DoOnPress);
	}

	protected virtual void setAdditionalActiveDesign() {
	}

	protected virtual void setAdditionalInactiveDesign() {
	}

	protected virtual void setDefaultDesign() {
	}

	protected virtual void setPressDesign() {
	}

	private void drawActivationDesign() {
		// Marked first, so a design that throws is not retried every frame.
		designDrawn = true;
		drawnActivated = isActivated;
		if (isActivated) {
			setAdditionalActiveDesign();
		}
		else {
			setAdditionalInactiveDesign();
		}
	}
}
