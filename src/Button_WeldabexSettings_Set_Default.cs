/*
 * On press, saves the current profile as the default profile using currentSingleToggle, and then
 * re-applies the current profile read from the getter.
 */
using UnityEngine;

public class Button_WeldabexSettings_Set_Default : SwarmSettingsButton {

	// MARK: PRIVATE VARIABLES
	private ManagerWeldabexSettings weldabexSettings;
	private WeldabexSettings_Setter weldabexSettingsSetter;
	private WeldabexSettings_Getter weldabexSettingsGetter;

	public Button_WeldabexSettings_Set_Default() : base() {
	}

	public override void Start () {
		weldabexSettings = FindObjectOfType (typeof(ManagerWeldabexSettings)) as ManagerWeldabexSettings;
		weldabexSettingsSetter = FindObjectOfType<WeldabexSettings_Setter>();
		buttonLabel.text = "Desktop Profile";
		switchSingleToggleManual (false);
		base.Start();
	}
		
	public override void Update () {
		base.Update ();
	}
	
	public override void timedFunction() {

	}

	public void doThisOnPressFromExtern() {
	}

	protected override void DoOnPressInternal() {
		base.DoOnPressInternal ();
		// This local hides the field of the same name; the field, set in Start, is reached below
		// through this.
		WeldabexSettings_Setter weldabexSettingsSetter = null;
		weldabexSettingsSetter = FindObjectOfType(typeof(WeldabexSettings_Setter)) as WeldabexSettings_Setter;
		if (weldabexSettingsSetter != null) {
			if (Debug.isDebugBuild) {
				Debug.Log ("TOGGLE SET DEFAULT TO: " + currentSingleToggle);
			}
			// The default is saved first, and the current profile is re-sent afterwards.
			weldabexSettingsSetter.setCurrentProfileAsDefaultProfile (currentSingleToggle);
		}

		weldabexSettingsGetter = FindObjectOfType<WeldabexSettings_Getter>();
		// Both the setter cached in Start and a getter found now must exist for the profile to be
		// re-applied.
		if (this.weldabexSettingsSetter != null && weldabexSettingsGetter != null) {
			this.weldabexSettingsSetter.setCurrentProfile (weldabexSettingsGetter.getCurrentProfile());
		}
	}
}
