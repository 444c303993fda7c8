/*
 * Builds the settings scene as a whole from code. It creates a manager object that carries the
 * settings components, and for each orientation a stand-alone pop-up handler and a layout root,
 * both made by the same Layout method. It also creates an orientation object with one NGUI camera
 * per orientation. After both layouts exist, Build cross-links them: the profile containers point
 * at each other, the manager gets one host-entry template from each layout, and the three app
 * switches are mirrored. Order matters. Profiles, HostList and Mirror find children by path, and
 * those children exist only once Layout, and the Menu it calls, have run.
 */
using UnityEngine;
using B = Build;

/// <summary>Builds the "Weldabex Settings" scene (NGUI): manager, pop-up handlers, one layout per orientation, orientation cameras.</summary>
static class SettingsScene {
	/// <summary>
	/// Every Transform.Find below returns null if Layout did not create that child, and the
	/// GetComponent or gameObject that follows then throws a NullReferenceException.
	/// </summary>
	public static void Build() {
		GameObject manager = B.Obj("Manager");
		ManagerWeldabexSettings m = manager.AddComponent<ManagerWeldabexSettings>();
		manager.AddComponent<WeldabexSettingsContainer>();
		manager.AddComponent<WeldabexSettings_Setter>();
		manager.AddComponent<Setting_Screen_Sleep>();
		B.Add<WeldabexSettings_Getter>("Getter");

		// Landscape is built first. Layout stores each orientation's handler and colour picker on
		// m, choosing the field by the bool.
		GameObject landscape = Layout(m, true), portrait = Layout(m, false);
		Container_Profile_Toggle_Buttons pl = Profiles(landscape), pp = Profiles(portrait);
		// Each orientation's profile container gets a reference to the other orientation's
		// container, in both directions.
		pl.buttonContainerToggleDifferentOrientation = pp;
		pp.buttonContainerToggleDifferentOrientation = pl;
		// Index 0 is the landscape template and index 1 the portrait one. HostList leaves both
		// inactive.
		m.hostEntryTemplates = new button_connection_server[] { HostList(m, landscape), HostList(m, portrait) };
		// Both layouts stay active, so each app switch has a copy per layout: the copies follow each other. Otherwise the
		// other layout's lock switch writes AutoRotation every frame, and on the very first start the two auto-connect
		// switches would each store their own value.
		foreach (string app in new string[] { "Panels/App/LockRotation", "Panels/App/StatusBar", "Panels/App/AutoConnect" }) Mirror(landscape.transform.Find(app), portrait.transform.Find(app));

		// Both cameras are created as children of the Orientation object, and each orientation's
		// deactivation list holds only its own layout root.
		CheckOrientation o = B.Add<CheckOrientation>("Orientation");
		o.m_renderCamLandscape = Cam("CamLandscape", o.gameObject);
		o.m_renderCamPortrait = Cam("CamPortrait", o.gameObject);
		o.landscapeParentObjectsToDeactivate = new Transform[] { landscape.transform };
		o.portraitParentObjectsToDeactivate = new Transform[] { portrait.transform };
	}

	/// <summary>
	/// Links two UIToggles both ways. NGUI's UIToggle ignores a set to the value it already has, so
	/// the echo from the other toggle stops after one hop. Both transforms must carry a UIToggle,
	/// which Switch adds.
	/// </summary>
	static void Mirror(Transform a, Transform b) {
		UIToggle x = a.GetComponent<UIToggle>(), y = b.GetComponent<UIToggle>();
		EventDelegate.Add(x.onChange, () => y.value = x.value);
		EventDelegate.Add(y.onChange, () => x.value = y.value);
	}

	/// <summary>
	/// Relies on ProfileTabs having added a child named "Profiles" directly under the layout root.
	/// </summary>
	static Container_Profile_Toggle_Buttons Profiles(GameObject layout) {
		return layout.transform.Find("Profiles").GetComponent<Container_Profile_Toggle_Buttons>();
	}

	/// <summary>The connection panel's host list (scroll view, grid) with the hidden entry ManagerWeldabexSettings copies per server.</summary>
	static button_connection_server HostList(ManagerWeldabexSettings m, GameObject layout) {
		// Creates layout/Panels/Connection/Hosts/Grid. "Panels/Connection" is made by Menu, so
		// this must run after Layout has finished.
		GameObject grid = B.Add<UIGrid>("Grid", B.Add<UIScrollView>("Hosts", layout.transform.Find("Panels/Connection").gameObject).gameObject).gameObject;
		// No action is passed here; the press behaviour is attached through DoOnPress below.
		button_connection_server entry = B.Tap<button_connection_server>("Host", grid, null, null);
		entry.Name = B.Add<UILabel>("Name", entry.gameObject);
		entry.IP = B.Add<UILabel>("IP", entry.gameObject);
		entry.textColorActivated = Color.white;
		// Deactivated entries use mid-grey (0.5 on each colour channel, full alpha) and activated
		// ones use white.
		entry.textColorDeactivated = new Color(0.5f, 0.5f, 0.5f, 1f);
		// another host chosen while paired asks with the switch-host pop-up instead of Manage hosts.
		EventDelegate.Add(entry.DoOnPress, () => {
			// The network manager is read when the entry is pressed, not when the scene is built.
			SwarmApp_NetworkManager n = SwarmApp_NetworkManager.instance;
			ActiveServer connected = n.getCurrentServerConnectedTo();
			// Nothing happens when no server is connected, or when the chosen server is the one
			// already connected. For example, with server 3 connected, choosing 3 returns here and
			// choosing 5 opens the switch-host pop-up.
			if (connected == null || connected.serverID == n.getCurrentServerRequestedToConnect().serverID) return;
			// Both orientations' handlers are changed, so the two stay in step whichever layout is
			// shown.
			foreach (PopUpHandler_StandAlone h in new PopUpHandler_StandAlone[] { m.PopUpHandlerLandscape, m.PopUpHandlerPortrait }) {
				// hideAll runs first, so the switch-host pop-up is the only one left open.
				h.hideAll();
				h.show_PopUp_ConnectionMessages_SwitchHost();
			}
		});
		entry.gameObject.SetActive(false);
		return entry;
	}

	/// <summary>
	/// The UICamera component makes NGUI send input events to the widgets this camera renders.
	/// </summary>
	static Camera Cam(string name, GameObject parent) {
		Camera c = B.Add<Camera>(name, parent);
		c.gameObject.AddComponent<UICamera>();
		return c;
	}

	/// <summary>One orientation: its pop-up handler root and its layout root; the orientation only changes names and wiring.</summary>
	static GameObject Layout(ManagerWeldabexSettings m, bool landscape) {
		// This string names the layout root and also forms the handler's name, for example
		// "PopUpsLandscape".
		string o = landscape ? "Landscape" : "Portrait";
		// The handler is a separate root, not a child of the layout. The panel loop at the end of
		// this method therefore never touches it.
		PopUpHandler_StandAlone h = Handler("PopUps" + o);
		GameObject root = B.Obj(o);
		if (landscape) m.PopUpHandlerLandscape = h; else m.PopUpHandlerPortrait = h;

		// The profile line and the default-profile markers; a holder, so the orientation fade leaves the label's own alpha alone.
		GameObject profile = B.Obj("Profile", root);
		UILabel profileLabel = B.Add<UILabel>("Label", profile);
		profileLabel.gameObject.AddComponent<WeldabexProfileLabel>();
		for (int n = 1; n <= 5; n++) {
			// Five markers, numbered 1 to 5 to match the five profile tabs. Each marker has a
			// label reading "Default".
			indicator_profile_marker marker = B.Add<indicator_profile_marker>("Marker" + n, profile);
			marker.id = (uint)n;
			marker.gameObject.AddComponent<UILabel>().text = "Default";
		}
		// "Pages" is the horizontal scroll view driven by the profile tabs, and "Slides" is the
		// vertical one driven by the Settings and Buttons tabs.
		UIScrollView pages = B.Add<UIScrollView>("Pages", root);
		UIScrollView slides = B.Add<UIScrollView>("Slides", root);
		GameObject drag = B.Obj("DragArea", root);
		// One drag area holds two UIDragScrollView components, one per scroll view, referenced as
		// sv_horizontal and sv_vertical.
		changeHorizontalAndVerticalScroll scroll = drag.AddComponent<changeHorizontalAndVerticalScroll>();
		scroll.sv_horizontal = drag.AddComponent<UIDragScrollView>();
		scroll.sv_horizontal.scrollView = pages;
		scroll.sv_vertical = drag.AddComponent<UIDragScrollView>();
		scroll.sv_vertical.scrollView = slides;

		// Landscape gets a slide size of 1920 and layer 8; portrait gets 1080 and layer 9. The two
		// layouts' profile containers and loading overlays therefore sit on different layers.
		ProfileTabs(root, profileLabel, pages, landscape ? 1920f : 1080f, landscape ? 8 : 9);

		B.Setting<Button_WeldabexSettings_LEDOnOff>("LEDOnOff", root, 1);
		B.Setting<Button_WeldabexSettings_AutoSwitch>("AutoSwitch", root, 1);
		B.Setting<Button_WeldabexSettings_Set_Default>("SetDefault", root, 1);
		B.Setting<Button_WeldabexSettings_LED_Effect>("LEDEffect", root, 4);
		B.Setting<Button_WeldabexSettings_LEDSpeed>("LEDSpeed", root, 3);
		Button_WeldabexSettings_LEDColors colors = B.Setting<Button_WeldabexSettings_LEDColors>("LEDColors", root, 0);
		// This expects the setting object to have a child named "ButtonLabel". If it does not,
		// Find returns null and the next call throws.
		colors.transform.Find("ButtonLabel").GetComponent<UILabel>().text = "LED Colors";
		colors.ambientSprite = B.Add<UISprite>("Ambient", colors.gameObject);
		colors.eventSprite = B.Add<UISprite>("Event", colors.gameObject);

		GameObject full = B.Add<handlerFullscreenPopUps>("Fullscreen", root).gameObject;
		PopUp_Fullscreen_ColorPicker picker = ColorPicker(full);
		// Pressing the LED colours button shows this layout's own picker. The picker's object is
		// then stored on m for this orientation.
		EventDelegate.Add(colors.DoOnPress, picker.show);
		if (landscape) m.colorPickerLandscape = picker.gameObject; else m.colorPickerPortrait = picker.gameObject;

		// Menu receives this layout's handler, so Manage hosts and Connection help open pop-ups in
		// the same orientation.
		Menu(root, h, slides);
		SettingsViews.Build(m, root, landscape);

		// CheckOrientation fades the layout root's children: each needs a widget or a panel.
		foreach (Transform part in root.transform)
			if (part.GetComponent<UIWidget>() == null && part.GetComponent<UIPanel>() == null) part.gameObject.AddComponent<UIPanel>();
		return root;
	}

	/// <summary>Profile tabs 1..5 and the loading overlay, both on the orientation's layer (the overlay filters by layer).</summary>
	static void ProfileTabs(GameObject root, UILabel label, UIScrollView pages, float slideSize, int layer) {
		// The layer is set only on the container object and the overlay, not on the tabs created
		// under them.
		Container_Profile_Toggle_Buttons c = B.Add<Container_Profile_Toggle_Buttons>("Profiles", root);
		c.isProfileButtonsContainer = true;
		c.gameObject.layer = layer;
		for (int n = 1; n <= 5; n++) {
			GameObject p = B.Obj("Profile" + n, c.gameObject);
			// The caption is a child, so button_profile_toggle.hide() hides it with the tab.
			B.Add<UILabel>("Caption", p).text = "Profile " + n;
			// The profile toggle id runs from 1 to 5.
			p.AddComponent<button_profile_toggle>().profile_toggle_id = n;
			Button_Toggle t = B.Tap<Button_Toggle>("Toggle_Button", p, null, null);
			// Gives "profile_toggle_01" up to "profile_toggle_05". The fixed "0" yields two digits
			// only because n stays at 9 or below.
			t.buttonID = "profile_toggle_0" + n;
			t.activeMarker = new Transform[] { B.Add<UISprite>("Marker", t.gameObject).transform };
			EffectScrollViewSwipe swipe = t.gameObject.AddComponent<EffectScrollViewSwipe>();
			// The tab marker is zero-based: Profile 1 is tab 0 and Profile 5 is tab 4.
			swipe.tabMarker = n - 1;
			swipe.dragPanel = pages;
			swipe.label = label;
			swipe.slideSize = slideSize;
			// Button_Toggle does not scroll the pages itself.
			EventDelegate.Add(t.DoOnPress, swipe.doThisOnClick);
			B.Add<UISprite>("Background", p);
		}

		loadingIndicator loading = B.Add<loadingIndicator>("Loading", root);
		loading.gameObject.layer = layer;
		loading.background = B.Add<UISprite>("Background", loading.gameObject);
		loading.spinner = B.Add<loadingSpinnerRotate>("Spinner", loading.gameObject);
		// An empty array, not null, so nothing is disabled through this list.
		loading.buttonsToDeactivate = new BoxCollider[0];
	}

	/// <summary>The colour picker: Container_Color_Picker → Presets/Custom/Flow → swatches, the two channel tabs and Close.</summary>
	static PopUp_Fullscreen_ColorPicker ColorPicker(GameObject parent) {
		PopUp_Fullscreen_ColorPicker p = B.Add<PopUp_Fullscreen_ColorPicker>("ColorPicker", parent);
		Container_Color_Picker ccp = B.Add<Container_Color_Picker>("Container_Color_Picker", p.gameObject);
		GameObject presets = B.Obj("Presets", ccp.gameObject), custom = B.Obj("Custom", ccp.gameObject), flow = B.Obj("Flow", ccp.gameObject);
		// "00" pads to two digits, so 7 becomes "07". Swatches 01 to 30 go to Presets and 31 to 42
		// (twelve) go to Custom.
		for (int i = 1; i <= 42; i++) Swatch(i.ToString("00"), i <= 30 ? presets : custom);
		// The three Flow swatches are named "100", "200" and "300", giving button IDs such as
		// "color_picker_100".
		foreach (string id in new string[] { "100", "200", "300" }) Swatch(id, flow);

		DependencyButton ambient = ChannelTab("Ambient", p.gameObject, ccp.showAmbientColors);
		DependencyButton ev = ChannelTab("Event", p.gameObject, ccp.showEventColors);
		// Each channel tab lists the other as its contrast dependency, and Ambient starts as the
		// activated tab.
		ambient.dependencyButtonsContrastBehaviour = new DependencyButton[] { ev };
		ev.dependencyButtonsContrastBehaviour = new DependencyButton[] { ambient };
		ambient.isActivated = true;
		// Close hides the whole picker pop-up.
		B.Tap<StandardButton>("Close", p.gameObject, "Close", p.hide);
		return p;
	}

	static void Swatch(string id, GameObject group) {
		Button_Color_Picker b = B.Tap<Button_Color_Picker>(id, group, null, null);
		// The ID repeats the swatch name, for example "color_picker_07".
		b.buttonID = "color_picker_" + id;
		foreach (string child in new string[] { "ActiveMarker", "Color", "ColorCustomBackground", "Background" })
			B.Add<UISprite>(child, b.gameObject);
	}

	// DependencyButton skips the base press (no DoOnPress), so the action hangs on a UIButton.
	static DependencyButton ChannelTab(string name, GameObject parent, EventDelegate.Callback action) {
		DependencyButton b = B.Tap<DependencyButton>(name, parent, name, null);
		// An empty array rather than null: no tab shares this tab's state.
		b.dependencyButtonsSameBehaviour = new DependencyButton[0];
		// The channel action runs on the added UIButton's onClick; DoOnPress is never used for it.
		EventDelegate.Add(b.gameObject.AddComponent<UIButton>().onClick, action);
		return b;
	}

	/// <summary>Menu entries, the three panels (connection, app settings, help) shown by alpha, and the slide navigation.</summary>
	static void Menu(GameObject root, PopUpHandler_StandAlone h, UIScrollView slides) {
		GameObject menu = B.Obj("Menu", root);
		GameObject panelRoot = B.Obj("Panels", root);
		UISprite connection = B.Add<UISprite>("Connection", panelRoot);
		UISprite app = B.Add<UISprite>("App", panelRoot);
		PopUp_Help help = B.Add<PopUp_Help>("Help", panelRoot);
		UISprite helpSprite = help.gameObject.AddComponent<UISprite>();
		// The Connection and App panels start fully transparent and appear only when open fades
		// them in. Help is shown and hidden through show and hide instead.
		connection.alpha = 0f;
		app.alpha = 0f;

		button_main_menu[] entries = { MenuEntry("Connection", menu), MenuEntry("App", menu) };
		UISprite[] panels = { connection, app };
		// open takes 0 for Connection, 1 for App, 2 for Help, and -1 (Back) to close everything.
		// For 2 or -1 no k matches, so both panels fade out and both entries go inactive. For
		// example, open(1) fades Connection to 0 and App to 1 over 0.2 s, activates entries[1] and
		// hides Help.
		System.Action<int> open = i => {
			for (int k = 0; k < panels.Length; k++) {
				TweenAlpha.Begin(panels[k].gameObject, 0.2f, k == i ? 1f : 0f);
				if (k == i) entries[k].SetActive(); else entries[k].SetInactive();
			}
			if (i == 2) help.show(); else help.hide();
		};
		EventDelegate.Add(entries[0].DoOnPress, () => open(0));
		EventDelegate.Add(entries[1].DoOnPress, () => open(1));
		B.Tap<button_help>("Help", menu, "Help", () => open(2));
		NavigationButton back = B.Tap<NavigationButton>("Back", menu, "Back", () => open(-1));
		back.activeMarker = B.Add<UISprite>("Marker", back.gameObject).transform;
		back.activeBackground = B.Add<UISprite>("Background", back.gameObject).transform;

		// The slide navigation gets the three panel sprites directly, including the sprite added
		// to the Help object.
		PopUp_SlideNavigation nav = B.Add<PopUp_SlideNavigation>("SlideNav", menu);
		nav.gameObject.AddComponent<UISprite>();
		nav.connectionSettings = connection;
		nav.appSettings = app;
		nav.help = helpSprite;
		string[] tabs = { "Settings", "Buttons" };
		for (int i = 0; i < tabs.Length; i++) {
			tabButton tab = B.Add<tabButton>(tabs[i], nav.gameObject);
			// NGUI hit-tests against colliders, so each tab needs a BoxCollider to receive
			// presses.
			tab.gameObject.AddComponent<BoxCollider>();
			tab.gameObject.AddComponent<UILabel>().text = tabs[i];
			// "Settings" is tab 0 and "Buttons" is tab 1. Both move this layout's vertical
			// "Slides" scroll view.
			tab.tabMarker = i;
			tab.dragPanel = slides;
		}

		// This button lives inside the Connection panel and opens the Manage hosts pop-up of this
		// layout's own handler.
		B.Tap<StandardButton>("ManageHosts", connection.gameObject, "Manage hosts", h.show_PopUp_ManageHosts);

		// These names make the paths "Panels/App/LockRotation", "Panels/App/StatusBar" and
		// "Panels/App/AutoConnect" that Build mirrors. Hook adds a second onChange listener, which
		// runs after the check-box look update that Switch added.
		Switch<button_lockRotation>("LockRotation", app.gameObject, "Lock rotation").Hook((b, v) => b.toggledButtonTo(v));
		Switch<button_statusbarhidden>("StatusBar", app.gameObject, "Hide status bar").Hook((b, v) => b.toggledButtonTo(v));
		Switch<button_autoconnect>("AutoConnect", app.gameObject, "Auto connect").Hook((b, v) => b.toggledButtonTo(v));

		// The link buttons get no action here.
		B.Tap<Button_Link_Privacy_Policy>("Privacy", help.gameObject, "Privacy policy", null);
		B.Tap<Button_Link_Support_Website>("Support", help.gameObject, "Support website", null);
		B.Tap<Button_Link_Terms_of_use>("Terms", help.gameObject, "Terms of use", null);
		B.Tap<Button_Link_Video_Tutorials>("Videos", help.gameObject, "Video tutorials", null);
		B.Tap<button_webHelp>("WebHelp", help.gameObject, "Web help", null);
		B.Tap<Button_Link_Connection_Help>("ConnectionHelp", help.gameObject, "Connection help", h.show_PopUp_ConnectionHelp);
	}

	static button_main_menu MenuEntry(string name, GameObject menu) {
		button_main_menu b = B.Tap<button_main_menu>(name, menu, null, null);
		// Menu entries get an extra UIButton next to the class that Tap creates. The label shows
		// the entry's name, "Connection" or "App".
		b.gameObject.AddComponent<UIButton>();
		b.activeMarker = B.Add<UISprite>("Marker", b.gameObject);
		b.labelName = B.Add<UILabel>("Label", b.gameObject);
		b.labelName.text = name;
		b.markerColor = Color.white;
		b.symbol = B.Add<UISprite>("Symbol", b.gameObject);
		return b;
	}

	/// <summary>An app-settings switch: the class, UIToggle, collider and the check-box look with its "Checkbox" children.</summary>
	static T Switch<T>(string name, GameObject parent, string caption) where T : StandardButton {
		T b = B.Tap<T>(name, parent, caption, null);
		UIToggle toggle = b.gameObject.AddComponent<UIToggle>();
		behaviorSettingToggle look = b.gameObject.AddComponent<behaviorSettingToggle>();
		GameObject box = B.Obj("Checkbox", b.gameObject);
		foreach (string child in new string[] { "activeFrame", "normalFrame", "Background" }) B.Add<UISprite>(child, box);
		// In NGUI, UIToggle.current points to the toggle whose onChange is running, so the
		// listener reads the new value of that toggle.
		EventDelegate.Add(toggle.onChange, () => look.toggledButtonTo(UIToggle.current.value));
		return b;
	}

	/// <summary>
	/// An extension method, usable because the class is static. It needs a UIToggle on b, so it
	/// fits only objects built by Switch; on any other object GetComponent gives null and .onChange
	/// throws.
	/// </summary>
	static void Hook<T>(this T b, System.Action<T, bool> toggled) where T : StandardButton {
		EventDelegate.Add(b.GetComponent<UIToggle>().onChange, () => toggled(b, UIToggle.current.value));
	}

	/// <summary>A pop-up handler root with its ten pop-ups (hidden), their messages and buttons.</summary>
	static PopUpHandler_StandAlone Handler(string name) {
		// The handler is created without a parent. Every pop-up below is made by PopUp, so each
		// starts inactive with a "Message" label.
		PopUpHandler_StandAlone h = B.Add<PopUpHandler_StandAlone>(name);
		GameObject r = h.gameObject;

		PopUp_SwitchHost switchHost = PopUp<PopUp_SwitchHost>("SwitchHost", r, "Do you want to connect to the selected host? The current connection will be terminated.");
		B.Tap<StandardButton>("Yes", switchHost.gameObject, "Yes", h.pressed_Yes);
		B.Tap<Button_Cancel>("Cancel", switchHost.gameObject, "Cancel", h.pressed_Cancel);
		// The handler keeps a reference to each pop-up in its own field, as here and below.
		h.transformPopUpSwitchHost = switchHost;

		PopUp_AccessDenied denied = PopUp<PopUp_AccessDenied>("AccessDenied", r, "Access denied. The pairing was refused on the host computer.");
		// Like several buttons below, Okay calls the handler's method and then hides its own
		// pop-up directly.
		B.Tap<Button_OKAY>("Okay", denied.gameObject, "Okay", () => { h.pressed_Okay(); denied.hide(); });
		// Help goes through pressed_Help; the DoOnPressHelp listener added at the end opens the
		// connection guide.
		B.Tap<StandardButton>("Help", denied.gameObject, "Help", h.pressed_Help);
		h.transformPopUpAccesDenied = denied;

		PopUp_ConfirmPairing pairing = PopUp<PopUp_ConfirmPairing>("ConfirmPairing", r, "Please confirm the pairing on your PC.");
		B.Tap<StandardButton>("Back", pairing.gameObject, "Back", () => { h.pressed_Back(); pairing.hide(); });
		h.transformPopUpConfirmPairing = pairing;

		PopUp_ConnectionError error = PopUp<PopUp_ConnectionError>("ConnectionError", r, "Cannot connect to selected host computer. Please read connection help for assistance.");
		// A Disconnected message shown after it takes the handler's layout, so Cancel hides its own pop-up too.
		B.Tap<Button_Cancel>("Cancel", error.gameObject, "Cancel", () => { h.pressed_Cancel(); error.hide(); });
		// "Please read connection help": the Disconnected message that follows when a pairing ends takes the handler's
		// layout, so this one opens the guide itself.
		B.Tap<Button_Link_Connection_Help>("Help", error.gameObject, "Help", () => { h.hideAll(); h.show_PopUp_ConnectionHelp(); });
		h.transformPopUpConnectionError = error;

		PopUp_ManageHosts hosts = PopUp<PopUp_ManageHosts>("ManageHosts", r, "Manage hosts");
		button_connect connect = B.Tap<button_connect>("Connect", hosts.gameObject, null, null);
		B.Add<UISprite>("Icon", connect.gameObject);
		B.Add<UILabel>("Label", connect.gameObject).text = "Connect";
		// Adding a host closes every open pop-up first, then opens the manual add-host pop-up.
		button_adddelete_host add = B.Tap<button_adddelete_host>("AddHost", hosts.gameObject, null, () => { h.hideAll(); h.show_PopUp_AddHostManually(); });
		add.Name = B.Add<UILabel>("Name", add.gameObject);
		add.Name.text = "Add host";
		add.IP = B.Add<UILabel>("IP", add.gameObject);
		// removes the host chosen in the list from the list and the saved hosts; a connection to it ends.
		B.Tap<button_delete_host>("DeleteHost", hosts.gameObject, "Delete host", () => {
			// Reads the host chosen in the list when the button is pressed. All pop-ups close even
			// when none was chosen.
			ActiveServer chosen = SwarmApp_NetworkManager.instance.getCurrentServerRequestedToConnect();
			h.hideAll();
			if (chosen == null) return;
			// The TCP connection is stopped before the server is removed from the list.
			if (chosen.serverConnected) SwarmApp_NetworkManager.instance.stopTCPConnection();
			NETWORK_GLOBALS.serverList.RemoveServer(chosen.serverID);
			// Saves the list after the removal.
			SW_XML_Maker.saveDataXML();
		});
		B.Tap<Button_Cancel>("Cancel", hosts.gameObject, "Cancel", h.pressed_Cancel);
		h.transformPopUpManageHosts = hosts;

		PopUp_Message_Connected connected = PopUp<PopUp_Message_Connected>("Connected", r, "Connected.");
		B.Tap<Button_OKAY>("Okay", connected.gameObject, "Okay", () => { h.pressed_Okay(); connected.hide(); });
		h.transformPopUpMessageConnected = connected;

		PopUp_Message_Disconnected disconnected = PopUp<PopUp_Message_Disconnected>("Disconnected", r, "Disconnected.");
		B.Tap<Button_OKAY>("Okay", disconnected.gameObject, "Okay", () => { h.pressed_Okay(); disconnected.hide(); });
		h.transformPopUpMessageDisconnected = disconnected;

		// Input: `send /PopUps.../AddHost sendInput 127.0.0.2`.
		PopUp_AddHostManually addHost = PopUp<PopUp_AddHostManually>("AddHost", r, "Enter the IP address of your PC.");
		addHost.ipField = B.Add<UILabel>("IP", addHost.gameObject);
		B.Tap<Button_Cancel>("Cancel", addHost.gameObject, "Cancel", () => { h.pressed_Cancel(); addHost.hide(); });
		h.transformPopUpAddHostManually = addHost;

		PopUp_ConnectionGuide guide = PopUp<PopUp_ConnectionGuide>("ConnectionHelp", r, "Start the server on your PC. Phone and PC must be in the same network.");
		B.Tap<Button_OKAY>("Okay", guide.gameObject, "Okay", () => { h.pressed_Okay(); guide.hide(); });
		h.transformPopUpConnectionHelp = guide;

		PopUp_OOPS oops = PopUp<PopUp_OOPS>("OOPS", r, "OOPS! No mouse found. Please plug the mouse into your PC.");
		// Try again gets no action here.
		B.Tap<button_tryAgain>("TryAgain", oops.gameObject, "Try again", null);
		h.transformPopUpOOPS = oops;

		// NGUI runs EventDelegate lists in the order they were added, so hideAll runs before the
		// connection start below.
		EventDelegate.Add(h.DoOnPressYes, h.hideAll);
		// Switch host: Yes pairs with the host chosen in the list, which ends the current pairing.
		EventDelegate.Add(h.DoOnPressYes, () => SwarmApp_NetworkManager.instance.startTCPConnection(SwarmApp_NetworkManager.instance.getCurrentServerRequestedToConnect().serverID));
		EventDelegate.Add(h.DoOnPressHelp, h.show_PopUp_ConnectionHelp);
		return h;
	}

	/// <summary>
	/// Every pop-up gets its message label and is then deactivated. The caller adds its buttons
	/// after this, to the already hidden pop-up.
	/// </summary>
	static T PopUp<T>(string name, GameObject parent, string message) where T : StandardPopUp {
		T p = B.Add<T>(name, parent);
		B.Add<UILabel>("Message", p.gameObject).text = message;
		p.gameObject.SetActive(false);
		return p;
	}
}
