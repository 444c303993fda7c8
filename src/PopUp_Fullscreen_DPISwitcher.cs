/*
 * Drives a popup for editing five DPI presets, each a DPI value plus an enabled flag, read through
 * WeldabexSettings_Getter and written through WeldabexSettings_Setter. onStartPopup copies the
 * live values into onStartSavedValues, the restore point, and savedValues, the working copy, and
 * remembers the active preset. refreshAll redraws the sliders, labels, step buttons and active
 * selection from the live getter values, while refreshAllWithSavedValues draws the same widgets
 * from the snapshot. The send methods forward single edits to the setter, and cancelValues undoes
 * them by writing the whole snapshot back, restoring the active selector and redrawing. The getter
 * and setter are found by type in Awake and looked up again in each Update while missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUp_Fullscreen_DPISwitcher : StandardPopUp
{
	#region declarations

	/// <summary>
	/// Upper end of the DPI range: sliders show value / 12000, and the step labels clamp to at most
	/// this value.
	/// </summary>
	private const uint maxDPI = 12000;

	/// <summary>
	/// Smallest slider fill; 1/60 of 12000 is 200, the same floor the step labels clamp to, so a
	/// stored 100 DPI (0.0083) is drawn as 0.0167.
	/// </summary>
	private const float minNormalizedDPI = 1f / 60f;


	public GameObject containerSetSteps;
	public GameObject containerDPIPresets;

	private WeldabexSettings_Getter weldabexSettingsGetter;
	private WeldabexSettings_Setter weldabexSettingsSetter;

	public Transform[] dpiSliderButtons;
	public Transform[] dpiSetStepsButtons;

	public GameObject buttonDPISwitcher;
	public Button_WeldabexSettings_DPISwitcher transformDPISwitcher;

	/// <summary>
	/// Working copy of the five presets, overwritten from the getter by refreshAll and onStartPopup
	/// and edited by changeDPIEnabled and changeDPIValue; getValues returns this list itself, so
	/// callers see later edits.
	/// </summary>
	private List<WeldabexSettingsDPISettings> savedValues = new List<WeldabexSettingsDPISettings>(5);
	/// <summary>
	/// Snapshot taken by onStartPopup; refreshAllWithSavedValues draws from it and cancelValues
	/// writes it back to the setter.
	/// </summary>
	public List<WeldabexSettingsDPISettings> onStartSavedValues = new List<WeldabexSettingsDPISettings>(5);

	public bool valuesChanged = false;
	/// <summary>
	/// 1-based active preset captured by onStartPopup and sent again by cancelValues.
	/// </summary>
	public uint savedActiveProfile;


	#endregion

	public override void Awake()
	{
        weldabexSettingsGetter = FindObjectOfType<WeldabexSettings_Getter>();
        weldabexSettingsSetter = FindObjectOfType<WeldabexSettings_Setter>();

		// Exactly five entries in each list, because every loop and index below assumes five
		// presets; they must exist before refreshAll or onStartPopup assign into them by index.
		savedValues.Add(new WeldabexSettingsDPISettings());
		savedValues.Add(new WeldabexSettingsDPISettings());
		savedValues.Add(new WeldabexSettingsDPISettings());
		savedValues.Add(new WeldabexSettingsDPISettings());
		savedValues.Add(new WeldabexSettingsDPISettings());

		onStartSavedValues.Add(new WeldabexSettingsDPISettings());
		onStartSavedValues.Add(new WeldabexSettingsDPISettings());
		onStartSavedValues.Add(new WeldabexSettingsDPISettings());
		onStartSavedValues.Add(new WeldabexSettingsDPISettings());
		onStartSavedValues.Add(new WeldabexSettingsDPISettings());

		base.Awake();
	}

	public List<WeldabexSettingsDPISettings> getValues()
	{
		return savedValues;
	}

	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		// While either object is missing, the type lookup is retried every frame, so refresh and
		// send calls can succeed once it appears in the scene.
		if (weldabexSettingsGetter == null)
		{
			weldabexSettingsGetter = FindObjectOfType<WeldabexSettings_Getter>();
		}
		if (weldabexSettingsSetter == null)
		{
			weldabexSettingsSetter = FindObjectOfType<WeldabexSettings_Setter>();
		}

		base.Update();
	}

	public void showDPIPresets()
	{
		NGUITools.SetActive(containerSetSteps, false);
		NGUITools.SetActive(containerDPIPresets, true);
	}

	public void showSetSteps()
	{
		NGUITools.SetActive(containerSetSteps, true);
		NGUITools.SetActive(containerDPIPresets, false);
	}

	#region setup UI functions

	public void refreshAll()
	{
		// Without the getter or either button array nothing is drawn and savedValues keeps its
		// current contents.
		if(weldabexSettingsGetter == null){
			return;
		}
		
		if(dpiSliderButtons == null){
			return;
		}
		
		if(dpiSetStepsButtons == null){
			return;
		}

		// Overwrites the working copy with the live values, dropping any local edits made through
		// changeDPIValue or changeDPIEnabled.
		for (int i = 0; i < 5; i++)
		{
			uint dpiValue = weldabexSettingsGetter.getDPIValues()[i].dpiValue;
			bool dpiSetting = weldabexSettingsGetter.getDPIValues()[i].dpiSetting;

			savedValues[i].dpiValue = dpiValue;
			savedValues[i].dpiSetting = dpiSetting;
		}



		#region adjust preset DPI values

		int buttonNumber = 0;
		// buttonNumber indexes the getter's list in step with the button array, so
		// dpiSliderButtons must hold no more entries than the getter returns.
		foreach (Transform button in dpiSliderButtons)
		{
			Transform sliderTransform = null;
			sliderTransform = button.FindChild("Slider");

			if (sliderTransform != null)
			{
				// Set the progress bar position based on the saved values:
				float normalizedDPI = 0f;
				// For example, 6000 DPI fills the slider to 0.5.
				normalizedDPI = (float)(weldabexSettingsGetter.getDPIValues()[buttonNumber].dpiValue) / (float)(maxDPI);
				// to fix the visual bug when the progress bar looks vuelto
				if(normalizedDPI < minNormalizedDPI){
					normalizedDPI = minNormalizedDPI;
				}

				UISlider slider = null;
				slider = sliderTransform.GetComponent<UISlider>();

				if(slider != null){
					slider.value = normalizedDPI;
				}

				// Set the preset DPI value (next to progress bar) with saved values
				Transform sliderLabelTransform = null;
				sliderLabelTransform = sliderTransform.FindChild("SliderLabel"); 

				if(sliderLabelTransform != null){
					UILabel sliderLabel = null;
					sliderLabel = sliderLabelTransform.GetComponent<UILabel>();
				
					if(sliderLabel != null){
						// Unlike the step labels below, this label shows the stored value
						// unclamped.
						sliderLabel.text = weldabexSettingsGetter.getDPIValues()[buttonNumber].dpiValue.ToString();
					}
				}
			}

			buttonNumber++;
		}

		#endregion



		#region top right-hand side dpi switcher selected profiles

		buttonNumber = 0;
		foreach (Transform button in dpiSliderButtons)
		{
			bool dpiSetting = false;
			dpiSetting = weldabexSettingsGetter.getDPIValues()[buttonNumber].dpiSetting;
			// Slider rows of disabled presets are hidden, then the grid is flagged to re-lay out
			// its children.
			NGUITools.SetActive(button.gameObject, dpiSetting);

			buttonNumber++;
		}
		
		Transform containerSliderDPI = null;
		containerSliderDPI = this.transform.FindChild("Container - DPI Slider");

		if (containerSliderDPI != null)
		{
			UIGrid containerSliderDPIGrid = null;
			containerSliderDPIGrid = containerSliderDPI.GetComponent<UIGrid>();

			if (containerSliderDPIGrid != null)
			{
				containerSliderDPIGrid.repositionNow = true;
			}
		}

		#endregion



		#region set steps change the DPI values

		buttonNumber = 0;
		foreach (Transform button in dpiSetStepsButtons)
		{
			Transform sliderLabelTransform = null;
			sliderLabelTransform = dpiSetStepsButtons[buttonNumber].FindChild("SliderLabel");

			if (sliderLabelTransform != null)
			{
				UILabel sliderLabel = null;
				sliderLabel = sliderLabelTransform.GetComponent<UILabel>();

				if (sliderLabel != null)
				{
					uint sliderValue = weldabexSettingsGetter.getDPIValues()[buttonNumber].dpiValue;

					// Step labels are clamped to 200..12000: a stored 150 shows "200" and 15000
					// shows "12000"; the stored value itself is not changed.
					if (sliderValue < 200)
					{
						sliderValue = 200;
					}
					
					if (sliderValue > maxDPI)
					{
						sliderValue = maxDPI;
					}
					
					sliderLabel.text = sliderValue.ToString();
				}
			}

			buttonNumber++;
		}

		#endregion
		
		
		#region top right-hand side dpi switcher selected profiles

		buttonNumber = 0;
		foreach (Transform button in dpiSetStepsButtons)
		{
			Button_StepSetter stepSetter = null;
			stepSetter = button.GetComponent<Button_StepSetter>();

			if (stepSetter != null)
			{
				bool dpiSetting = false;
				dpiSetting = weldabexSettingsGetter.getDPIValues()[buttonNumber].dpiSetting;

				if (dpiSetting)
				{
					// The checked state of each step button mirrors that preset's enabled flag.
					stepSetter.setChecked();
				}
				else
				{
					stepSetter.setUnchecked();
				}
			}

			buttonNumber ++;
		}

		#endregion

		

		#region set one button as selected and the others as unselected
		
		// The active button number is compared with a counter starting at 1, so a value of 3
		// selects dpiSetStepsButtons[2].
		uint activeProfile = weldabexSettingsGetter.getActiveDPIButton();

		buttonNumber = 1;
		foreach (Transform button in dpiSetStepsButtons)
		{
			Button_StepSetter stepSetter = null;
			stepSetter = button.GetComponent<Button_StepSetter>();

			if (stepSetter != null)
			{
				stepSetter.setInactiveExplicit();
			}

			// setInactiveExplicit runs on every button up to and including the match, then the
			// loop stops; a value of 0 or above the button count matches nothing.
			if (activeProfile == buttonNumber && stepSetter != null)
			{
				stepSetter.SetActiveProfile();
				break;
			}
			
			buttonNumber ++;
		}
		
		#endregion

		

		if (transformDPISwitcher != null)
		{
			transformDPISwitcher.refresh();
		}
	}

	/// <summary>
	/// Same drawing steps as refreshAll, but sourced from onStartSavedValues, and savedValues is
	/// left untouched.
	/// </summary>
	public void refreshAllWithSavedValues()
	{
        if (weldabexSettingsGetter == null)
		{
			return;
		}
		
		if(dpiSliderButtons == null)
		{
			return;
		}
		
		if(dpiSetStepsButtons == null)
		{
			return;
		}



        #region adjust preset DPI values

        int buttonNumber = 0;
        foreach (Transform button in dpiSliderButtons)
        {
            Transform sliderTransform = null;
            sliderTransform = button.FindChild("Slider");

            if (sliderTransform != null)
            {
                // Set the progress bar position based on the saved values:
                float normalizedDPI = 0f;
                normalizedDPI = (float)(onStartSavedValues[buttonNumber].dpiValue) / (float)(maxDPI);
                // to fix the visual bug when the progress bar looks vuelto
                if (normalizedDPI < minNormalizedDPI)
                {
                    normalizedDPI = minNormalizedDPI;
                }

                UISlider slider = null;
                slider = sliderTransform.GetComponent<UISlider>();

                if (slider != null)
                {
                    slider.value = normalizedDPI;
                }

                // Set the preset DPI value (next to progress bar) with saved values
                Transform sliderLabelTransform = null;
                sliderLabelTransform = sliderTransform.FindChild("SliderLabel");

                if (sliderLabelTransform != null)
                {
                    UILabel sliderLabel = null;
                    sliderLabel = sliderLabelTransform.GetComponent<UILabel>();

                    if (sliderLabel != null)
                    {
                        sliderLabel.text = onStartSavedValues[buttonNumber].dpiValue.ToString();
                    }
                }
            }

            buttonNumber++;
        }


		#endregion


		#region top right-hand side dpi switcher selected profiles

		buttonNumber = 0;
		foreach (Transform button in dpiSliderButtons)
		{
			bool dpiSetting = false;
			dpiSetting = onStartSavedValues[buttonNumber].dpiSetting;
			NGUITools.SetActive(button.gameObject, dpiSetting);

			buttonNumber++;
		}
		
		Transform containerSliderDPI = null;
		containerSliderDPI = this.transform.FindChild("Container - DPI Slider");

		if (containerSliderDPI != null)
		{
			UIGrid containerSliderDPIGrid = null;
			containerSliderDPIGrid = containerSliderDPI.GetComponent<UIGrid>();

			if (containerSliderDPIGrid != null)
			{
				containerSliderDPIGrid.repositionNow = true;
			}
		}

		#endregion

		
		
		#region set steps / DPI switcher selected profiles
		
		buttonNumber = 0;
		foreach (Transform button in dpiSetStepsButtons)
		{
			Transform sliderLabelTransform = null;
			sliderLabelTransform = dpiSetStepsButtons[buttonNumber].FindChild("SliderLabel");

			if (sliderLabelTransform != null)
			{
				UILabel sliderLabel = null;
				sliderLabel = sliderLabelTransform.GetComponent<UILabel>();

				if (sliderLabel != null)
				{
					uint sliderValue = onStartSavedValues[buttonNumber].dpiValue;

					if (sliderValue < 200)
					{
						sliderValue = 200;
					}
					
					if (sliderValue > maxDPI)
					{
						sliderValue = maxDPI;
					}

					sliderLabel.text = sliderValue.ToString();
				}
			}

			buttonNumber++;
		}
		
		#endregion
		
		
		#region DPI switcher selected profiles
		
		buttonNumber = 0;
		foreach (Transform button in dpiSetStepsButtons)
		{
			Button_StepSetter stepSetter = null;
			stepSetter = button.GetComponent<Button_StepSetter>();

			if (stepSetter != null)
			{
				bool dpiSetting = false;
				dpiSetting = onStartSavedValues[buttonNumber].dpiSetting;

				if (dpiSetting)
				{
					stepSetter.setChecked();
				}
				else
				{
					stepSetter.setUnchecked();
				}
			}

			buttonNumber ++;
		}
		
		#endregion

		
		#region set one button as selected and the others as unselected
		
		// Reads the live active button, not savedActiveProfile; cancelValues sends
		// savedActiveProfile to the setter before calling this method.
		uint activeProfile = weldabexSettingsGetter.getActiveDPIButton();

		buttonNumber = 1;
		foreach (Transform button in dpiSetStepsButtons)
		{
			Button_StepSetter stepSetter = null;
			stepSetter = button.GetComponent<Button_StepSetter>();

			if (stepSetter != null)
			{
				stepSetter.setInactiveExplicit();
			}

			if (activeProfile == buttonNumber && stepSetter != null)
			{
				stepSetter.SetActiveProfile();
				break;
			}
			
			buttonNumber ++;
		}
		
		#endregion

		if (transformDPISwitcher != null)
		{
			transformDPISwitcher.refresh();
		}
	}

	#endregion



	public void setActiveDesignTo()
	{
	}

	/// <summary>
	/// Changes only the local copy. presetIndex is 0-based and is not range checked.
	/// </summary>
	public void changeDPIEnabled(uint presetIndex, bool value)
	{
		if(savedValues != null && savedValues.Count != 0){
			savedValues[(int)presetIndex].dpiSetting = value;
		}
	}

	public void changeDPIValue(uint presetIndex, uint value)
	{
		// The working copy is updated only when it has entries, but the step button text is set in
		// every case, so presetIndex must also be valid for dpiSetStepsButtons and that button
		// needs a Button_StepSetter.
		if(savedValues != null && savedValues.Count != 0){
			savedValues[(int)presetIndex].dpiValue = value;
		}

		(dpiSetStepsButtons[(int)presetIndex]).GetComponent<Button_StepSetter>().setText(""+value);
	}

	public void saveValues()
	{
		// Sends no preset values itself; it hands the getter's current profile back to
		// setCurrentProfile, the same call cancelValues ends with.
		weldabexSettingsSetter.setCurrentProfile(weldabexSettingsGetter.getCurrentProfile());
	}

	public void cancelValues()
	{
		int buttonNumber = 0;
		foreach(WeldabexSettingsDPISettings dpiSettings in onStartSavedValues)
		{
			// Snapshot entry i is written as preset i + 1, so entry 0 goes to preset 1; values and
			// enabled flags are restored before the active selector and the redraw.
			weldabexSettingsSetter.setDPIProfileActiveOrInactive((uint)(buttonNumber + 1), dpiSettings.dpiSetting);
			weldabexSettingsSetter.setDPISteps((uint)(buttonNumber + 1), dpiSettings.dpiValue);
			buttonNumber++;
		}

		sendActiveDPISelectorToSoftware(savedActiveProfile);

		refreshAllWithSavedValues();

		weldabexSettingsSetter.setCurrentProfile(weldabexSettingsGetter.getCurrentProfile());
	}

	/// <summary>
	/// Must run when the popup opens and before any edit, because cancelValues restores whatever
	/// this stores; without it the snapshot still holds the entries created in Awake.
	/// </summary>
	public void onStartPopup()
	{
		for (int i = 0; i < 5; i++)
		{
			uint dpiValue = weldabexSettingsGetter.getDPIValues()[i].dpiValue;
			bool dpiSetting = weldabexSettingsGetter.getDPIValues()[i].dpiSetting;

			onStartSavedValues[i].dpiValue = dpiValue;
			onStartSavedValues[i].dpiSetting = dpiSetting;
		}

		for (int i = 0; i < 5; i++)
		{
			uint dpiValue = weldabexSettingsGetter.getDPIValues()[i].dpiValue;
			bool dpiSetting = weldabexSettingsGetter.getDPIValues()[i].dpiSetting;
			
			savedValues[i].dpiValue = dpiValue;
			savedValues[i].dpiSetting = dpiSetting;
		}

		// Stored 1-based, the same numbering the refresh loops compare against.
		savedActiveProfile = weldabexSettingsGetter.getActiveDPIButton();
	}

	// SET interactions bellow

	public void sendActiveDPISelectorToSoftware(uint number)
	{
		weldabexSettingsSetter.setDPIActiveSelector(number);
	}

	public void sendActiveDPIToSoftware(uint selector, bool value)
	{
		// selector is 0-based here and sent 1-based, like the preset index in
		// sendSliderValueToSoftware.
		weldabexSettingsSetter.setDPIProfileActiveOrInactive(selector + 1, value);

		if (weldabexSettingsGetter.getCurrentProfile() != 0)
		{
		}
	}

	/// <summary>
	/// presetIndex 0 is sent as step 1.
	/// </summary>
	public void sendSliderValueToSoftware(uint presetIndex, uint value)
	{
		weldabexSettingsSetter.setDPISteps(presetIndex + 1, value);
	}

	public void refreshGrid()
	{
		Transform containerSliderDPI = null;
		containerSliderDPI = this.transform.FindChild("Container - DPI Slider");
		
		if (containerSliderDPI != null)
		{
			UIGrid containerSliderDPIGrid = null;
			containerSliderDPIGrid = containerSliderDPI.GetComponent<UIGrid>();
			
			if (containerSliderDPIGrid != null)
			{
				// Only flags the slider grid to re-lay out its children, the same step the refresh
				// methods take after hiding rows.
				containerSliderDPIGrid.repositionNow = true;
			}
		}
	}
}
