/*
 * Multi-state button that sends its toggle index to WeldabexSettings_Setter as the LED speed on
 * every press. The label stays "LED Speed" throughout. The switch and timer overrides only pass
 * through to the base class.
 */
using UnityEngine;

using System.Xml.Serialization;


public class Button_WeldabexSettings_LEDSpeed : SwarmSettingsButton {

    /// <summary>
    /// Looked up in Start; nothing in this file reads it afterwards.
    /// </summary>
    private ManagerWeldabexSettings weldabexSettings;


    public override void Start() {
        weldabexSettings = FindObjectOfType(typeof(ManagerWeldabexSettings)) as ManagerWeldabexSettings;

        buttonLabel.text = "LED Speed";


        switchSingleToggleManual(false);

        base.Start();
    }

    public override void Update() {

        base.Update();
    }


    public override void switchMultiToggleManual(uint state) {
        base.switchMultiToggleManual(state);
    }

    public override void switchMultiToggle() {
        base.switchMultiToggle();
    }

    public override void timedFunction() {
        base.timedFunction();
    }


    protected override void DoOnPressInternal() {
        base.DoOnPressInternal();
        short toggleState = currentToggle;

        WeldabexSettings_Setter weldabexSettingsSetter = null;
        weldabexSettingsSetter = FindObjectOfType(typeof(WeldabexSettings_Setter)) as WeldabexSettings_Setter;

        // Resets the label after the base press has run.
        this.buttonLabel.text = "LED Speed";

        if (weldabexSettingsSetter != null) {
            if (Debug.isDebugBuild == true) {
                Debug.Log("TOGGLED LED SPEED TO STATE: " + currentToggle);
            }
            // The toggle index, already advanced by the base press, is passed on as the speed
            // value.
            weldabexSettingsSetter.setLEDSpeed((uint)currentToggle);
        }
    }
}
