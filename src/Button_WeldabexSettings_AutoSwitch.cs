/*
 * Settings button labelled "Auto Switch". When pressed, it sends its single-toggle state to the
 * scene's WeldabexSettings_Setter as the profile auto-switch flag.
 */
using UnityEngine;

using System.Xml.Serialization;


public class Button_WeldabexSettings_AutoSwitch : SwarmSettingsButton {

    public override void Start() {
        buttonLabel.text = "Auto Switch";
        // Starts unset, before base.Start runs.
        switchSingleToggleManual(false);

        base.Start();
    }

    public override void Update() {
        base.Update();
    }

    /// <summary>
    /// Overridden as empty, so no timed base behaviour runs for this button.
    /// </summary>
    public override void timedFunction() {
    }

    protected override void DoOnPressInternal() {
        // The base press runs first, so currentSingleToggle already holds the new state when it is
        // sent.
        base.DoOnPressInternal();

        WeldabexSettings_Setter weldabexSettingsSetter = null;
        weldabexSettingsSetter = FindObjectOfType(typeof(WeldabexSettings_Setter)) as WeldabexSettings_Setter;

        if (weldabexSettingsSetter != null) {
            if (Debug.isDebugBuild == true) {
                Debug.Log("TOGGLE AUTOSWITCH TO: " + currentSingleToggle);
            }
            weldabexSettingsSetter.setProfileAutoswitch(currentSingleToggle);
        }
    }
    

    public void doThisOnPressFromExtern() {
    }
}
