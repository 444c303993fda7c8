/*
 * Multi-state button that cycles through the enabled DPI entries from WeldabexSettings_Getter. It
 * shows the selected DPI value as its text and sends that entry's list position to
 * WeldabexSettings_Setter. A press lets the base class advance currentToggle and then maps it to
 * the matching enabled entry. refresh does the reverse, turning the stored active position into a
 * toggle number counted among enabled entries. The getter and setter are looked up in Start and
 * again in Update while missing.
 */
using UnityEngine;

using System.Xml.Serialization;
using System.Linq;


public class Button_WeldabexSettings_DPISwitcher : SwarmSettingsButton {

    public PopUp_Fullscreen_DPISwitcher popup;

    private WeldabexSettings_Getter weldabexSettingsGetter;
    private WeldabexSettings_Setter weldabexSettingsSetter;


    public override void Start() {

        weldabexSettingsGetter = FindObjectOfType<WeldabexSettings_Getter>();
        weldabexSettingsSetter = FindObjectOfType<WeldabexSettings_Setter>();

        base.Start();

        textLabel.gameObject.SetActive(true);
        categoryLabel.gameObject.SetActive(true);
    }

    public override void Awake() {
        // Set before base.Awake so the base setup already sees the "DPI" category.
        changeCategory("DPI");
        
        base.Awake();
    }



    protected override void DoOnPressInternal() {
        base.DoOnPressInternal();

        // Stays 0 if no enabled entry matches, for example when fewer entries are enabled than
        // currentToggle asks for.
        uint nextToggle = 0;


        uint enabledCount = 0;
        uint position = 0;

        uint desiredToggle = 0;
        // Attention.. dpi = ACTIVE-DPI-SELECTION!!1!!1! (find God-DPI...! in this array order to get DPI VALUE, else you will get the selector index)
        foreach (WeldabexSettingsDPISettings dpi in weldabexSettingsGetter.getDPIValues()) {
            position++;
            if (dpi.dpiSetting == true) {
                enabledCount++;
            }
            desiredToggle = (uint)currentToggle;
            // A toggle of 0 is treated as the first enabled entry.
            if (desiredToggle == 0) {
                desiredToggle = 1;
            }
            // enabledCount changes only on enabled entries, so the first match is always on the
            // desiredToggle-th enabled entry; the break keeps later entries from overriding it.
            if (enabledCount == desiredToggle) {
                nextToggle = enabledCount;
                // position is the 1-based list position, so position-1 indexes the same entry; for
                // example with entries enabled,disabled,enabled and toggle 2, position is 3 and the
                // third value is shown.
                changeText(weldabexSettingsGetter.getDPIValues()[(int)position-1].dpiValue.ToString());
                if (weldabexSettingsSetter != null) {
                    // The setter receives the 1-based list position, not the count of enabled
                    // entries.
                    weldabexSettingsSetter.setDPIActiveSelector(position);
                }
                
                break;
            }
        }

        switchMultiToggleManual(nextToggle);
    }


    public override void Update() {
        if (weldabexSettingsGetter == null) {
            weldabexSettingsGetter = FindObjectOfType<WeldabexSettings_Getter>();
        }
        if (weldabexSettingsSetter == null) {
            weldabexSettingsSetter = FindObjectOfType<WeldabexSettings_Setter>();
        }

        base.Update();
    }

    public void refresh() {
        // load correct states from settings
        if (weldabexSettingsGetter != null) {

            // The number of toggle states is taken from the switcher count in settings before
            // changeButtonType rebuilds the button.
            toggleStates = (short)weldabexSettingsGetter.getDPISwitcherCount();
            

            changeButtonType();


            uint nextToggle = 0;


            uint enabledCount = 0;
            uint position = 0;

            uint desiredToggle = 0;
            // The active DPI button is a 1-based list position; 0 is read as 1.
            desiredToggle = (uint)weldabexSettingsGetter.getActiveDPIButton();
            if (desiredToggle == 0) {
                desiredToggle = 1;
            }
            foreach (WeldabexSettingsDPISettings dpi in weldabexSettingsGetter.getDPIValues()) {
                position++;
                if (dpi.dpiSetting == true) {
                    enabledCount++;
                }
                // nextToggle becomes the number of enabled entries up to and including that
                // position. For example, entries enabled, disabled, enabled with active position 3
                // give toggle 2.
                if (position == desiredToggle) {
                    nextToggle = enabledCount;
                }
            }
            switchMultiToggleManual(nextToggle);
            // The text uses the stored position directly, whether or not that entry is enabled.
            changeText(weldabexSettingsGetter.getDPIValues()[(int)desiredToggle-1].dpiValue.ToString());
        }

    }

}
