/*
 * Mirrors device settings read over the network into the settings widgets of this scene and keeps
 * the lists of found servers current. Awake starts a TCP connection to a server the global list
 * marks as connected. Start looks up the shared settings objects and a timer that Update advances
 * every frame. On each tick timerFunction first rebuilds the host entries, then pulls the product
 * data text, has the settings container parse it and, on success, pushes the values read through
 * the getter into every profile, color, LED, button layout, DPI and indicator widget via
 * refreshEverything. resetEverything writes one fixed disconnected state into those same widgets,
 * and the two static helpers turn raw server and profile names into displayable text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System;

/// <summary>
/// All scene references are found at runtime with FindObjectOfType or FindObjectsOfType. Each half
/// of the public landscape and portrait pairs may be left unassigned, and every block that uses one
/// checks it for null first.
/// </summary>
public class ManagerWeldabexSettings : MonoBehaviour {

	
	/// <summary>
	/// Created in Start and advanced only from Update, so no tick can fire before Start has looked
	/// up the settings objects below.
	/// </summary>
	Timer myTimer;
	/// <summary>
	/// Source of the product data text polled on every tick; when the scene has none, timerFunction
	/// never parses and never refreshes the widgets.
	/// </summary>
	SW_Actions xmlWeldabex;

	/// <summary>
	/// Parses the product data text; looked up once in Start.
	/// </summary>
	private WeldabexSettingsContainer weldabexSettingsContainer;
	/// <summary>
	/// Read side used by refreshEverything and by the one-time profile check; when it is null both
	/// refreshEverything and resetEverything return at once without touching any widget.
	/// </summary>
	private WeldabexSettings_Getter weldabexSettingsGetter;
	/// <summary>
	/// Only used for the one-time profile selection after connecting; that step is skipped when it
	/// is null.
	/// </summary>
	private WeldabexSettings_Setter weldabexSettingsSetter;

	/// <summary>
	/// Each refresh and reset looks for a direct child named Container_Color_Picker under these
	/// roots.
	/// </summary>
	public GameObject colorPickerLandscape;
	public GameObject colorPickerPortrait;
	/// <summary>
	/// Each refresh and reset looks below these roots for "Container - Top Buttons" and then
	/// "Container Buttons".
	/// </summary>
	public GameObject weldabexTopViewLandscape;
	public GameObject weldabexTopViewPortrait;
	/// <summary>
	/// The PopUp_Weldabex_SideView component is read from these root objects themselves.
	/// </summary>
	public GameObject weldabexSideViewLandscape;
	public GameObject weldabexSideViewPortrait;
	/// <summary>
	/// The PopUp_Fullscreen_DPISwitcher component is read from these root objects themselves.
	/// </summary>
	public GameObject dpiSwitcherLandscape;
	public GameObject dpiSwitcherPortrait;

	/// <summary>
	/// Used for the connection error popup and for showing or hiding the OOPS popup; either may be
	/// unset.
	/// </summary>
	public PopUpHandler_StandAlone PopUpHandlerLandscape;
	public PopUpHandler_StandAlone PopUpHandlerPortrait;
	// one inactive host entry per connection list, copied for each server found
	public button_connection_server[] hostEntryTemplates;

	/// <summary>
	/// Custom color table filled for slots 0 to weldabexCustomColorCount - 1. Both orientation
	/// passes write the same values into it, and alpha is always stored as 255.
	/// </summary>
	public ColorPickerColorCodes colorCodes = new ColorPickerColorCodes();
	/// <summary>
	/// Collected once in Awake, so indicator markers created later are never shown or hidden by
	/// this class.
	/// </summary>
	private indicator_profile_marker[] allIndicator;

	/// <summary>
	/// Latch that keeps the connection error popups to a single showing; nothing in this class
	/// clears it.
	/// </summary>
	private bool criticalMessage = false;
	/// <summary>
	/// Set in Start when a connection is already up, and consumed by the first tick whose data
	/// parses.
	/// </summary>
	private bool checkProfile = false;
	/// <summary>
	/// With no network manager, or a connection status other than 1, the widgets get the reset
	/// defaults right away instead of waiting for data.
	/// </summary>
	private void Start() {
		myTimer = ScriptableObject.CreateInstance("Timer") as Timer;
		// timerFunction is passed only by its name string, so renaming that method breaks this
		// link without any compile error.
		myTimer.init(0.4f, this.gameObject, "timerFunction");
		xmlWeldabex = FindObjectOfType(typeof(SW_Actions)) as SW_Actions;
		weldabexSettingsContainer = FindObjectOfType(typeof(WeldabexSettingsContainer)) as WeldabexSettingsContainer;
		weldabexSettingsGetter = FindObjectOfType(typeof(WeldabexSettings_Getter)) as WeldabexSettings_Getter;
		weldabexSettingsSetter = FindObjectOfType(typeof(WeldabexSettings_Setter)) as WeldabexSettings_Setter;

		
		if(SwarmApp_NetworkManager.instance!=null){
			if(SwarmApp_NetworkManager.instance.getConnectionStatus()==1){
				// Nothing has been read yet: the first document tells the profile (timerFunction).
				checkProfile = true;
			}else{
				resetEverything();
			}
		}else{
			resetEverything();
		}

		// This runs after resetEverything, so the LED color buttons end up on color_picker_100
		// even where the reset set them to color_picker_01. Parsed colors replace this once
		// refreshEverything runs.
		Button_WeldabexSettings_LEDColors[] allLEDColors = FindObjectsOfType<Button_WeldabexSettings_LEDColors>();

		foreach(Button_WeldabexSettings_LEDColors ledColorButton in allLEDColors){
			ledColorButton.setAmbientButtonColor("color_picker_100");
			ledColorButton.setEventButtonColor("color_picker_100");
		}
		
	}

	private void Update() {
		// The only place the timer advances; nothing ticks while this component is disabled.
		myTimer.timerUpdate();
	}

	/// <summary>
	/// Unity calls Awake before Start, so the indicator cache is ready before any refresh. If the
	/// global server list holds a connected server, a TCP connection to its id is started.
	/// findServerConnected is called twice, once to test and once to read idServer.
	/// </summary>
	void Awake() {
		allIndicator = FindObjectsOfType<indicator_profile_marker>();
		
		
		if(NETWORK_GLOBALS.serverList!=null){
			if(NETWORK_GLOBALS.serverList.findServerConnected()!=null){
				SwarmApp_NetworkManager.instance.startTCPConnection(NETWORK_GLOBALS.serverList.findServerConnected().idServer);
			}
		}
	}

	/// <summary>
	/// Host lists are refreshed first on every tick, even when nothing else can run. Parsing and
	/// all widget updates happen only when the product data text is non-empty, so an empty string
	/// leaves every widget as it was.
	/// </summary>
	public void timerFunction() {
		refreshHostEntries();
		string productData = string.Empty;
		// With no network manager the error popups appear on the first tick only; criticalMessage
		// blocks every later tick.
		if(SwarmApp_NetworkManager.instance==null && !criticalMessage){
			criticalMessage = true;
			
			if(PopUpHandlerLandscape!=null){
				PopUpHandlerLandscape.show_PopUp_ConnectionMessages_ConnectionError();
			}
			if(PopUpHandlerPortrait!=null){
				PopUpHandlerPortrait.show_PopUp_ConnectionMessages_ConnectionError();
			}
		}

		if (xmlWeldabex != null) {
			// Whatever text this returns is parsed again on every tick where it is non-empty.
			productData = xmlWeldabex.getProductData();
			if (productData.Length > 0) {
				// On a parse failure only a debug-build log is written. The widgets keep their
				// previous values and checkProfile stays set, so the profile step waits for the
				// next document that parses.
				bool successParsing = weldabexSettingsContainer.parseWeldabexSettingsData(productData);
				if (!successParsing) {
					if(Debug.isDebugBuild){
						Debug.LogError("ERROR IN PARSING WELDABEX DATA");
					}
				} else {
					if(weldabexSettingsGetter!=null){
						// The OOPS popup follows the parsed connection flag on every tick: shown
						// while it says the device is not connected, hidden again once it says it
						// is.
						if(!weldabexSettingsGetter.getIsWeldabexConnected()){
							if(PopUpHandlerLandscape!=null){
								PopUpHandlerLandscape.showPopUP_OOPS();
							}
							if(PopUpHandlerPortrait!=null){
								PopUpHandlerPortrait.showPopUP_OOPS();
							}
						}else{
							if(PopUpHandlerLandscape!=null){
								PopUpHandlerLandscape.hidePopUP_OOPS();
							}
							if(PopUpHandlerPortrait!=null){
								PopUpHandlerPortrait.hidePopUP_OOPS();
							}
						}
					}
					// The first start is marked only while its stored value is 0. Each
					// FindObjectOfType call here searches the scene again.
					if(FindObjectOfType<GlobalSettings>()!=null){
						if(FindObjectOfType<GlobalSettings>().getFirstStartApp()==0){
							FindObjectOfType<GlobalSettings>().markFirstStartApp();
						}
					}

					// Runs for one parsed document after Start. A current profile of 0 becomes
					// profile 1, and any other value is written back unchanged, e.g. 3 gives
					// setCurrentProfile(3). checkProfile is cleared first, so later ticks skip
					// this.
					if(checkProfile && weldabexSettingsSetter!=null && weldabexSettingsGetter!=null){
						checkProfile = false;
						if(weldabexSettingsGetter.getCurrentProfile()==0){
							weldabexSettingsSetter.setCurrentProfile(1);
						}else{
							weldabexSettingsSetter.setCurrentProfile(weldabexSettingsGetter.getCurrentProfile());
						}
					}

					// Runs on every successful parse, not only when a value changed.
					refreshEverything(true);
					
				}
			}
		}

	}

	/// <summary>
	/// Keeps the connection lists in step with the servers found: beside each template one entry per
	/// server, named after its id, with its name and address.
	/// </summary>
	private void refreshHostEntries() {
		// Without a network manager or templates, the lists are left as they are.
		if(SwarmApp_NetworkManager.instance == null || hostEntryTemplates == null){
			return;
		}
		List<ActiveServer> servers = SwarmApp_NetworkManager.instance.getAvailableServer();
		foreach(button_connection_server template in hostEntryTemplates){
			// Each template's parent is the list it fills. The template itself stays in the list,
			// inactive, and is never destroyed.
			Transform hostList = template.transform.parent;
			foreach(Transform entry in hostList){
				// Entries are matched to servers by GameObject name, which holds the server id.
				// Example: servers A and B, with children template, A and C: C is destroyed here,
				// A is updated and B is cloned below. Destroy takes effect at the end of the
				// frame, so the child stays in the hierarchy for the rest of this frame.
				if(entry != template.transform && !servers.Exists(server => server.serverID == entry.name)){
					Destroy(entry.gameObject);
				}
			}
			// a server added by address has no id until it answers
			foreach(ActiveServer server in servers.FindAll(server => server.serverID.Length > 0)){
				// An existing child named with the server id is reused; otherwise the inactive
				// template is cloned.
				Transform found = hostList.FindChild(server.serverID);
				button_connection_server entry = (found != null) ? found.GetComponent<button_connection_server>() : Instantiate(template);
				if(found == null){
					// Name and serverID are set together so the next tick finds this entry by
					// name. SetParent with false keeps the template's local layout rather than its
					// world position.
					entry.name = entry.serverID = server.serverID;
					entry.transform.SetParent(hostList, false);
					entry.gameObject.SetActive(true);
				}
				// Name and address are rewritten on every tick, so a server that changes its name
				// updates in place.
				entry.Name.text = getFormattedText(server.serverName);
				entry.IP.text = server.serverIPasString;
			}
			// Asks the grid to lay the entries out again; this is requested on every tick, even
			// when nothing was added or removed.
			hostList.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	/// <summary>
	/// Returns the container found in Start; null before Start runs or when the scene has none.
	/// </summary>
	public WeldabexSettingsContainer getWeldabexSettings() {
		return weldabexSettingsContainer;
	}

	/// <summary>
	/// Copies the getter's current values into the widgets of both orientations. Each block looks
	/// up its own objects and checks them, so a missing layout only skips its own block.
	/// </summary>
	private void refreshEverything(bool withActivation) {
		if(weldabexSettingsGetter==null){
			return;
		}
		
		Container_Profile_Toggle_Buttons[] profileToggleButtons = null;
		profileToggleButtons = FindObjectsOfType<Container_Profile_Toggle_Buttons>();

		// The current profile's tab keeps its name for its page caption ("Profile N: name").
		foreach(EffectScrollViewSwipe swipe in FindObjectsOfType<EffectScrollViewSwipe>()){
			// tabMarker counts from 0 while profiles count from 1, so tab 0 matches profile 1; the
			// other tabs keep the name they already had.
			if(swipe.tabMarker + 1 == weldabexSettingsGetter.getCurrentProfile()){
				swipe.profileName = getFormattedText(weldabexSettingsGetter.getCurrentProfileName());
			}
		}

		if(profileToggleButtons!=null){
			foreach (Container_Profile_Toggle_Buttons toggleButtons in profileToggleButtons) {
				// The id is built by plain concatenation: profile 3 gives "profile_toggle_03", and
				// profile 0 gives "profile_toggle_00".
				toggleButtons.setToggleButtonActive("profile_toggle_0" + weldabexSettingsGetter.getCurrentProfile());
			}
		}

		WeldabexProfileLabel[] allProfileLabels = null;
		allProfileLabels =  FindObjectsOfType<WeldabexProfileLabel>();
		if(allProfileLabels!=null){
			foreach(WeldabexProfileLabel weldabexProfile in allProfileLabels){
				if(weldabexProfile.getLabel()!=null){
					// A current profile of 0 gets the same disconnected text that resetEverything
					// uses. Otherwise, profile 2 named Work reads "Profile 2: Work", with the name
					// passed through getFormattedText.
					if(weldabexSettingsGetter.getCurrentProfile()==0){
						weldabexProfile.getLabel().text = "Not connected to a Swarm Server.";
					}else{
						weldabexProfile.getLabel().text = "Profile " + weldabexSettingsGetter.getCurrentProfile() + ": " + getFormattedText(weldabexSettingsGetter.getCurrentProfileName());           
					}
				}
			}
		}

		if(colorPickerLandscape!=null){
			GameObject colorPickerContainer = null;
			// FindChild looks for a direct child with this exact name.
			colorPickerContainer = colorPickerLandscape.transform.FindChild("Container_Color_Picker").gameObject;
			if(colorPickerContainer!=null){
				Container_Color_Picker colorP = null;
				colorP = colorPickerContainer.GetComponent<Container_Color_Picker>();
				if(colorP!=null){

					// PLUS ONE BECAUSE THE SETTINGS IS ZERO BASED INDEX
					uint ambientC = weldabexSettingsGetter.getAmbientColor() + 1;
					// Example: stored ambient 4 and event 9 become 5 and 10, which give
					// "color_picker_05" and "color_picker_10" below.
					uint eventC = weldabexSettingsGetter.getEventColor() + 1;

					// IF AMBIENT IS A MULTI COLOR MODE
					if(ambientC == 100){
						ambientC = 100;
						eventC = 100;
					}else if(ambientC == 200){
						ambientC = 200;
						eventC = 200;
					}else if(ambientC == 300){
						ambientC = 300;
						eventC = 300;
					}

					// IF EVENT IS A MULTI COLOR MODE
					if(eventC == 100){
						eventC = 100;
						ambientC = 100;
					}else if(eventC == 200){
						eventC = 200;
						ambientC = 200;
					}else if(eventC == 300){
						eventC = 300;
						ambientC = 300;
					}

					// By this point a multi-color value on either side has been copied to both
					// sides, with ambient checked first. Ambient 100 with event 200 ends as 100
					// and 100; ambient 5 with event 300 ends as 300 and 300.
					string buttonEventIDPlaceHolder = string.Empty;
					string buttonAmbientIDPlaceHolder = string.Empty;

					// Only single-digit values get a leading zero: 7 gives "color_picker_07", 16
					// gives "color_picker_16", and 100 stays "color_picker_100".
					if(ambientC >= 0 && ambientC < 10){
						buttonAmbientIDPlaceHolder = "0";
					}

					if(eventC >= 0 && eventC < 10){
						buttonEventIDPlaceHolder = "0";
					}

					
					string ambientColorIDFormatted = "color_picker_"+buttonAmbientIDPlaceHolder+ambientC;
					string eventColorIDFormatted = "color_picker_"+buttonEventIDPlaceHolder+eventC;
					
					// The current, on-start and saved ids all start out equal to the parsed
					// values.
					colorP.eventColorID = eventColorIDFormatted;
					colorP.ambientColorID = ambientColorIDFormatted;

					colorP.eventOnStartSavedColorID = eventColorIDFormatted;
					colorP.ambientOnStartSavedColorID = ambientColorIDFormatted;

					colorP.eventSavedColorID = eventColorIDFormatted;
					colorP.ambientSavedColorID = ambientColorIDFormatted;

					for(int i = 0; i < WeldabexSettingsContainer.weldabexCustomColorCount; i++) {
						// Custom slots map to picker buttons numbered from 31: slot 0 is
						// "color_picker_31" and slot 1 is "color_picker_32". colorCodes keeps the
						// RGB with alpha forced to 255, while the button gets the converted color
						// with its own alpha.
						int buttonColorID = 31 + i;
						Color32 color32 = (Color32)weldabexSettingsGetter.getCustomColors()[i].getColor();
						colorCodes.customColors[i].r = color32.r;
						colorCodes.customColors[i].g = color32.g;
						colorCodes.customColors[i].b = color32.b;
						colorCodes.customColors[i].a = 255;
						colorP.setColorOfColorPickerButton("color_picker_"+buttonColorID, (Color)color32);
					}

					// Highlights the id for whichever side, ambient or event, the picker is
					// showing right now.
					if(colorP.ambientColorShown) {
						colorP.setColorPickerActive(ambientColorIDFormatted, false);
					} else {
						colorP.setColorPickerActive(eventColorIDFormatted, false);
					}

					// The LED color buttons are updated inside each picker block. They change only
					// when at least one picker is found, and are set twice with the same ids when
					// both are.
					Button_WeldabexSettings_LEDColors[] allLEDColors = FindObjectsOfType<Button_WeldabexSettings_LEDColors>();
					
					foreach(Button_WeldabexSettings_LEDColors ledColorButton in allLEDColors){
						ledColorButton.setAmbientButtonColor(ambientColorIDFormatted);
						ledColorButton.setEventButtonColor(eventColorIDFormatted);
					}

				}
			}
		}

		// Same steps as the landscape block, on the portrait picker; both passes write identical
		// values into the shared colorCodes table.
		if(colorPickerPortrait!=null){
			GameObject colorPickerContainer = null;
			colorPickerContainer = colorPickerPortrait.transform.FindChild("Container_Color_Picker").gameObject;
			if(colorPickerContainer!=null){
				Container_Color_Picker colorP = null;
				colorP = colorPickerContainer.GetComponent<Container_Color_Picker>();
				if(colorP!=null){

					// PLUS ONE BECAUSE THE SETTINGS IS ZERO BASED INDEX
					uint ambientC = weldabexSettingsGetter.getAmbientColor() + 1;
					uint eventC = weldabexSettingsGetter.getEventColor() + 1;

					if(ambientC == 100){
						ambientC = 100;
						eventC = 100;
					}else if(ambientC == 200){
						ambientC = 200;
						eventC = 200;
					}else if(ambientC == 300){
						ambientC = 300;
						eventC = 300;
					}

					// IF EVENT IS A MULTI COLOR MODE
					if(eventC == 100){
						eventC = 100;
						ambientC = 100;
					}else if(eventC == 200){
						eventC = 200;
						ambientC = 200;
					}else if(eventC == 300){
						eventC = 300;
						ambientC = 300;
					}

					string buttonEventIDPlaceHolder = string.Empty;
					string buttonAmbientIDPlaceHolder = string.Empty;

					if(ambientC >= 0 && ambientC < 10){
						buttonAmbientIDPlaceHolder = "0";
					}

					if(eventC >= 0 && eventC < 10){
						buttonEventIDPlaceHolder = "0";
					}

					
					string ambientColorIDFormatted = "color_picker_"+buttonAmbientIDPlaceHolder+ambientC;
					string eventColorIDFormatted = "color_picker_"+buttonEventIDPlaceHolder+eventC;
					
					colorP.eventColorID = eventColorIDFormatted;
					colorP.ambientColorID = ambientColorIDFormatted;

					colorP.eventOnStartSavedColorID = eventColorIDFormatted;
					colorP.ambientOnStartSavedColorID = ambientColorIDFormatted;

					colorP.eventSavedColorID = eventColorIDFormatted;
					colorP.ambientSavedColorID = ambientColorIDFormatted;

					for(int i = 0; i < WeldabexSettingsContainer.weldabexCustomColorCount; i++) {
						int buttonColorID = 31 + i;
						Color32 color32 = (Color32)weldabexSettingsGetter.getCustomColors()[i].getColor();
						colorCodes.customColors[i].r = color32.r;
						colorCodes.customColors[i].g = color32.g;
						colorCodes.customColors[i].b = color32.b;
						colorCodes.customColors[i].a = 255;
						colorP.setColorOfColorPickerButton("color_picker_"+buttonColorID, (Color)color32);
					}

					if(colorP.ambientColorShown) {
						colorP.setColorPickerActive(ambientColorIDFormatted, false);
					} else {
						colorP.setColorPickerActive(eventColorIDFormatted, false);
					}

					Button_WeldabexSettings_LEDColors[] allLEDColors = FindObjectsOfType<Button_WeldabexSettings_LEDColors>();
					
					foreach(Button_WeldabexSettings_LEDColors ledColorButton in allLEDColors){
						ledColorButton.setAmbientButtonColor(ambientColorIDFormatted);
						ledColorButton.setEventButtonColor(eventColorIDFormatted);
					}
				}
			}
		}
		Button_WeldabexSettings_AutoSwitch[] autoSwitchButtons;
		autoSwitchButtons = FindObjectsOfType<Button_WeldabexSettings_AutoSwitch>();

		foreach (Button_WeldabexSettings_AutoSwitch button in autoSwitchButtons) {
			// On every refresh the label is rewritten before the toggle state is applied.
			button.buttonLabel.text = "Auto Switch";
			button.switchSingleToggleManual(weldabexSettingsGetter.getProfileAutoswitch());
		}

		Button_WeldabexSettings_Set_Default[] setDefaultProfileButtons = FindObjectsOfType<Button_WeldabexSettings_Set_Default>();
		
		foreach (Button_WeldabexSettings_Set_Default button in setDefaultProfileButtons) {
			button.buttonLabel.text = "Desktop Profile";
			// The Desktop Profile toggle is on only while the current profile is the one set as
			// default.
			button.switchSingleToggleManual(weldabexSettingsGetter.isCurrentProfileSetAsDefaultProfile());
		}

		Button_WeldabexSettings_LEDOnOff[] buttonsLEDOnOff;
		buttonsLEDOnOff = FindObjectsOfType<Button_WeldabexSettings_LEDOnOff>();

		foreach (Button_WeldabexSettings_LEDOnOff button in buttonsLEDOnOff) {
			// The label follows the LED value read from the getter, not the toggle's own state.
			if(weldabexSettingsGetter.getLED_on_off()) {
				button.buttonLabel.text = "LED On";
			} else {
				button.buttonLabel.text = "LED Off";
			}
			button.switchSingleToggleManual(weldabexSettingsGetter.getLED_on_off());
		}

		Button_WeldabexSettings_LEDSpeed[] LEDSpeedButtons = FindObjectsOfType<Button_WeldabexSettings_LEDSpeed>();
		foreach (Button_WeldabexSettings_LEDSpeed button in LEDSpeedButtons) {
			button.buttonLabel.text = "LED Speed";
			// The speed from the getter is passed straight through as the toggle index; the label
			// stays generic.
			button.switchMultiToggleManual(weldabexSettingsGetter.getLEDSpeed());
			button.buttonLabel.text = "LED Speed";
		}

		Button_WeldabexSettings_LED_Effect[] LEDEffectButtons;
		LEDEffectButtons = FindObjectsOfType<Button_WeldabexSettings_LED_Effect>();

		foreach (Button_WeldabexSettings_LED_Effect button in LEDEffectButtons) {
			button.buttonLabel.text = "LED Effect";
			button.switchMultiToggleManual(weldabexSettingsGetter.getLEDEffect());
			// The label comes from the toggle index after the call: 1 is Fully Lit through 4
			// Heartbeat, and any other index keeps the generic text.
			switch (button.currentToggle) {
			case 1:
				button.buttonLabel.text = "Fully Lit";
				break;
			case 2:
				button.buttonLabel.text = "Blinking";
				break;
			case 3:
				button.buttonLabel.text = "Breathing";
				break;
			case 4:
				button.buttonLabel.text = "Heartbeat";
				break;
			default:
				button.buttonLabel.text = "LED Effect";
				break;
			}
		}

		if(weldabexTopViewLandscape != null){
			GameObject containerTopButtonsMain = null;
			// Path under the top view root: "Container - Top Buttons", then "Container Buttons".
			containerTopButtonsMain = weldabexTopViewLandscape.transform.FindChild("Container - Top Buttons").gameObject;
			
			if(containerTopButtonsMain != null){
				GameObject containerToggleButtons = null;
				containerToggleButtons = containerTopButtonsMain.transform.FindChild("Container Buttons").gameObject;
				
				Container_Weldabex_Toggle_Buttons containerTopButtonsToggle = null;
				containerTopButtonsToggle = containerToggleButtons.GetComponent <Container_Weldabex_Toggle_Buttons>();
				
				if(containerTopButtonsToggle != null){
					// Both the standard and the EasyShift layout are handed over, so the view
					// holds the data for either mode.
					containerTopButtonsToggle.topButtons = weldabexSettingsGetter.getTopButtonLayout();
					containerTopButtonsToggle.topButtonsEasyShift = weldabexSettingsGetter.getTopButtonLayoutWithEasyShift();
					
					if(containerTopButtonsToggle.topButtons == null && Debug.isDebugBuild){
						Debug.LogError("NO WELDABEX SETTINGS FOR TOP VIEW");
					}
					
					if(containerTopButtonsToggle.topButtonsEasyShift == null && Debug.isDebugBuild){
						Debug.LogError("NO WELDABEX SETTINGS FOR TOP VIEW WITH EASY SHIFT");
					}
				}
				
				if(containerToggleButtons != null){
					//--------------------------------------------------------------
					#region REFRESH BUTTON VIEW
					//--------------------------------------------------------------
					List <WeldabexSettingsTopButtons> topViewButtonsToSet;
					List <WeldabexSettingsTopButtonsEasyShift> topViewButtonsEasyShiftToSet;
					
					topViewButtonsToSet = weldabexSettingsGetter.getTopButtonLayout();
					topViewButtonsEasyShiftToSet = weldabexSettingsGetter.getTopButtonLayoutWithEasyShift();
					
					// Re-runs the click handler for the mode already selected, so the mode stays
					// as it was while the handler sees the newly assigned lists.
					if(containerTopButtonsToggle.isStandard) {
						containerTopButtonsToggle.OnClickStandard();
					} else {
						containerTopButtonsToggle.OnClickEasyShift();
					}
					#endregion
					//--------------------------------------------------------------
				}
			}
		}

		    // Portrait counterpart of the landscape top view step, using the same two child names.
		    if(weldabexTopViewPortrait != null){
            GameObject containerTopButtonsMain = null;
            containerTopButtonsMain = weldabexTopViewPortrait.transform.FindChild("Container - Top Buttons").gameObject;

            if(containerTopButtonsMain != null){
                GameObject containerToggleButtons = null;
                containerToggleButtons = containerTopButtonsMain.transform.FindChild("Container Buttons").gameObject;

                Container_Weldabex_Toggle_Buttons containerTopButtonsToggle = null;
                containerTopButtonsToggle = containerToggleButtons.GetComponent <Container_Weldabex_Toggle_Buttons>();

                if(containerTopButtonsToggle != null){
                    containerTopButtonsToggle.topButtons = weldabexSettingsGetter.getTopButtonLayout();
                    containerTopButtonsToggle.topButtonsEasyShift = weldabexSettingsGetter.getTopButtonLayoutWithEasyShift();

                    if(containerTopButtonsToggle.topButtons == null && Debug.isDebugBuild){
                        Debug.LogError("NO WELDABEX SETTINGS FOR TOP VIEW");
                    }

                    if(containerTopButtonsToggle.topButtonsEasyShift == null && Debug.isDebugBuild){
                        Debug.LogError("NO WELDABEX SETTINGS FOR TOP VIEW WITH EASY SHIFT");
                    }
                }

                if(containerToggleButtons != null){
                    //--------------------------------------------------------------
                    #region REFRESH BUTTON VIEW
                    //--------------------------------------------------------------
                    List <WeldabexSettingsTopButtons> topViewButtonsToSet;
                    List <WeldabexSettingsTopButtonsEasyShift> topViewButtonsEasyShiftToSet;

                    topViewButtonsToSet = weldabexSettingsGetter.getTopButtonLayout();
                    topViewButtonsEasyShiftToSet = weldabexSettingsGetter.getTopButtonLayoutWithEasyShift();

                    if(containerTopButtonsToggle.isStandard) {
                        containerTopButtonsToggle.OnClickStandard();
                    } else {
                        containerTopButtonsToggle.OnClickEasyShift();
                    }
                    #endregion
                    //--------------------------------------------------------------
                }
            }
        }

		if(weldabexSideViewLandscape != null){
			PopUp_Weldabex_SideView sideViewContainerLandscape = null;
			sideViewContainerLandscape = weldabexSideViewLandscape.GetComponent<PopUp_Weldabex_SideView>();
			
			if(sideViewContainerLandscape != null){
				// Both lists are assigned before refresh is called, so the refresh sees a
				// consistent pair.
				sideViewContainerLandscape.listSideButtons = weldabexSettingsGetter.getSideButtonLayout();
				sideViewContainerLandscape.listSideButtonsEasyShift = weldabexSettingsGetter.getSideButtonLayoutWithEasyShift();
				sideViewContainerLandscape.refresh();
			}
		}

		if(weldabexSideViewPortrait != null){
			PopUp_Weldabex_SideView sideViewContainerPortrait = null;
			sideViewContainerPortrait = weldabexSideViewPortrait.GetComponent<PopUp_Weldabex_SideView>();
			
			if(sideViewContainerPortrait != null){
				sideViewContainerPortrait.listSideButtons = weldabexSettingsGetter.getSideButtonLayout();
				sideViewContainerPortrait.listSideButtonsEasyShift = weldabexSettingsGetter.getSideButtonLayoutWithEasyShift();
				sideViewContainerPortrait.refresh();
			}
		}

		if(dpiSwitcherLandscape!=null){
			PopUp_Fullscreen_DPISwitcher DPISwitchContainerLandscape = null;
			DPISwitchContainerLandscape = dpiSwitcherLandscape.GetComponent<PopUp_Fullscreen_DPISwitcher>();
			
			if(DPISwitchContainerLandscape!=null){
				// The DPI popups reload their own data in refreshAll; nothing is passed from here.
				DPISwitchContainerLandscape.refreshAll();
			}
		}


		if(dpiSwitcherPortrait!=null){
			PopUp_Fullscreen_DPISwitcher DPISwitchContainerPortrait = null;
			DPISwitchContainerPortrait = dpiSwitcherPortrait.GetComponent<PopUp_Fullscreen_DPISwitcher>();
			
			if(DPISwitchContainerPortrait!=null){
				DPISwitchContainerPortrait.refreshAll();
			}
		}

		Button_WeldabexSettings_DPISwitcher[] responsivenessButtons;
		responsivenessButtons = FindObjectsOfType<Button_WeldabexSettings_DPISwitcher>();

		if(responsivenessButtons!=null){
		}

		#region  INDICATOR

		if(allIndicator!=null){
			foreach(indicator_profile_marker indicator in allIndicator){
				// Only the marker whose id equals the default profile is shown; with no match all
				// of them are hidden.
				if(indicator.id == weldabexSettingsGetter.getDefaultProfile()){
					indicator.show();
				}else{
					indicator.hide();
				}
			}
		}

		#endregion

	}

	/// <summary>
	/// Puts every widget into a fixed state without settings data: first profile tab, color 01 on
	/// both sides, black custom colors, switches off, speed and effect index 1, empty button
	/// layouts and DPI 200. It still returns early when the getter is missing, though nothing below
	/// reads from it.
	/// </summary>
	public void resetEverything() {
		if(weldabexSettingsGetter==null){
			return;
		}
		
		Container_Profile_Toggle_Buttons[] profileToggleButtons = null;
		profileToggleButtons = FindObjectsOfType<Container_Profile_Toggle_Buttons>();

		if(profileToggleButtons!=null){
			foreach (Container_Profile_Toggle_Buttons toggleButtons in profileToggleButtons) {
				// Selects the first profile tab, while the labels below say no server is
				// connected.
				toggleButtons.setToggleButtonActive("profile_toggle_01");
			}
		}

		WeldabexProfileLabel[] allProfileLabels = null;
		allProfileLabels =  FindObjectsOfType<WeldabexProfileLabel>();
		if(allProfileLabels!=null){
			foreach(WeldabexProfileLabel weldabexProfile in allProfileLabels){
				if(weldabexProfile.getLabel()!=null){
					weldabexProfile.getLabel().text = "Not connected to a Swarm Server.";           
				}
			}
		}

		if(colorPickerLandscape!=null){
			GameObject colorPickerContainer = null;
			colorPickerContainer = colorPickerLandscape.transform.FindChild("Container_Color_Picker").gameObject;
			if(colorPickerContainer!=null){
				Container_Color_Picker colorP = null;
				colorP = colorPickerContainer.GetComponent<Container_Color_Picker>();
				if(colorP!=null){
					
					string ambientColorIDFormatted = "color_picker_01";
					string eventColorIDFormatted = "color_picker_01";

					colorP.eventColorID = eventColorIDFormatted;
					colorP.ambientColorID = ambientColorIDFormatted;

					colorP.eventOnStartSavedColorID = eventColorIDFormatted;
					colorP.ambientOnStartSavedColorID = ambientColorIDFormatted;

					colorP.eventSavedColorID = eventColorIDFormatted;
					colorP.ambientSavedColorID = ambientColorIDFormatted;

					for(int i = 0; i < WeldabexSettingsContainer.weldabexCustomColorCount; i++) {
						int buttonColorID = 31 + i;
						// default(Color) has every channel at 0, so the buttons get transparent
						// black while colorCodes stores black with alpha 255.
						Color32 color32 = (Color32)default(Color);
						colorCodes.customColors[i].r = color32.r;
						colorCodes.customColors[i].g = color32.g;
						colorCodes.customColors[i].b = color32.b;
						colorCodes.customColors[i].a = 255;
						colorP.setColorOfColorPickerButton("color_picker_"+buttonColorID, (Color)color32);
					}

					if(colorP.ambientColorShown) {
						colorP.setColorPickerActive(ambientColorIDFormatted, false);
					} else {
						colorP.setColorPickerActive(eventColorIDFormatted, false);
					}
					
					// As in refreshEverything, the LED color buttons are reset only when this
					// picker exists.
					Button_WeldabexSettings_LEDColors[] allLEDColors = FindObjectsOfType<Button_WeldabexSettings_LEDColors>();
					
					foreach(Button_WeldabexSettings_LEDColors ledColorButton in allLEDColors){
						ledColorButton.setAmbientButtonColor(ambientColorIDFormatted);
						ledColorButton.setEventButtonColor(eventColorIDFormatted);
					}
				}
			}
		}

		if(colorPickerPortrait!=null){
			GameObject colorPickerContainer = null;
			colorPickerContainer = colorPickerPortrait.transform.FindChild("Container_Color_Picker").gameObject;
			if(colorPickerContainer!=null){
				Container_Color_Picker colorP = null;
				colorP = colorPickerContainer.GetComponent<Container_Color_Picker>();
				if(colorP!=null){

					string ambientColorIDFormatted = "color_picker_01";
					string eventColorIDFormatted = "color_picker_01";
					
					colorP.eventColorID = eventColorIDFormatted;
					colorP.ambientColorID = ambientColorIDFormatted;

					colorP.eventOnStartSavedColorID = eventColorIDFormatted;
					colorP.ambientOnStartSavedColorID = ambientColorIDFormatted;

					colorP.eventSavedColorID = eventColorIDFormatted;
					colorP.ambientSavedColorID = ambientColorIDFormatted;

					for(int i = 0; i < WeldabexSettingsContainer.weldabexCustomColorCount; i++) {
						int buttonColorID = 31 + i;
						Color32 color32 = (Color32)default(Color);
						colorCodes.customColors[i].r = color32.r;
						colorCodes.customColors[i].g = color32.g;
						colorCodes.customColors[i].b = color32.b;
						colorCodes.customColors[i].a = 255;
						colorP.setColorOfColorPickerButton("color_picker_"+buttonColorID, (Color)color32);
					}

					if(colorP.ambientColorShown) {
						colorP.setColorPickerActive(ambientColorIDFormatted, false);
					} else {
						colorP.setColorPickerActive(eventColorIDFormatted, false);
					}
					
					Button_WeldabexSettings_LEDColors[] allLEDColors = FindObjectsOfType<Button_WeldabexSettings_LEDColors>();
					
					foreach(Button_WeldabexSettings_LEDColors ledColorButton in allLEDColors){
						ledColorButton.setAmbientButtonColor(ambientColorIDFormatted);
						ledColorButton.setEventButtonColor(eventColorIDFormatted);
					}
				}
			}
		}
		
		Button_WeldabexSettings_AutoSwitch[] autoSwitchButtons;
		autoSwitchButtons = FindObjectsOfType<Button_WeldabexSettings_AutoSwitch>();
		
		foreach (Button_WeldabexSettings_AutoSwitch button in autoSwitchButtons) {
			button.buttonLabel.text = "Auto Switch";
			button.switchSingleToggleManual(false);
		}


		Button_WeldabexSettings_Set_Default[] setDefaultProfileButtons = FindObjectsOfType<Button_WeldabexSettings_Set_Default>();
		foreach (Button_WeldabexSettings_Set_Default button in setDefaultProfileButtons) {
			button.buttonLabel.text = "Desktop Profile";
			button.switchSingleToggleManual(false);
		}


		Button_WeldabexSettings_LEDOnOff[] buttonsLEDOnOff;
		buttonsLEDOnOff = FindObjectsOfType<Button_WeldabexSettings_LEDOnOff>();
		
		foreach (Button_WeldabexSettings_LEDOnOff button in buttonsLEDOnOff) {
				button.buttonLabel.text = "LED Off";
				// Label and toggle are both forced to off, whatever the toggle showed before.
				button.switchSingleToggleManual(false);
		}
		
		Button_WeldabexSettings_LEDSpeed[] LEDSpeedButtons = FindObjectsOfType<Button_WeldabexSettings_LEDSpeed>();
		foreach (Button_WeldabexSettings_LEDSpeed button in LEDSpeedButtons) {
			button.buttonLabel.text = "LED Speed";
			// Speed goes back to index 1, and the label stays generic.
			button.switchMultiToggleManual(1);
			button.buttonLabel.text = "LED Speed";
		}
		
		Button_WeldabexSettings_LED_Effect[] LEDEffectButtons;
		LEDEffectButtons = FindObjectsOfType<Button_WeldabexSettings_LED_Effect>();
		
		foreach (Button_WeldabexSettings_LED_Effect button in LEDEffectButtons) {
			button.buttonLabel.text = "LED Effect";
			// The label is read from currentToggle after this call, so it reads Fully Lit when the
			// call leaves index 1 selected.
			button.switchMultiToggleManual(1);
			switch (button.currentToggle) {
			case 1:
				button.buttonLabel.text = "Fully Lit";
				break;
			case 2:
				button.buttonLabel.text = "Blinking";
				break;
			case 3:
				button.buttonLabel.text = "Breathing";
				break;
			case 4:
				button.buttonLabel.text = "Heartbeat";
				break;
			default:
				button.buttonLabel.text = "LED Effect";
				break;
			}
		}
		
		if(weldabexTopViewLandscape != null){
			GameObject containerTopButtonsMain = null;
			containerTopButtonsMain = weldabexTopViewLandscape.transform.FindChild("Container - Top Buttons").gameObject;
			
			if(containerTopButtonsMain != null){
				GameObject containerToggleButtons = null;
				containerToggleButtons = containerTopButtonsMain.transform.FindChild("Container Buttons").gameObject;
				
				Container_Weldabex_Toggle_Buttons containerTopButtonsToggle = null;
				containerTopButtonsToggle = containerToggleButtons.GetComponent <Container_Weldabex_Toggle_Buttons>();
				
				if(containerTopButtonsToggle != null){
					// Each list gets eight newly constructed entries in place of the device
					// layout.
					containerTopButtonsToggle.topButtons = new List<WeldabexSettingsTopButtons>();
					containerTopButtonsToggle.topButtonsEasyShift = new List<WeldabexSettingsTopButtonsEasyShift>();
					
					for (int i = 0; i < 8; i++) {
						WeldabexSettingsTopButtons buttonSettings_Entry = new WeldabexSettingsTopButtons();
						WeldabexSettingsTopButtonsEasyShift buttonSettingsEasyShift_Entry = new WeldabexSettingsTopButtonsEasyShift();
						containerTopButtonsToggle.topButtons.Add(buttonSettings_Entry);
						containerTopButtonsToggle.topButtonsEasyShift.Add(buttonSettingsEasyShift_Entry);
					}
					if(containerTopButtonsToggle.topButtons == null && Debug.isDebugBuild){
						Debug.LogError("NO WELDABEX SETTINGS FOR TOP VIEW");
					}
					
					if(containerTopButtonsToggle.topButtonsEasyShift == null && Debug.isDebugBuild){
						Debug.LogError("NO WELDABEX SETTINGS FOR TOP VIEW WITH EASY SHIFT");
					}
					
				}
				
				if(containerToggleButtons != null){
					//--------------------------------------------------------------
					#region REFRESH BUTTON VIEW
					//--------------------------------------------------------------
					List <WeldabexSettingsTopButtons> topViewButtonsToSet = new List<WeldabexSettingsTopButtons>(8);
					List <WeldabexSettingsTopButtonsEasyShift> topViewButtonsEasyShiftToSet = new List<WeldabexSettingsTopButtonsEasyShift>(8);
					
					for (int i = 0; i < 8; i++) {
						WeldabexSettingsTopButtons buttonSettings_Entry = new WeldabexSettingsTopButtons();
						WeldabexSettingsTopButtonsEasyShift buttonSettingsEasyShift_Entry = new WeldabexSettingsTopButtonsEasyShift();
						topViewButtonsToSet.Add(buttonSettings_Entry);
						topViewButtonsEasyShiftToSet.Add(buttonSettingsEasyShift_Entry);
					}
					
					// The reset always switches to the standard mode, unlike refreshEverything,
					// which keeps whichever mode was selected.
					containerTopButtonsToggle.OnClickStandard();
					#endregion
					//--------------------------------------------------------------
				}
			}
		}

		if(weldabexTopViewPortrait != null){
            GameObject containerTopButtonsMain = null;
            containerTopButtonsMain = weldabexTopViewPortrait.transform.FindChild("Container - Top Buttons").gameObject;

            if(containerTopButtonsMain != null){
                GameObject containerToggleButtons = null;
                containerToggleButtons = containerTopButtonsMain.transform.FindChild("Container Buttons").gameObject;

                Container_Weldabex_Toggle_Buttons containerTopButtonsToggle = null;
                containerTopButtonsToggle = containerToggleButtons.GetComponent <Container_Weldabex_Toggle_Buttons>();

                if(containerTopButtonsToggle != null){
                    // Portrait counterpart with the same eight fresh entries per list; the
                    // capacity of 8 only presizes the list.
                    containerTopButtonsToggle.topButtons = new List<WeldabexSettingsTopButtons>(8);
                    containerTopButtonsToggle.topButtonsEasyShift = new List<WeldabexSettingsTopButtonsEasyShift>(8);

                    for (int i = 0; i < 8; i++) {
                        WeldabexSettingsTopButtons buttonSettings_Entry = new WeldabexSettingsTopButtons();
                        WeldabexSettingsTopButtonsEasyShift buttonSettingsEasyShift_Entry = new WeldabexSettingsTopButtonsEasyShift();
                        containerTopButtonsToggle.topButtons.Add(buttonSettings_Entry);
                        containerTopButtonsToggle.topButtonsEasyShift.Add(buttonSettingsEasyShift_Entry);
                    }
                    if(containerTopButtonsToggle.topButtons == null && Debug.isDebugBuild){
                        Debug.LogError("NO WELDABEX SETTINGS FOR TOP VIEW");
                    }

                    if(containerTopButtonsToggle.topButtonsEasyShift == null && Debug.isDebugBuild){
                        Debug.LogError("NO WELDABEX SETTINGS FOR TOP VIEW WITH EASY SHIFT");
                    }

                }

                if(containerToggleButtons != null){
                    //--------------------------------------------------------------
                    #region REFRESH BUTTON VIEW
                    //--------------------------------------------------------------
                    List <WeldabexSettingsTopButtons> topViewButtonsToSet = new List<WeldabexSettingsTopButtons>(8);
                    List <WeldabexSettingsTopButtonsEasyShift> topViewButtonsEasyShiftToSet = new List<WeldabexSettingsTopButtonsEasyShift>(8);

                    for (int i = 0; i < 8; i++) {
                        WeldabexSettingsTopButtons buttonSettings_Entry = new WeldabexSettingsTopButtons();
                        WeldabexSettingsTopButtonsEasyShift buttonSettingsEasyShift_Entry = new WeldabexSettingsTopButtonsEasyShift();
                        topViewButtonsToSet.Add(buttonSettings_Entry);
                        topViewButtonsEasyShiftToSet.Add(buttonSettingsEasyShift_Entry);
                    }

                    containerTopButtonsToggle.OnClickStandard();
                    #endregion
                    //--------------------------------------------------------------
                }
            }
        }

		
		if(weldabexSideViewLandscape != null){
			PopUp_Weldabex_SideView sideViewContainerLandscape = null;
			sideViewContainerLandscape = weldabexSideViewLandscape.GetComponent<PopUp_Weldabex_SideView>();
			
			if(sideViewContainerLandscape != null){
				// Each side list gets twelve newly constructed entries before refresh.
				sideViewContainerLandscape.listSideButtons =  new List<WeldabexSettingsSideButtons> (12);
				sideViewContainerLandscape.listSideButtonsEasyShift =  new List<WeldabexSettingsSideButtonsEasyShift> (12);
				for(int i = 0; i < 12; i++){
					WeldabexSettingsSideButtons buttonSettings_Entry = new WeldabexSettingsSideButtons();
					WeldabexSettingsSideButtonsEasyShift buttonSettingsEasyShift_Entry = new WeldabexSettingsSideButtonsEasyShift();
					sideViewContainerLandscape.listSideButtons.Add(buttonSettings_Entry);
					sideViewContainerLandscape.listSideButtonsEasyShift.Add(buttonSettingsEasyShift_Entry);
				}
				sideViewContainerLandscape.refresh();
			}
		}
		
		

		if(weldabexSideViewPortrait != null){
			PopUp_Weldabex_SideView sideViewContainerPortrait = null;
			sideViewContainerPortrait = weldabexSideViewPortrait.GetComponent<PopUp_Weldabex_SideView>();
			
			if(sideViewContainerPortrait != null){
				sideViewContainerPortrait.listSideButtons =  new List<WeldabexSettingsSideButtons> (12);
				sideViewContainerPortrait.listSideButtonsEasyShift =  new List<WeldabexSettingsSideButtonsEasyShift> (12);
				for(int i = 0; i < 12; i++){
					WeldabexSettingsSideButtons buttonSettings_Entry = new WeldabexSettingsSideButtons();
					WeldabexSettingsSideButtonsEasyShift buttonSettingsEasyShift_Entry = new WeldabexSettingsSideButtonsEasyShift();
					sideViewContainerPortrait.listSideButtons.Add(buttonSettings_Entry);
					sideViewContainerPortrait.listSideButtonsEasyShift.Add(buttonSettingsEasyShift_Entry);
				}
				sideViewContainerPortrait.refresh();
			}
		}

		if(dpiSwitcherLandscape!=null){
			PopUp_Fullscreen_DPISwitcher DPISwitchContainerLandscape = null;
			DPISwitchContainerLandscape = dpiSwitcherLandscape.GetComponent<PopUp_Fullscreen_DPISwitcher>();
			
			if(DPISwitchContainerLandscape!=null){
				// Slots 0 to 4 of onStartSavedValues are all set to 200 with the setting on, so
				// that array must hold at least five entries. refreshAllWithSavedValues then shows
				// them.
				for(int i = 0; i < 5; i++) {
					uint dpiValue = 200;
					bool dpiSetting = true;
					if(i == 0) {
						dpiSetting = true;
					}
		
					DPISwitchContainerLandscape.onStartSavedValues[i].dpiValue = dpiValue;
					DPISwitchContainerLandscape.onStartSavedValues[i].dpiSetting = dpiSetting;
				}
				
				DPISwitchContainerLandscape.refreshAllWithSavedValues();
			}
		}

		if(dpiSwitcherPortrait!=null){
			PopUp_Fullscreen_DPISwitcher DPISwitchContainerPortrait = null;
			DPISwitchContainerPortrait = dpiSwitcherPortrait.GetComponent<PopUp_Fullscreen_DPISwitcher>();
			
			if(DPISwitchContainerPortrait!=null){
				for(int i = 0; i < 5; i++) {
					uint dpiValue = 200;
					bool dpiSetting = true;
		
					// Same five slots and values as the landscape switcher.
					DPISwitchContainerPortrait.onStartSavedValues[i].dpiValue = dpiValue;
					DPISwitchContainerPortrait.onStartSavedValues[i].dpiSetting = dpiSetting;
				}
				
				DPISwitchContainerPortrait.refreshAllWithSavedValues();
			}
		}

		Button_WeldabexSettings_DPISwitcher[] DPISwitchButtons;
		DPISwitchButtons = FindObjectsOfType<Button_WeldabexSettings_DPISwitcher>();
		if(DPISwitchButtons != null){
			foreach(Button_WeldabexSettings_DPISwitcher DPISwitch in DPISwitchButtons){
				// Each DPI button goes back to state 0 with the text "200", and changeButtonType
				// runs after both are set.
				DPISwitch.toggleStates = 0;
				DPISwitch.changeText("200");
				DPISwitch.changeButtonType();
			}
		}

		#region  INDICATOR

		if(allIndicator!=null){
			foreach(indicator_profile_marker indicator in allIndicator){
				// Every cached marker is hidden, since there is no default profile to mark.
				indicator.hide();
			}
		}

		#endregion


		#region RESET PROFILE TOGGLE BUTTONS

		button_profile_toggle[] allProfileToggleButtons;
		allProfileToggleButtons = FindObjectsOfType<button_profile_toggle>();


		if(allProfileToggleButtons!=null){
			foreach(button_profile_toggle curButton in allProfileToggleButtons){
				// Every profile toggle button in the scene is reset, including ones found after
				// Awake.
				curButton.reset();
			}
		}

		#endregion

	}

	/// <summary>
	/// Turns a name received with one char per byte into readable text: DecodeFromUtf8 runs first,
	/// then the unescaping below. serverName must not be null, or ToCharArray throws. Used for
	/// server names in the host lists and for profile names in captions and labels.
	/// </summary>
	public static string getFormattedText(string serverName) {
		string formattedDeviceName = new string(serverName.ToCharArray());
		formattedDeviceName = DecodeFromUtf8(formattedDeviceName);
		// Unescaping runs after the byte decode, so backslash sequences such as "\n" become real
		// characters; a name with a backslash that starts none stays as it is.
		try { formattedDeviceName = Regex.Unescape(formattedDeviceName); } catch (ArgumentException) { }
		
		return formattedDeviceName;
	}
	
	/// <summary>
	/// Reads each char as one byte and decodes the byte array as UTF-8. Example: the chars U+00C3
	/// and U+00A9 become bytes C3 A9 and decode to "é". In the default unchecked context a char
	/// above U+00FF keeps only its low eight bits, and bytes that are not valid UTF-8 decode to the
	/// replacement character. An empty string gives an empty string.
	/// </summary>
	public static string DecodeFromUtf8(string utf8String)
	{
		// copy the string as UTF-8 bytes.
		Byte[] encodedBytes = new Byte[utf8String.Length];
		// One byte per char, so the array length always equals the string length.
		for (int i=0; i < utf8String.Length; i++) {
			encodedBytes[i] = (Byte)utf8String[i];
		}
		// return the bytes encoded as UTF-8, now decoded as a C# (UTF-16) string
		return Encoding.UTF8.GetString(encodedBytes, 0, encodedBytes.Length);
	}


	
}
