/*
 * Finds WeldabexSettings_Getter and WeldabexSettings_Setter once in Start. On press, it passes the
 * getter's current profile back into the setter before the base press logic runs. If either object
 * is missing, only the base logic runs.
 */
using UnityEngine;

/// <summary>
/// Sets selected profile to current profile (again.),
/// forces reselect.
/// </summary>

public class button_tryAgain : StandardButton {

    private WeldabexSettings_Getter weldabexSettingsGetter;
    private WeldabexSettings_Setter weldabexSettingsSetter;


    public override void Start() {
        weldabexSettingsGetter = FindObjectOfType(typeof(WeldabexSettings_Getter)) as WeldabexSettings_Getter;
        weldabexSettingsSetter = FindObjectOfType(typeof(WeldabexSettings_Setter)) as WeldabexSettings_Setter;

        base.Start();
    }

    protected override void DoOnPressInternal() {
        if (weldabexSettingsGetter != null && weldabexSettingsSetter != null ) {
            weldabexSettingsSetter.setCurrentProfile(weldabexSettingsGetter.getCurrentProfile());
        }
        

        base.DoOnPressInternal();
    }
}
