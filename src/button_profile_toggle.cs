/*
 * Shows or hides one profile toggle slot depending on how many profiles the settings report. Once
 * a second it compares profile_toggle_id with getProfileCount: the slot is shown when the id is
 * within the count and hidden otherwise. Slot 1 is never changed by the timer or by reset. show
 * and hide switch all children and the Toggle_Button collider together.
 */
using UnityEngine;

using System.Xml.Serialization;


public class button_profile_toggle : MonoBehaviour {

    public int profile_toggle_id = 0;

    private Timer myTimer;
    private float interval = 1f; // once a second is interval
    /// <summary>
    /// Starts true, so a slot beyond the profile count is hidden on the first tick.
    /// </summary>
    private bool isShown = true;


    void Start() {
        myTimer = ScriptableObject.CreateInstance("Timer") as Timer;
        myTimer.init(interval, this.gameObject, "timedFunction");
    }

    void Update() {
        myTimer.timerUpdate();
    }


    void timedFunction() {
        // check number of profiles and display accordingly
        // first toggle button will never be hidden nor shown
        if (profile_toggle_id == 1) {
            return;
        }
        // Throws if no WeldabexSettings_Getter exists in the scene.
        uint numberOfProfiles = FindObjectOfType<WeldabexSettings_Getter>().getProfileCount();

        // For example, with 3 profiles, ids 2 and 3 are shown and id 4 is hidden.
        if (profile_toggle_id <= numberOfProfiles) {
            if (!isShown) {
                // show
                show();
            }
        }
        else {
            if (isShown) {
                // hide
                hide();
            }
        }
    }


    public void show() {
        isShown = true;
        this.transform.FindChild("Toggle_Button").GetComponent<BoxCollider>().enabled = true;

        foreach (Transform child in this.transform) {
            NGUITools.SetActive(child.gameObject, true);
        }
    }

    public void hide() {
        isShown = false;
        this.transform.FindChild("Toggle_Button").GetComponent<BoxCollider>().enabled = false;

        foreach (Transform child in this.transform) {
            NGUITools.SetActive(child.gameObject, false);
        }
    }

    public void reset() {
        if (profile_toggle_id == 1) {
            return;
        }

        // Sets the stored UI profile count to 1 before hiding this slot.
        FindObjectOfType<WeldabexSettingsContainer>().weldabexSettingsGeneral.ui_profile_count = 1;
        hide();
    }
}
