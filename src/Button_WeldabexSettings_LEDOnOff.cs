/*
 * Single-toggle button that switches the LEDs on or off through WeldabexSettings_Setter and
 * updates its label to match the new state.
 */
using UnityEngine;

using System.Xml.Serialization;


public class Button_WeldabexSettings_LEDOnOff : SwarmSettingsButton {

    public override void Start() {
        // The label reads "LED off" at start; after any press it reads "LED Off" or "LED On".
        buttonLabel.text = "LED off";
        switchSingleToggleManual(false);

        base.Start();

    }
    
    public override void Awake() {

        base.Awake();
    }

    public override void Update() {
        base.Update();
    }

    public override void timedFunction() {
        base.timedFunction();
    }

    protected override void DoOnPressInternal() {
        base.DoOnPressInternal();

        bool currentState;

        // Read after the base press, so this is already the new state. The label below follows it
        // even when no setter is found.
        currentState = currentSingleToggle;

        WeldabexSettings_Setter weldabexSettingsSetter = null;
        weldabexSettingsSetter = FindObjectOfType(typeof(WeldabexSettings_Setter)) as WeldabexSettings_Setter;

        if (weldabexSettingsSetter != null) {
            if (Debug.isDebugBuild == true) {
                Debug.Log("TOGGLE LEDONOFF TO: " + currentSingleToggle);
            }
            weldabexSettingsSetter.setLED_on_off(currentSingleToggle);
        }


        
        if (currentState == false) {
            buttonLabel.text = "LED Off";
        }
        else if (currentState == true) {
            buttonLabel.text = "LED On";
        }


    }


    public void doThisOnPressFromExtern() {
    }

}
