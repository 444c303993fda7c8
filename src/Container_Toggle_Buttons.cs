/*
 * Keeps a group of child containers, each holding a "Toggle_Button" child with a Button_Toggle, so
 * that the selected button is active and the others are inactive. Awake activates the first
 * container's button. doThisOnClick then switches the active button to the one whose parent
 * container was clicked. For a profile container, a click can also send the chosen profile to the
 * settings setter and show the loading screens. The selection can be copied by button ID to a
 * linked container, which activates its matching button through setToggleButtonActive.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class Container_Toggle_Buttons : MonoBehaviour {

    /// <summary>
    /// Linked container that receives this container's selected button ID, so the same choice shows
    /// in the other layout.
    /// </summary>
    public Container_Toggle_Buttons buttonContainerToggleDifferentOrientation;

    /// <summary>
    /// When true, clicks on this container's buttons may select a profile and show the loading
    /// screens.
    /// </summary>
    public bool isProfileButtonsContainer = false;

    /// <summary>
    /// Found in Start and looked up again each frame in Update while still null; used by
    /// doThisOnClick to set the current profile.
    /// </summary>
    WeldabexSettings_Setter weldabexSettingsSetter;

    public virtual void Awake() {

        //////////// Container wide setup method callback begin ////////////

        int containerCount = 0;

        foreach (Transform container in transform) {

            ++containerCount;

            // Only the first child container's button is activated here; the other containers are
            // left as they are.
            if(containerCount == 1) {

                Transform toggleButtonTransform = null;

                toggleButtonTransform = container.FindChild("Toggle_Button");

                if(toggleButtonTransform != null) {

                    Button_Toggle toggleButton = null;

                    toggleButton = toggleButtonTransform.GetComponent<Button_Toggle>();

                    if(toggleButton != null) {

                        toggleButton.SetActive();

                    }

                }

            }

        }

        //////////// Container wide setup method callback end ////////////

    } // Awake() end

    /// <summary>
    /// Covers the case where no setter exists yet when Start runs; once one is found, the search
    /// stops.
    /// </summary>
    public virtual void Update() {

        if(weldabexSettingsSetter == null) {

            weldabexSettingsSetter = FindObjectOfType<WeldabexSettings_Setter>();

        }

    } // Update() end

    public virtual void Start() {

        weldabexSettingsSetter = FindObjectOfType<WeldabexSettings_Setter>();

    } // Start() end

    /// <summary>
    /// Containers are matched by name against the clicked button's parent, so the clicked button
    /// must be a direct child of one of these containers.
    /// </summary>
    public void doThisOnClick(Transform clickedButton, bool sendProfileCommand) {

        foreach (Transform container in transform) {

            if(container.name.CompareTo(clickedButton.parent.name) != 0) {

                Transform toggleButtonTransform = null;

                toggleButtonTransform = container.FindChild("Toggle_Button");

                if(toggleButtonTransform != null) {

                    Button_Toggle toggleButton = null;

                    toggleButton = toggleButtonTransform.GetComponent<Button_Toggle>();

                    if(toggleButton != null) {

                        toggleButton.SetInactive();

                    }

                }

            } else if (container.name.CompareTo(clickedButton.parent.name) == 0) {

                Transform toggleButtonTransform = null;

                toggleButtonTransform = container.FindChild("Toggle_Button");

                if(toggleButtonTransform != null) {

                    Button_Toggle toggleButton = null;

                    toggleButton = toggleButtonTransform.GetComponent<Button_Toggle>();

                    if(toggleButton != null) {

                        toggleButton.SetActive();

                    }

                }

                /////////// Reset selected profile begin ///////////

                if(isProfileButtonsContainer) {

                    // Profiles are 1-based while tab markers start at 0, so tabMarker 2 selects
                    // profile 3.
                    uint selectedProfile = (uint)clickedButton.GetComponent<EffectScrollViewSwipe>().tabMarker;

                    // A false flag changes only the highlighted button and sends no profile
                    // command.
                    if(sendProfileCommand) {

                        weldabexSettingsSetter.setCurrentProfile(selectedProfile + 1);

                        // Every loadingIndicator in the scene is shown, and each gets this
                        // object's layer and the profile number.
                        loadingIndicator[] loadingIndicators = FindObjectsOfType<loadingIndicator>();

                        foreach (loadingIndicator loadingScreenIndicator in loadingIndicators) {

                            loadingScreenIndicator.showLoadingScreen(gameObject.layer, selectedProfile + 1);

                        } // foreach (loadingIndicator loadingScreenIndicator in loadingIndicators) end

                    }

                }

                /////////// Reset selected profile end ///////////

                if(buttonContainerToggleDifferentOrientation != null) {

                    // Sends the ID of this container's own Toggle_Button, which the linked
                    // container compares against its own buttons' IDs.
                    buttonContainerToggleDifferentOrientation.setToggleButtonActive((container.FindChild("Toggle_Button").GetComponent<Button_Toggle>()).getButtonID());

                }

            }

        }

    } // doThisOnClick() end

    /// <summary>
    /// Activates each button whose ID equals id and deactivates all others; if no ID matches, every
    /// button ends up inactive.
    /// </summary>
    public void setToggleButtonActive(string id) {

        foreach (Transform container in transform) {

            Transform toggleButtonTransform = null;

            toggleButtonTransform = container.FindChild("Toggle_Button");

            if(toggleButtonTransform != null) {

                Button_Toggle toggleButton = null;

                toggleButton = toggleButtonTransform.GetComponent<Button_Toggle>();

                if(toggleButton != null) {

                    if(toggleButton.getButtonID().CompareTo(id) == 0) {

                        toggleButton.SetActive();

                        EffectScrollViewSwipe effectScrollViewSwipe = null;

                        // Besides activating the matched button, this also runs its
                        // EffectScrollViewSwipe click handler, if it has one.
                        effectScrollViewSwipe = container.FindChild("Toggle_Button").GetComponent<EffectScrollViewSwipe>();

                        if(effectScrollViewSwipe != null) {

                            effectScrollViewSwipe.doThisOnClickExternal();

                        }

                    } else {

                        toggleButton.SetInactive();

                    }

                }

            }

        }

    }

} // Container_Toggle_Buttons script class end
