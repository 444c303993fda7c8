/*
 * Cycles the LED effect button, renaming its label after the chosen effect and passing the toggle
 * index to the settings setter.
 */
using UnityEngine;

public class Button_WeldabexSettings_LED_Effect : SwarmSettingsButton {

	// MARK: PRIVATE VARIABLES
	private ManagerWeldabexSettings weldabexSettings;

	public Button_WeldabexSettings_LED_Effect() : base() {
	}

	public override void Start () {
		weldabexSettings = FindObjectOfType (typeof(ManagerWeldabexSettings)) as ManagerWeldabexSettings;
		buttonLabel.text = "LED Effect";
		switchSingleToggleManual (false);
		base.Start ();
	}

	protected override void DoOnPressInternal() {
		base.DoOnPressInternal ();

		// Only 1 to 4 get effect names; any other currentToggle value shows the default caption.
		switch (currentToggle) {
		case 1:
			buttonLabel.text = "Fully Lit";
			break;
		case 2:
			buttonLabel.text = "Blinking";
			break;
		case 3:
			buttonLabel.text = "Breathing";
			break;
		case 4:
			buttonLabel.text = "Heartbeat";
			break;
		default:
			buttonLabel.text = "LED Effect";
			break;
		}

		WeldabexSettings_Setter weldabexSettingsSetter = null;
		weldabexSettingsSetter = FindObjectOfType(typeof(WeldabexSettings_Setter)) as WeldabexSettings_Setter;
		if (weldabexSettingsSetter != null) {
			// The raw toggle index is sent as the effect number; nothing is sent if no
			// WeldabexSettings_Setter is found.
			weldabexSettingsSetter.setLEDEffect((uint)currentToggle);
		}
	}
}
