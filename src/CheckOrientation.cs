/*
 * Switches the UI between a landscape and a portrait layout every frame. checkOrientation picks
 * the mode from Screen.orientation or, when manualOverrideScreenOrientation is set, by comparing
 * screen width and height. On a change of mode it fades the children of one group of parents out
 * and the other group in. setCameraOrientation then enables the matching render camera and its
 * UICamera and gives it the higher depth. Once per switch it also copies the current settings
 * profile from WeldabexSettings_Getter to WeldabexSettings_Setter, but only when the network
 * manager reports status 1. Start runs both methods with a forced refresh, and Update runs them
 * without one.
 */
using UnityEngine;

public class CheckOrientation : MonoBehaviour {
	//set in Inspector
	public bool manualOverrideScreenOrientation = true;
	//---Prepare for portrait mode
	//cameras
	public Camera m_renderCamLandscape;
	public Camera m_renderCamPortrait;
	//variables
	public bool inPortraitMode;
	//parent objects
	public Transform[] portraitParentObjectsToDeactivate;
	public Transform[] landscapeParentObjectsToDeactivate;

    /// <summary>
    /// One-shot flags. Each is set the first time its mode's camera setup runs and cleared when the
    /// other mode runs, so the profile copy happens once per switch rather than every frame. Being
    /// static, they are shared by all instances and keep their values across scene loads.
    /// </summary>
    static bool getDataForPortrait = false;
    static bool getDataForLandscape = false;

	/// <summary>
	/// Never reassigned, so Start always passes true and Update always passes false.
	/// </summary>
	static bool firstStart = true;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
		// Passing true forces the fades even if inPortraitMode already matches, so the sprite
		// alphas start out consistent with the screen.
		checkOrientation(firstStart);
        setCameraOrientation();
	}

	// Update is called once per frame
	void Update () {
		checkOrientation(!firstStart);
        setCameraOrientation();
	}

	/// <summary>
	/// start forces the fade tweens whatever the stored mode is. With the override off, an
	/// orientation that matches neither branch, such as upside-down portrait, leaves inPortraitMode
	/// and the sprites unchanged.
	/// </summary>
	private void checkOrientation(bool start) {
		if(manualOverrideScreenOrientation == false) {
			if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
				if(inPortraitMode || start) {
					inPortraitMode = false;
					//deactivate portrait menu spriets
					if(portraitParentObjectsToDeactivate != null) {
						foreach(Transform eachParent in portraitParentObjectsToDeactivate) {
							foreach(Transform eachChild in eachParent) {
								// Each fade takes 0.1 seconds; target alpha 0 hides a child and 1
								// shows it.
								TweenAlpha.Begin(eachChild.gameObject,0.1f,0f);
							}
						}
					}
					//activate landscape menu sprites
					if(landscapeParentObjectsToDeactivate != null) {
						foreach(Transform eachParent in landscapeParentObjectsToDeactivate) {
							foreach(Transform eachChild in eachParent) {
								TweenAlpha.Begin(eachChild.gameObject,0.1f,1f);
							}
						}
					}
				}
			} else if(Screen.orientation == ScreenOrientation.Portrait) {
				if(!inPortraitMode || start) {
					inPortraitMode = true;
					//activate portrait menu sprites
					if(portraitParentObjectsToDeactivate != null) {
						foreach(Transform eachParent in portraitParentObjectsToDeactivate) {
							foreach(Transform eachChild in eachParent) {
								TweenAlpha.Begin(eachChild.gameObject,0.1f,1f);
							}
						}
					}
					//deactivate landscape menu spriets
					if(landscapeParentObjectsToDeactivate != null) {
						foreach(Transform eachParent in landscapeParentObjectsToDeactivate) {
							foreach(Transform eachChild in eachParent) {
								TweenAlpha.Begin(eachChild.gameObject,0.1f,0f);
							}
						}
					}
				}
			}
		} else {
			// Only a screen strictly wider than tall counts as landscape. A square screen, for
			// example 1080 by 1080, falls to the portrait branch.
			if(Screen.width > Screen.height) {
				if(inPortraitMode || start) {
					inPortraitMode = false;
					//deactivate portrait menu spriets
					if(portraitParentObjectsToDeactivate != null) {
						foreach(Transform eachParent in portraitParentObjectsToDeactivate) {
							foreach(Transform eachChild in eachParent) {
								TweenAlpha.Begin(eachChild.gameObject,0.1f,0f);
							}
						}
					}
					//activate landscape menu sprites
					if(landscapeParentObjectsToDeactivate != null) {
						foreach(Transform eachParent in landscapeParentObjectsToDeactivate) {
							foreach(Transform eachChild in eachParent) {
								TweenAlpha.Begin(eachChild.gameObject,0.1f,1f);
							}
						}
					}
				}
			} else {
				if(!inPortraitMode || start) {
					inPortraitMode = true;
					//activate portrait menu sprites
					if(portraitParentObjectsToDeactivate != null) {
						foreach(Transform eachParent in portraitParentObjectsToDeactivate) {
							foreach(Transform eachChild in eachParent) {
								TweenAlpha.Begin(eachChild.gameObject,0.1f,1f);
							}
						}
					}
					//deactivate landscape menu spriets
					if(landscapeParentObjectsToDeactivate != null) {
						foreach(Transform eachParent in landscapeParentObjectsToDeactivate) {
							foreach(Transform eachChild in eachParent) {
								TweenAlpha.Begin(eachChild.gameObject,0.1f,0f);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs every frame. Camera depth and enabled state are reassigned on each call, while the
	/// profile copy is gated by the static flags.
	/// </summary>
	private void setCameraOrientation() {
		if(inPortraitMode == false) {
			// The active camera gets depth 1 and the other gets 0, so the active one draws on top.
			// The inactive camera and its UICamera are also disabled.
			m_renderCamLandscape.depth = 1.0f;
			m_renderCamLandscape.enabled = true;
			m_renderCamLandscape.GetComponent<UICamera>().enabled = true;
			m_renderCamPortrait.depth = 0.0f;
			m_renderCamPortrait.enabled = false;
			m_renderCamPortrait.GetComponent<UICamera>().enabled = false;

            getDataForPortrait = false;
            if (getDataForLandscape == false) {
                getDataForLandscape = true;
                // The copy runs only if a network manager instance exists, its connection status
                // is 1, and both a getter and a setter are in the scene. The flag is set even when
                // these checks fail, so no retry happens until the mode flips away and back.
                if (SwarmApp_NetworkManager.instance != null && SwarmApp_NetworkManager.instance.getConnectionStatus() == 1 && FindObjectOfType<WeldabexSettings_Getter>() != null && FindObjectOfType<WeldabexSettings_Setter>() != null) {
                    FindObjectOfType<WeldabexSettings_Setter>().setCurrentProfile(FindObjectOfType<WeldabexSettings_Getter>().getCurrentProfile());
                }
            }
		} else if(inPortraitMode == true) {
			m_renderCamLandscape.depth = 0.0f;
			m_renderCamLandscape.enabled = false;
			m_renderCamLandscape.GetComponent<UICamera>().enabled = false;
			m_renderCamPortrait.depth = 1.0f;
			m_renderCamPortrait.enabled = true;
			m_renderCamPortrait.GetComponent<UICamera>().enabled = true;
            
            getDataForLandscape = false;
            if (getDataForPortrait == false) {
                getDataForPortrait = true;
                if (SwarmApp_NetworkManager.instance != null && SwarmApp_NetworkManager.instance.getConnectionStatus() == 1 && FindObjectOfType<WeldabexSettings_Getter>() != null && FindObjectOfType<WeldabexSettings_Setter>() != null) {
                    FindObjectOfType<WeldabexSettings_Setter>().setCurrentProfile(FindObjectOfType<WeldabexSettings_Getter>().getCurrentProfile());
                }
            }
		}
	}

	#region public access functions

		public Camera getRenderCamPortrait() {return m_renderCamPortrait;}
		public Camera getRenderCamLandscape() {return m_renderCamLandscape;}
	
	#endregion public access functions
}
