/*
 * Drives a set of NGUI pop-up panels found as named children of this object. Start caches the
 * panel and connection-message child transforms, then records the default layout and, if
 * hideOnStartup is set, hides everything. show records the requested layout in currentLayout
 * through a prepare_ method and fades that layout's panel in. hide fades out the panel of
 * currentLayout, and hideAndResetAll snaps three panels to transparent and deactivates every
 * connection-message area and button. The pressed_ handlers dispatch on currentLayout and, for
 * some layouts, run EventDelegate lists, so a layout must have been shown for a button press on it
 * to act.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUp_Handler : MonoBehaviour {

	[SerializeField]
    private bool hideOnStartup = true;
    /// <summary>
    /// Never assigned, so it keeps the float default 0 and hide fades panels to fully transparent.
    /// </summary>
    private float minAlphaValue;
    /// <summary>
    /// Panels fade in to 0.9 alpha, not fully opaque, over blendTiming seconds.
    /// </summary>
    private float maxAlphaValue = 0.9f;
    private float blendTiming = 0.2f;

    /// <summary>
    /// Values 1 to 5 show one pop-up and reset the field to -1. Values 0 and -2 are not reset, so
    /// hide or hideAndResetAll repeats every frame until the value changes. Any other value does
    /// nothing.
    /// </summary>
    public int testPopUp = -1;
	
	#region Public Enums
	
	public enum availablePopUps {
		PopUp_Default,
		PopUp_MessageAndDescription_AccessDenied,
		PopUp_MessageAndDescription_ConfirmPairing,
		PopUp_ConnectionMessages_ConnectionError,
		PopUp_ConnectionMessages_SwitchHost,
		PopUp_ManageHosts,
		PopUp_ServerList,
		PopUp_MessageDisconnected
	};

	private enum availableButtons {
		Button_Default,
		Button_Okay,
		Button_Cancel,
		Button_Help,
		Button_Yes,
		Button_ServerListButton
	};
	
	#endregion Public Enums

	#region Private Constants
	const string stringWindowLabelConnectionError = "CONNECTION ERROR";
	const string stringWindowLabelSwitchHost = "SWITCH HOST";
	const string stringMessage_CM_CE = "Cannot connect to selected host computer. Please read connection help for assistance.";
	const string stringMessage_CM_SH = "Do you want to connect to: \n \"PC BLA BLA\" \nThe current connection will be terminated.";
	#endregion Private Constants

	#region garbage collector
	/// <summary>
	/// Cached by setupParents and setupChildrenPopUpConnectionMessages during Start. The show, hide
	/// and reset paths dereference these and assume they were found.
	/// </summary>
	Transform transformParentPopUpConnectionMessages;
	Transform transformParentPopUpMessageAndDescription;
	Transform transformParentPopUpManageHosts;
    Transform transformParentServerList;
	Transform transformChild_CM_AreaConnectionError;
	Transform transformChild_CM_AreaSwitchHost;
	Transform transformChild_CM_TwoButtonGroup;
	
	Transform transformChild_CM_ButtonHelp;
	Transform transformChild_CM_ButtonYes;
	Transform transformChild_CM_ButtonCancel;

	UILabel labelPopUpConnectionMessages;
	// Currently we show only one type of connection error, but with different reasons
	UILabel labelMessage_CM_CE;
	UILabel labelMessage_CM_SH;

    /// <summary>
    /// Set by each prepare_ method, and read by hide and every pressed_ handler. It names the last
    /// layout requested, which is not necessarily what is visible now, and it starts as
    /// PopUp_Default.
    /// </summary>
    private availablePopUps currentLayout;
	/// <summary>
	/// Callback lists that pressed_Help and pressed_Yes run through EventDelegate.Execute. They are
	/// public, so Unity serializes them.
	/// </summary>
	public List<EventDelegate> DoOnPressHelp = new List<EventDelegate>(); 
	public List<EventDelegate> DoOnPressYes = new List<EventDelegate>();
	public List<EventDelegate> DoOnPressCancel = new List<EventDelegate>();
	#endregion garbage collector

	/// <summary>
	/// setupEverything must run before prepare_PopUp_Default, because the reset that may follow
	/// uses the cached transforms.
	/// </summary>
	void Start() {
		DontDestroyOnLoad(this);
        setupEverything();
		prepare_PopUp_Default();
    }

	void Update(){
        switch (testPopUp) {
            case 1:
                testPopUp = -1;
                show(availablePopUps.PopUp_ConnectionMessages_ConnectionError);
                break;
            case 2:
                testPopUp = -1;
                show(availablePopUps.PopUp_ConnectionMessages_SwitchHost);
                break;
            case 3:
                testPopUp = -1;
                show(availablePopUps.PopUp_ManageHosts);
                break;
            case 4:
                testPopUp = -1;
                show(availablePopUps.PopUp_MessageAndDescription_AccessDenied);
                break;
            case 5:
                testPopUp = -1;
                show(availablePopUps.PopUp_MessageAndDescription_ConfirmPairing);
                break;
            case 0:
                hide();
                break;
            case -2:
                hideAndResetAll();
                break;
        }
    }
		
	#region Setup and Initialization
	/// <summary>
	/// setupParents must come first, because the child lookups search beneath
	/// transformParentPopUpConnectionMessages.
	/// </summary>
	private void setupEverything() {
		setupParents();
		setupChildrenPopUpConnectionMessages();
	}

	private void setupParents() {
		// FindChild matches the exact name among direct children only. A missing panel is logged
		// in debug builds only and leaves the field null.
		transformParentPopUpConnectionMessages = transform.FindChild("PopUp - Connection Messages");
		if (transformParentPopUpConnectionMessages == null ) {
			if(Debug.isDebugBuild)Debug.Log("setupParents: ERROR_01");
		}
		transformParentPopUpMessageAndDescription = transform.FindChild("PopUp - Message and Description");
		if (transformParentPopUpMessageAndDescription == null ) {
			if(Debug.isDebugBuild)Debug.Log("setupParents: ERROR_02");
		}
		transformParentPopUpManageHosts = transform.FindChild("PopUp - Manage Hosts");
		if (transformParentPopUpManageHosts == null ) {
			if(Debug.isDebugBuild)Debug.Log("setupParents: ERROR_03");
		}
		transformParentServerList = transform.FindChild("PopUp - Server List");
	}

	#endregion Setup and Initialization

	#region Page Setup Connection Messages
	private void setupChildrenPopUpConnectionMessages() {
		// The connection-messages panel must have a WindowLabel child, because the lookup chains
		// straight into GetComponent.
		labelPopUpConnectionMessages = transformParentPopUpConnectionMessages.FindChild("WindowLabel").GetComponent<UILabel>();
		if (labelPopUpConnectionMessages == null ) {
			if(Debug.isDebugBuild)Debug.Log("setupChildrenPopUpConnectionMessages: ERROR_01");
		}
		transformChild_CM_AreaConnectionError = transformParentPopUpConnectionMessages.Find ("Area - Connection Error");
		if (transformChild_CM_AreaConnectionError == null) {
			if(Debug.isDebugBuild)Debug.Log("setupChildrenPopUpConnectionMessages: ERROR_02");
		}
		transformChild_CM_AreaSwitchHost = transformParentPopUpConnectionMessages.Find ("Area - Switch Host");
		if (transformChild_CM_AreaSwitchHost == null) {
			if(Debug.isDebugBuild)Debug.Log("setupChildrenPopUpConnectionMessages: ERROR_03");
		}
		// Both areas must contain a child named Message that carries a UILabel.
		labelMessage_CM_CE = transformChild_CM_AreaConnectionError.Find ("Message").GetComponent<UILabel>();
		if (labelMessage_CM_CE == null) {
			if(Debug.isDebugBuild)Debug.Log("setupChildrenPopUpConnectionMessages: ERROR_04");
		}
		labelMessage_CM_SH = transformChild_CM_AreaSwitchHost.Find ("Message").GetComponent<UILabel>();
		if (labelMessage_CM_SH == null) {
			if(Debug.isDebugBuild)Debug.Log("setupChildrenPopUpConnectionMessages: ERROR_04");
		}
		transformChild_CM_TwoButtonGroup = transformParentPopUpConnectionMessages.Find ("Two Button Group");
		if (transformChild_CM_TwoButtonGroup == null) {
			if(Debug.isDebugBuild)Debug.Log("setupChildrenPopUpConnectionMessages: ERROR_05");
		}
		// Yes, Help and Cancel are looked up inside Two Button Group, not directly under the
		// panel.
		transformChild_CM_ButtonYes = transformChild_CM_TwoButtonGroup.Find ("Button - Yes");
		if (transformChild_CM_ButtonYes == null) {
			if(Debug.isDebugBuild)Debug.Log("setupChildrenPopUpConnectionMessages: ERROR_06");
		}
		transformChild_CM_ButtonHelp = transformChild_CM_TwoButtonGroup.Find ("Button - Help");
		if (transformChild_CM_ButtonHelp == null) {
			if(Debug.isDebugBuild)Debug.Log("setupChildrenPopUpConnectionMessages: ERROR_07");
		}
		transformChild_CM_ButtonCancel = transformChild_CM_TwoButtonGroup.Find ("Button - Cancel");
		if (transformChild_CM_ButtonCancel == null) {
			if(Debug.isDebugBuild)Debug.Log("setupChildrenPopUpConnectionMessages: ERROR_08");
		}
	}
	#endregion Page Setup

	#region Page Utility Functions
	/* This method adjusts the depth according to the order of a parent and its children.
	 * Why? Lucky guys which work with plugins which support NGUI only ws well as connectible widgets need not to worry about this.
	 * Others who have created certain functionalities manually will face depth errors. */
	private int AdjustDepthToChildren(Transform transformParent) {
		int descendantCount = 0;
		UISprite spriteParent;
		if (null != (spriteParent = transformParent.GetComponent<UISprite>())){
			spriteParent.depth--;
		}
		foreach (Transform child in transformParent) {
            if (Debug.isDebugBuild) Debug.Log("Child: " + child);
			UISprite spriteChild;
			if (null != (spriteChild = transformParent.GetComponent<UISprite>())){
				spriteChild.depth--;
			}
			descendantCount += 1;
			descendantCount = descendantCount + AdjustDepthToChildren(child);    
		}
		return descendantCount;
	}
	#endregion Page Utility Functions

	#region Methods to controle
	/// <summary>
	/// Each case records the layout through its prepare_ method, then fades the matching panel to
	/// maxAlphaValue over blendTiming. Both Message and Description layouts share one panel, and
	/// ConnectionError, SwitchHost and MessageDisconnected share the connection-messages panel.
	/// PopUp_Default and unlisted values run only prepare_PopUp_Default and start no fade.
	/// </summary>
	public void show(availablePopUps input) {
		switch(input) {
		case availablePopUps.PopUp_MessageAndDescription_AccessDenied:
			prepare_PopUp_MessageAndDescription_AccessDenied();
			TweenAlpha.Begin(transformParentPopUpMessageAndDescription.gameObject, blendTiming, maxAlphaValue);
			break;
		case availablePopUps.PopUp_MessageAndDescription_ConfirmPairing:
			prepare_PopUp_MessageAndDescription_ConfirmPairing();
			TweenAlpha.Begin(transformParentPopUpMessageAndDescription.gameObject, blendTiming, maxAlphaValue);
			break;
		case availablePopUps.PopUp_ConnectionMessages_ConnectionError:
			// The prepare step resets all panels with zero-length tweens first, so only this panel
			// is fading in afterwards.
			prepare_PopUp_ConnectionMessages_ConnectionError();
			TweenAlpha.Begin(transformParentPopUpConnectionMessages.gameObject, blendTiming, maxAlphaValue);
			break;
		case availablePopUps.PopUp_ConnectionMessages_SwitchHost:
			prepare_PopUp_ConnectionMessages_SwitchHost();
			TweenAlpha.Begin(transformParentPopUpConnectionMessages.gameObject, blendTiming, maxAlphaValue);
			break;
        case availablePopUps.PopUp_ManageHosts:
            prepare_PopUp_ManageHosts();
			TweenAlpha.Begin(transformParentPopUpManageHosts.gameObject, blendTiming, maxAlphaValue);
            break;
        case availablePopUps.PopUp_ServerList:
			prepare_PopUp_ServerList();
			TweenAlpha.Begin(transformParentServerList.gameObject, blendTiming, maxAlphaValue);
			break;
		case availablePopUps.PopUp_MessageDisconnected:
			prepare_PopUp_MessageDisconnected();
			TweenAlpha.Begin(transformParentPopUpConnectionMessages.gameObject, blendTiming, maxAlphaValue);
			break;
		case availablePopUps.PopUp_Default:
		default:
			prepare_PopUp_Default();
			break;
		}
	}
	
	/// <summary>
	/// Only the panel alpha changes. Child areas and buttons stay active until the next reset, and
	/// currentLayout is kept, so a second hide repeats the same fade.
	/// </summary>
	public void hide() {
        // Fades out only the panel of the last shown layout.
        switch (currentLayout) {
            case availablePopUps.PopUp_MessageAndDescription_AccessDenied:
                TweenAlpha.Begin(transformParentPopUpMessageAndDescription.gameObject, blendTiming, minAlphaValue);
                break;
            case availablePopUps.PopUp_MessageAndDescription_ConfirmPairing:
                TweenAlpha.Begin(transformParentPopUpMessageAndDescription.gameObject, blendTiming, minAlphaValue);
                break;
            case availablePopUps.PopUp_ConnectionMessages_ConnectionError:
                TweenAlpha.Begin(transformParentPopUpConnectionMessages.gameObject, blendTiming, minAlphaValue);
                break;
            case availablePopUps.PopUp_ConnectionMessages_SwitchHost:
            case availablePopUps.PopUp_MessageDisconnected:
                TweenAlpha.Begin(transformParentPopUpConnectionMessages.gameObject, blendTiming, minAlphaValue);
                break;
            case availablePopUps.PopUp_ManageHosts:
                TweenAlpha.Begin(transformParentPopUpManageHosts.gameObject, blendTiming, minAlphaValue);
                break;
            case availablePopUps.PopUp_ServerList:
                TweenAlpha.Begin(transformParentServerList.gameObject, blendTiming, minAlphaValue);
                break;
            case availablePopUps.PopUp_Default:
            default:
                break;
        }
	}

	/// <summary>
	/// Zero-duration tweens make the Message and Description, Connection Messages and Manage Hosts
	/// panels transparent at once, while the Server List panel keeps its alpha. Deactivating every
	/// connection-message child lets each prepare_ method for that panel start blank and re-enable
	/// only what its layout needs.
	/// </summary>
	public void hideAndResetAll() {
		TweenAlpha.Begin(transformParentPopUpMessageAndDescription.gameObject, 0.0f, minAlphaValue);
		TweenAlpha.Begin(transformParentPopUpConnectionMessages.gameObject, 0.0f, minAlphaValue);
		TweenAlpha.Begin(transformParentPopUpManageHosts.gameObject, 0.0f, minAlphaValue);
		
		// Connection Error
		transformChild_CM_AreaConnectionError.gameObject.SetActive(false);
		transformChild_CM_AreaSwitchHost.gameObject.SetActive(false);
		
		transformChild_CM_TwoButtonGroup.gameObject.SetActive(false);
		transformChild_CM_ButtonCancel.gameObject.SetActive(false);
		transformChild_CM_ButtonYes.gameObject.SetActive(false);

		transformChild_CM_ButtonHelp.gameObject.SetActive(false);
	}
	
	#endregion Methods to controle

	#region Layout Preparation
	/// <summary>
	/// With hideOnStartup false, this only records the default layout and hides nothing.
	/// </summary>
	private void prepare_PopUp_Default(){
        currentLayout = availablePopUps.PopUp_Default;

        if (hideOnStartup) hideAndResetAll();
    }
	
	/// <summary>
	/// This and the other prepare_ methods without a reset only record the layout and leave the
	/// panel's contents as they are.
	/// </summary>
	private void prepare_PopUp_MessageAndDescription_AccessDenied(){
        currentLayout = availablePopUps.PopUp_MessageAndDescription_AccessDenied;
	}

    private void prepare_PopUp_MessageAndDescription_ConfirmPairing(){
        currentLayout = availablePopUps.PopUp_MessageAndDescription_ConfirmPairing;
    }

	/// <summary>
	/// Resets, then enables the error area with its title and message plus the Help and Cancel
	/// buttons. The Yes button stays inactive.
	/// </summary>
	private void prepare_PopUp_ConnectionMessages_ConnectionError() {
        currentLayout = availablePopUps.PopUp_ConnectionMessages_ConnectionError;

        hideAndResetAll();
		transformChild_CM_AreaConnectionError.gameObject.SetActive(true);

		labelPopUpConnectionMessages.text = stringWindowLabelConnectionError;
		labelMessage_CM_CE.text = stringMessage_CM_CE;
		
		transformChild_CM_TwoButtonGroup.gameObject.SetActive(true);
		transformChild_CM_ButtonHelp.gameObject.SetActive(true);
		transformChild_CM_ButtonCancel.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Follows the same pattern as the error layout, but uses the switch-host area and the Yes and
	/// Cancel buttons. Help stays inactive.
	/// </summary>
	private void prepare_PopUp_ConnectionMessages_SwitchHost(){
        currentLayout = availablePopUps.PopUp_ConnectionMessages_SwitchHost;

        hideAndResetAll();
		transformChild_CM_AreaSwitchHost.gameObject.SetActive(true);
		
		labelPopUpConnectionMessages.text = stringWindowLabelSwitchHost;
		labelMessage_CM_SH.text = stringMessage_CM_SH;
		
		transformChild_CM_TwoButtonGroup.gameObject.SetActive(true);
		transformChild_CM_ButtonYes.gameObject.SetActive(true);
		transformChild_CM_ButtonCancel.gameObject.SetActive(true);
	}

    private void prepare_PopUp_MessageDisconnected()
    {
        currentLayout = availablePopUps.PopUp_MessageDisconnected;
    }

    private void prepare_PopUp_ManageHosts() {
        currentLayout = availablePopUps.PopUp_ManageHosts;

    }

	private void prepare_PopUp_ServerList() {
        currentLayout = availablePopUps.PopUp_ServerList;
	}
	
	#endregion Layout Preparation

	#region Button Event Triggers
	/// <summary>
	/// Handlers act only on the layout recorded by the last show, and other layouts fall through
	/// with no effect. Cancel resets all panels only for the connection-error layout.
	/// </summary>
	public void pressed_Cancel() {
        switch (currentLayout) {
            case availablePopUps.PopUp_ConnectionMessages_ConnectionError:
                hideAndResetAll();
                break;
            
            case availablePopUps.PopUp_ConnectionMessages_SwitchHost:
                break;
            
            case availablePopUps.PopUp_ManageHosts:
                break;

            case availablePopUps.PopUp_ServerList:
                break;
        }
	}
	
	public void pressed_Okay() {
        switch (currentLayout) {
            case availablePopUps.PopUp_MessageAndDescription_AccessDenied:
                break;
        }
	}
	
	public void pressed_Back() {
        switch (currentLayout) {
            case availablePopUps.PopUp_MessageAndDescription_ConfirmPairing:
                break;
        }
	}
	
	/// <summary>
	/// Runs DoOnPressYes only while the switch-host layout is current.
	/// </summary>
	public void pressed_Yes() {
        switch (currentLayout) {
            case availablePopUps.PopUp_ConnectionMessages_SwitchHost:
			    EventDelegate.Execute(DoOnPressYes);
                break;
        }
	}
	
	/// <summary>
	/// For the access-denied and connection-error layouts, fades the current panel out, then runs
	/// DoOnPressHelp.
	/// </summary>
	public void pressed_Help() {
        switch (currentLayout) {
            case availablePopUps.PopUp_MessageAndDescription_AccessDenied:
            case availablePopUps.PopUp_ConnectionMessages_ConnectionError:
                hide();
			    EventDelegate.Execute(DoOnPressHelp);
                break;
        }
	}
	
	#endregion Button Event Triggers
	
}
