/*
 * Shows a background and spinner for two seconds while the listed button colliders are disabled,
 * and switches to the chosen profile after the first second. Awake hides the background and
 * spinner, and Start runs the overlay once with no profile. The layer-filtered overloads act only
 * when the given layer equals this object's layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Xml.Serialization;

using System.Net.Sockets;

public class loadingIndicator : MonoBehaviour {

    public UISprite background;

    public loadingSpinnerRotate spinner;

    public BoxCollider[] buttonsToDeactivate;

    private WeldabexSettings_Getter weldabexSettingsGetter;
    private WeldabexSettings_Setter weldabexSettingsSetter;
    /// <summary>
    /// Set by each show call and cleared by the first profile switch, so a profile is applied at
    /// most once per call.
    /// </summary>
    private bool justOnce = false;
    public bool portraitMode = false;
    /// <summary>
    /// 0 means no profile change; the parameterless showLoadingScreen uses it for the startup
    /// display.
    /// </summary>
    private uint currentChosenProfile = 1;


    void Start() {

        weldabexSettingsGetter = FindObjectOfType(typeof(WeldabexSettings_Getter)) as WeldabexSettings_Getter;
        weldabexSettingsSetter = FindObjectOfType(typeof(WeldabexSettings_Setter)) as WeldabexSettings_Setter;

        showLoadingScreen();




    }

    void Awake() {
        if (background != null) { NGUITools.SetActive(background.gameObject, false); }
        if (spinner != null) { NGUITools.SetActive(spinner.gameObject, false); }
    }


    public void showLoadingScreen(int layer, uint profile) {
        if (this.gameObject.layer == layer) {
            currentChosenProfile = profile;
            justOnce = true;
            StartCoroutine("showForSeconds");
        }
    }

    public void showLoadingScreen(int layer) {
        if (this.gameObject.layer == layer) {
            // Without a profile argument, this overload chooses profile 1.
            currentChosenProfile = 1;
            justOnce = true;
            StartCoroutine("showForSeconds");
        }
    }

    public void showLoadingScreen() {
        currentChosenProfile = 0;
        justOnce = true;
        StartCoroutine("showForSeconds");
    }




    IEnumerator showForSeconds() {
        if (background != null) {
            NGUITools.SetActive(background.gameObject, true);
        }
        if (spinner != null) {
            NGUITools.SetActive(spinner.gameObject, true);
        }
        // The colliders stay disabled for the full two seconds and are all re-enabled at the end,
        // whatever their state was before.
        foreach (BoxCollider btn in buttonsToDeactivate) {
            btn.enabled = false;
        }

        // this sets the currently chosen profile to be selected after waiting for 1 second
        yield return new WaitForSeconds(1f);

        if (justOnce == true) {
            justOnce = false;
            // A profile of 0 or a missing getter or setter skips the switch, but the overlay still
            // stays up for its full time.
            if (weldabexSettingsSetter != null && weldabexSettingsGetter != null && currentChosenProfile != 0) {
                weldabexSettingsSetter.setCurrentProfile(currentChosenProfile);
            }
        }

        // then wait another second for the window to disappear
        yield return new WaitForSeconds(1f);

        if (background != null) {
            NGUITools.SetActive(background.gameObject, false);
        }
        if (spinner != null) {
            NGUITools.SetActive(spinner.gameObject, false);
        }

        foreach (BoxCollider btn in buttonsToDeactivate) {
            btn.enabled = true;
        }
    }





}
