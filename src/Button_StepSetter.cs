/*
 * Checkbox-style button in a DPI switcher popup; each instance stands for one DPI step, numbered
 * by the last two characters of its object name. Two flags, isChecked and isDisabled, hold its
 * state, and the state methods (SetActiveProfile, setChecked, setUnchecked) restyle child sprites
 * and labels found by name. Each public state method forwards to connectedSetStepsButton through a
 * private twin that repeats the visuals without forwarding back, so a linked pair stops after one
 * hop. Each state change refreshes the parent popup's grid and sets the UIToggle. OnButtonToggled
 * applies a user toggle and passes the step and its new state to each DPISwitcher popup found in
 * the scene.
 */
using UnityEngine;

public class Button_StepSetter : StandardButton
{
	/// <summary>
	/// Full-scale value for onSliderValueChanged: a slider fraction of 0.5 is shown as 6000.
	/// </summary>
	private const float maxSliderValue = 12000.0f;
	/// <summary>
	/// Interval passed to the Timer in Start, which also receives timedFunction as its callback.
	/// </summary>
	float timer = 0.5f;

	/// <summary>
	/// Created in Start and advanced every frame from Update.
	/// </summary>
	private Timer myTimer;

	/// <summary>
	/// In the active-profile state, each marker is shown except one named activeBlue, which is
	/// hidden.
	/// </summary>
	public Transform[] activeMarker;
	public Color activeColor;
	public Color disabledColor;
	public Color activeTextColor;
	public Color activeBackgroundColor;
	public Color normalBackgroundColor;

	/// <summary>
	/// Holds the current checked state; OnButtonToggled compares each incoming toggle value against
	/// it.
	/// </summary>
	public bool isChecked = true;
	/// <summary>
	/// True only while this step is the active profile; while it is set, presses and toggle events
	/// are ignored.
	/// </summary>
	public bool isDisabled = false;

	/// <summary>
	/// Sliders tied to this step. They enter their active profile along with it, return to normal
	/// on check or uncheck, and are shown or hidden by OnButtonToggled. Null entries are skipped.
	/// </summary>
	public Button_Slider[] connectedSliderButtons;
	/// <summary>
	/// Linked step button kept in the same state; it receives only the private twin calls, so it
	/// never calls back into this one.
	/// </summary>
	public Button_StepSetter connectedSetStepsButton;
	public PopUp_Fullscreen_DPISwitcher parentPopUp;
	
	public override void Awake ()
	{
		
		base.Awake ();
	}
	
	public override void Start ()
	{		
		// The Timer is created by its type name; init receives the interval, this gameObject and
		// the name of the callback.
		myTimer = (Timer) ScriptableObject.CreateInstance ("Timer");
		myTimer.init (timer, gameObject, "timedFunction");		
		
		base.Start ();
	}

	/// <summary>
	/// Named as a string in Start, so renaming this method means updating that string too.
	/// </summary>
	private void timedFunction ()
	{
	}

	public override void Update ()
	{	
		myTimer.timerUpdate ();
			
		base.Update ();
	}
	
	/// <summary>
	/// Presses reach the base handling only while this step is not the active profile.
	/// </summary>
	protected override void DoOnPressInternal ()
	{
		if (!isDisabled)
			base.DoOnPressInternal ();
	}
	
	protected override void setAdditionalActiveDesign ()
	{
		base.setAdditionalActiveDesign ();
	}
	
	protected override void setAdditionalInactiveDesign ()
	{
		base.setAdditionalInactiveDesign ();
	}
	
	/// <summary>
	/// Clears isDisabled and nothing else: no visuals, toggle or linked buttons change, but presses
	/// and toggles are accepted again.
	/// </summary>
	public void setInactiveExplicit ()
	{
		isDisabled = false;
	}

	/// <summary>
	/// Makes this step the active profile: disabled and checked, with a greyed checkbox and the
	/// active icons and label shown. It then forwards to the linked step button, puts each
	/// connected slider in its active profile, and refreshes the popup grid.
	/// </summary>
	public void SetActiveProfile ()
	{
		isDisabled = true;
		isChecked = true;
		
		foreach (Transform marker in activeMarker) {
			if (marker.name.CompareTo ("activeBlue") == 0)
				NGUITools.SetActive (marker.gameObject, false);
			else
				NGUITools.SetActive (marker.gameObject, true);
		}
		
		// The frame and checkmark both take disabledColor; the frame is then hidden, while the
		// checkmark's visibility is left as it was.
		transform.FindChild ("Checkbox").FindChild ("activeFrame").GetComponent <UISprite>().color = disabledColor;
		transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").GetComponent <UISprite>().color = disabledColor;
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("activeFrame").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("ButtonLabel").gameObject, true);
		NGUITools.SetActive (transform.FindChild ("iconActive").gameObject, true);
		NGUITools.SetActive (transform.FindChild ("activeBlue").gameObject, true);
		transform.FindChild ("SliderLabel").GetComponent <UILabel>().color = activeTextColor;

		// Setting the toggle may raise OnButtonToggled, which returns at once because isDisabled
		// is already true.
		GetComponent <UIToggle>().value = true;
		
		if (connectedSetStepsButton != null)
		{
			connectedSetStepsButton.SetActiveProfileTriggered ();
		}
		
		if (connectedSliderButtons != null)
		{
			foreach (Button_Slider sliderButton in connectedSliderButtons)
			{
				if (sliderButton != null)
				{
					sliderButton.SetActiveProfile ();
				}
			}
		}
		if (parentPopUp != null)
		{
			parentPopUp.refreshGrid();
		}
		
	}

	/// <summary>
	/// Repeats SetActiveProfile's visuals for the linked button, but forwards to no other step
	/// button and leaves the sliders alone.
	/// </summary>
	private void SetActiveProfileTriggered ()
	{
		isDisabled = true;
		isChecked = true;
		
		foreach (Transform marker in activeMarker) {
			if (marker.name.CompareTo ("activeBlue") == 0)
				NGUITools.SetActive (marker.gameObject, false);
			else
				NGUITools.SetActive (marker.gameObject, true);
		}
		
		transform.FindChild ("Checkbox").FindChild ("activeFrame").GetComponent <UISprite>().color = disabledColor;
		transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").GetComponent <UISprite>().color = disabledColor;
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("activeFrame").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("ButtonLabel").gameObject, true);
		NGUITools.SetActive (transform.FindChild ("iconActive").gameObject, true);
		NGUITools.SetActive (transform.FindChild ("activeBlue").gameObject, true);
		transform.FindChild ("SliderLabel").GetComponent <UILabel>().color = activeTextColor;

		GetComponent <UIToggle>().value = true;
		
		if (parentPopUp != null)
		{
			parentPopUp.refreshGrid ();
		}
		
	}

	/// <summary>
	/// Writes to the SliderLabel directly under this button, not the one under Slider that
	/// onSliderValueChanged uses.
	/// </summary>
	public void setText (string text)
	{
		
		transform.FindChild ("SliderLabel").GetComponent <UILabel>().text = text;
		
	}

	public void onSliderValueChanged (float value)
	{
		// The fraction is scaled and then truncated by the int cast: 0.25 gives 3000, and 0.33333
		// gives 3999 (from 3999.96).
		int sliderValue = (int)(maxSliderValue * value);
		transform.FindChild ("Slider").FindChild ("SliderLabel").GetComponent <UILabel>().text = sliderValue.ToString ();
	}

	/// <summary>
	/// Normal checked state: enabled, with frame and checkmark in activeColor on the active
	/// background and the active-profile icons hidden. The sliders return to their normal profile,
	/// the linked step follows through setCheckedFromTrigger, and the grid refreshes.
	/// </summary>
	public void setChecked ()
	{
		isChecked = true;
		isDisabled = false;
		NGUITools.SetActive (transform.FindChild ("ButtonLabel").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("iconActive").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("activeFrame").gameObject, true);
		transform.FindChild ("Checkbox").FindChild ("activeFrame").GetComponent <UISprite>().color = activeColor;
		NGUITools.SetActive (transform.FindChild ("activeBlue").gameObject, false);
		
		transform.FindChild ("SliderLabel").GetComponent <UILabel>().color = activeTextColor;
		
		transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").GetComponent <UISprite>().color = activeColor;
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").gameObject, true);
		transform.FindChild ("Checkbox").FindChild ("Background").GetComponent <UISprite>().color = activeBackgroundColor;
		
		if (connectedSliderButtons != null)
		{
			foreach (Button_Slider sliderButton in connectedSliderButtons)
			{
				if (sliderButton != null)
				{
					sliderButton.SetNormalProfile ();
				}
			}
		}
		if (connectedSetStepsButton !=null)
		{
			connectedSetStepsButton.setCheckedFromTrigger ();
		}
		
		if (parentPopUp != null)
		{
			parentPopUp.refreshGrid();
		}
		// UIToggle is set last, after the visuals; setting it may invoke OnButtonToggled, where
		// isChecked matches and the call returns.
		GetComponent <UIToggle>().value = true;
		
	}

	/// <summary>
	/// Checked twin for the linked button: the same visuals and slider reset as setChecked, with no
	/// call back to connectedSetStepsButton.
	/// </summary>
	private void setCheckedFromTrigger ()
	{
		isChecked = true;
		isDisabled = false;

		NGUITools.SetActive (transform.FindChild ("ButtonLabel").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("iconActive").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("activeFrame").gameObject, true);
		transform.FindChild ("Checkbox").FindChild ("activeFrame").GetComponent <UISprite>().color = activeColor;
		NGUITools.SetActive (transform.FindChild ("activeBlue").gameObject, false);
		
		transform.FindChild ("SliderLabel").GetComponent <UILabel>().color = activeTextColor;
		
		transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").GetComponent <UISprite>().color = activeColor;
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").gameObject, true);
		transform.FindChild ("Checkbox").FindChild ("Background").GetComponent <UISprite>().color = activeBackgroundColor;
		
		if (connectedSliderButtons != null)
		{
			foreach (Button_Slider sliderButton in connectedSliderButtons)
			{
				if (sliderButton != null)
				{
					sliderButton.SetNormalProfile ();
				}
			}
		}
		
		if (parentPopUp != null)
		{
			parentPopUp.refreshGrid();
		}
		
		GetComponent <UIToggle>().value = true;
	}
	
	/// <summary>
	/// Unchecked state: frame and checkmark hidden and greyed, label in disabledColor, normal
	/// background. The sliders reset, the linked step follows, the grid refreshes, and the toggle
	/// is cleared last.
	/// </summary>
	public void setUnchecked ()
	{
		isChecked = false;
		isDisabled = false;
		NGUITools.SetActive (transform.FindChild ("ButtonLabel").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("iconActive").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("activeFrame").gameObject, false);
		transform.FindChild ("Checkbox").FindChild ("activeFrame").GetComponent <UISprite>().color = disabledColor;
		NGUITools.SetActive (transform.FindChild ("activeBlue").gameObject, false);
		transform.FindChild ("SliderLabel").GetComponent <UILabel>().color = disabledColor;
		
		transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").GetComponent <UISprite>().color = disabledColor;
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").gameObject, false);
		transform.FindChild ("Checkbox").FindChild ("Background").GetComponent <UISprite>().color = normalBackgroundColor;
		if (connectedSliderButtons != null)
		{
			foreach (Button_Slider sliderButton in connectedSliderButtons)
			{
				if (sliderButton != null)
				{
					sliderButton.SetNormalProfile ();
				}
			}
		}
		
		if (connectedSetStepsButton !=null)
		{
			connectedSetStepsButton.setUncheckedFromTrigger ();
		}
		
		if (parentPopUp != null) 
		{
			parentPopUp.refreshGrid();
		}
		
		GetComponent <UIToggle>().value = false;
	}

	/// <summary>
	/// Unchecked twin for the linked button; it skips connectedSetStepsButton, so the two buttons
	/// do not call each other endlessly.
	/// </summary>
	private void setUncheckedFromTrigger ()
	{
		isChecked = false;
		isDisabled = false;

		NGUITools.SetActive (transform.FindChild ("ButtonLabel").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("iconActive").gameObject, false);
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("activeFrame").gameObject, false);
		transform.FindChild ("Checkbox").FindChild ("activeFrame").GetComponent <UISprite>().color = disabledColor;
		NGUITools.SetActive (transform.FindChild ("activeBlue").gameObject, false);
		transform.FindChild ("SliderLabel").GetComponent <UILabel>().color = disabledColor;
		
		transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").GetComponent <UISprite>().color = disabledColor;
		NGUITools.SetActive (transform.FindChild ("Checkbox").FindChild ("Background").FindChild ("Checkmark").gameObject, false);
		transform.FindChild ("Checkbox").FindChild ("Background").GetComponent <UISprite>().color = normalBackgroundColor;
		if (connectedSliderButtons != null)
		{
			foreach (Button_Slider sliderButton in connectedSliderButtons)
			{
				if (sliderButton != null)
				{
					sliderButton.SetNormalProfile ();
				}
			}
		}

		
		if (parentPopUp != null) 
		{
			parentPopUp.refreshGrid();
		}

		GetComponent <UIToggle>().value = false;
	}

	/// <summary>
	/// Handles a user toggle: applies the checked or unchecked state, derives the step number from
	/// the object name, notifies the DPISwitcher popups, then shows or hides the connected sliders.
	/// </summary>
	public void OnButtonToggled (bool value)
	{
		// Disabled (active profile) steps ignore toggle events, so the profile step cannot be
		// unchecked. A toggle that only follows isChecked (set in code: a refresh) sends nothing.
		if (isDisabled || value == isChecked)
			return;
		
		if (value)
		{
			setChecked ();
		} else
		{
			setUnchecked ();
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log ("BUTTON TOGGLED");
		}
		// The object name must end in two digits: a name ending in 03 gives step 3, sent below as
		// index 2. A name shorter than two characters makes Substring throw, and a non-digit
		// ending makes uint.Parse throw.
		int nameLength = name.Length;
		string stepSuffix = name.Substring (nameLength - 2, 2);
		// uint, so a suffix of "00" makes dpiStep - 1 wrap to uint.MaxValue.
		uint dpiStep = uint.Parse (stepSuffix);
		
		PopUp_Fullscreen_DPISwitcher[] popUps = null;
		// The scene is searched on every toggle. Each popup found gets both calls with the
		// zero-based step, the enable change first.
		popUps = FindObjectsOfType (typeof(PopUp_Fullscreen_DPISwitcher)) as PopUp_Fullscreen_DPISwitcher[];
		if (popUps != null)
		{
			foreach (PopUp_Fullscreen_DPISwitcher popUp in popUps)
			{
				popUp.changeDPIEnabled (dpiStep - 1, value);
				popUp.sendActiveDPIToSoftware ( dpiStep-1, value);
			}
		}
		
		// Sliders follow the new toggle value: shown when checked, hidden when unchecked.
		if (connectedSliderButtons != null)
		{
			foreach (Button_Slider sliderButton in connectedSliderButtons)
			{
				if (sliderButton != null)
				{
					NGUITools.SetActive (sliderButton.gameObject, value);
				}
			}
		}
		
	}
}
