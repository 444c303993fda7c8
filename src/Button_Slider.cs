/*
 * Turns a normalized slider value into a DPI rounded to 100, shows it, and reports it to the
 * grandparent PopUp_Fullscreen_DPISwitcher. The step index comes from the last two characters of
 * the object's name. Toggling a row on deselects the other rows and reports which step is now
 * active. Button_Slider_Thumb calls sendValueToSoftware on release, so dragging only updates the
 * pop-up and release sends the value on.
 */
using UnityEngine;

public class Button_Slider : StandardButton {
	
	float timer = 0.5f;
	private const float maxSliderValue = 12000f;
	/// <summary>
	/// Lower bound for the normalized value; multiplied by 12000 it gives 200, the lowest DPI this
	/// slider produces.
	/// </summary>
	private const float minNormalizedDPI = 0.016666668f;

	private Timer myTimer;
	public Transform[] activeMarker;
	bool isDisabled;
	public PopUp_Fullscreen_DPISwitcher parentPopUp;
	/// <summary>
	/// Last rounded DPI, kept so sendValueToSoftware can send it after the drag has ended.
	/// </summary>
	int currentValue;
	public Button_StepSetter connectedSetStepsButton = null;

	public override void Awake() {
		// Markers start hidden; SetActiveProfile shows them when this row is toggled on.
		foreach (Transform marker in activeMarker) {
			NGUITools.SetActive (marker.gameObject, false);
		}

		base.Awake ();
	}

	public override void Start () {
		myTimer = ScriptableObject.CreateInstance("Timer") as Timer;
		myTimer.init(timer, gameObject, "timedFunction");
		base.Start ();
	}
	
	public override void Update () {
		myTimer.timerUpdate ();
		base.Update ();
	}

	// Timed function executed repeatedly
	private void timedFunction() {
		
	}

	// Actions upon button press
	protected override void DoOnPressInternal() {
		if (Debug.isDebugBuild) {
			Debug.Log ("Slider Press internal");
		}
		base.DoOnPressInternal ();
	}

	protected override void setAdditionalActiveDesign() {
		isDisabled = false;
		base.setAdditionalActiveDesign ();
	}

	protected override void setAdditionalInactiveDesign() {
		// While isDisabled is set the inactive look is skipped; setAdditionalActiveDesign clears
		// the flag.
		if (isDisabled)
			return;

		base.setAdditionalInactiveDesign ();

	}

	public void onSliderValueChanged(float value) {

		if (value < minNormalizedDPI) {
			value = minNormalizedDPI;
		} 

		int sliderRoundedValue = (int)(maxSliderValue * value);
		float unroundedValue = (maxSliderValue * value);
		// Rounds to the nearest 100: a value of 0.3337 gives 4004.4, divided by 100 that is
		// 40.044, which rounds to 40, so 4000. A value of 0.01 is first raised to the minimum and
		// yields 200.
		unroundedValue = Mathf.Round (unroundedValue / 100f) * 100f;
		sliderRoundedValue = (int)unroundedValue;

		currentValue = sliderRoundedValue;

		transform.FindChild ("Slider").FindChild ("SliderLabel").GetComponent<UILabel> ().text = sliderRoundedValue.ToString ();


		// Writes the clamped value back to the slider.
		transform.FindChild ("Slider").GetComponent<UISlider>().value = value;
		int length = this.name.Length;
		// The last two characters of the name must be digits, or uint.Parse throws; steps outside
		// 1 to 5 are ignored. changeDPIValue takes a zero-based index, hence dpiStep - 1.
		string numberstring = this.name.Substring (length - 2, 2);
		uint dpiStep = uint.Parse (numberstring);
		if (dpiStep >= 1 && dpiStep <= 5) {
			transform.parent.parent.GetComponent<PopUp_Fullscreen_DPISwitcher> ().changeDPIValue (dpiStep - 1, (uint)sliderRoundedValue);
		}
	}

	public void SetActiveProfile() {
		foreach (Transform marker in activeMarker) {
			if (marker != null) {
				NGUITools.SetActive (marker.gameObject, true);
			}
		}
	}

	public void SetNormalProfile() {
		foreach (Transform marker in activeMarker) {
			if (marker != null) {
				NGUITools.SetActive (marker.gameObject, false);
			}
		}
	}

	public void doThisOnToggle(bool value) {
		if (value == true) {
			foreach (Transform dpiSlider in parentPopUp.dpiSliderButtons) {
				if (dpiSlider != null) {
					dpiSlider.GetComponent<UIToggle> ().value = false;
					dpiSlider.GetComponent<Button_Slider> ().SetNormalProfile ();
				}
			}

			foreach (Transform dpiSetStep in parentPopUp.dpiSetStepsButtons) {
				if (dpiSetStep != null) {
					// Each step setter is reset to its inactive look, and then its earlier checked
					// state is put back.
					bool wasChecked = true;
					wasChecked = dpiSetStep.GetComponent<Button_StepSetter> ().isChecked;
					dpiSetStep.GetComponent<Button_StepSetter> ().setInactiveExplicit ();
					if (wasChecked) {
						dpiSetStep.GetComponent<Button_StepSetter> ().setChecked ();
					} else {
						dpiSetStep.GetComponent<Button_StepSetter> ().setUnchecked ();
					}
				}
			}

			SetActiveProfile ();
			if (connectedSetStepsButton != null) {
				connectedSetStepsButton.setChecked ();
				connectedSetStepsButton.SetActiveProfile ();
			}

			int length = this.name.Length;
			string numberstring = this.name.Substring (length - 2, 2);
			uint dpiStep = uint.Parse (numberstring);
			if (dpiStep >= 1 && dpiStep <= 5) {
				// Unlike changeDPIValue, the active selector is reported with the one-based step.
				transform.parent.parent.GetComponent<PopUp_Fullscreen_DPISwitcher> ().sendActiveDPISelectorToSoftware (dpiStep);
			}
		} else {

		}
	}

	public void sendValueToSoftware() {
		if (Debug.isDebugBuild) {
			Debug.Log ("Send slider value to software.");
		}

		int length = this.name.Length;
		string numberstring = this.name.Substring (length - 2, 2);
		uint dpiStep = uint.Parse (numberstring);
		if (dpiStep >= 1 && dpiStep <= 5) {
			transform.parent.parent.GetComponent<PopUp_Fullscreen_DPISwitcher> ().sendSliderValueToSoftware (dpiStep - 1, (uint)currentValue);
		}
	}
}
