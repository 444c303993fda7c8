/*
 * Exercises the mouse-settings scene against MouseServer instances whose state is an XML document,
 * read back through Doc after each action. Each test opens the scene with app.OpenSettings and
 * acts through taps and sends, or through direct calls on the scene's components. It then waits
 * with RunUntil until the server's document or the UI holds the expected value. The path constants
 * name landscape objects, and the portrait layout is checked where both layouts must agree.
 * Helpers wrap the tap-and-wait cycle, slider drags, raw UICamera events, component lookup,
 * document queries and sprite colours as hex text.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>The mouse-settings jobs in the "Weldabex Settings" scene, each against a stand-in server.</summary>
public class MouseSettingsTests {
	const string L = "/Landscape";
	/// <summary>
	/// Top and Picker end in "/" so that child names can be appended directly.
	/// </summary>
	const string Top = L + "/TopView/Container - Top Buttons/Container Buttons/";
	const string Picker = L + "/Fullscreen/ColorPicker/";
	const string Dpi = L + "/DPI/PopUp/";

	[Fact]
	public void ShowSettings_FromTheDocument_OopsWhileUnplugged_FirstStartStored() {
		using (App app = new App()) {
			// The server starts from an edited copy of mouse.xml in the app's data folder, with
			// non-ASCII names and a backslash, and it starts unplugged.
			string data = Path.Combine(app.dataPath, "mouse.xml");
			File.WriteAllText(data, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "mouse.xml")).Replace("Desktop", "Büro C:\\Games").Replace("Push to Talk", "Drücken zum Sprechen"));
			MouseServer server = app.Server("PC One", 2, unplugged: true, data: data);
			server.apply("SettingsGeneral_setActiveProfile|0");	// the document reports no profile
			// The first-start flag is still 0 before the scene opens; the end of the test reads it
			// as 1 in the saved prefs file.
			Assert.Equal(0, PlayerPrefs.GetInt("FIRST_START_EVER"));
			app.OpenSettings(server);
			// Manage hosts, opened before the OOPS pop-up, still closes on Cancel after it
			app.Do("tap /Landscape/Panels/Connection/ManageHosts");
			Assert.True(app.Shows("popup /PopUpsLandscape/OOPS"));
			// Profile 0 reported selects profile 1.
			Assert.True(app.RunUntil(() => Doc(server, "settings/current_profile") == 1));
			// Plugging the mouse back in must clear the OOPS pop-up by itself.
			server.plug(true);
			Assert.True(app.RunUntil(() => !app.Do("show").Contains("OOPS")));
			app.Do("tap /PopUpsLandscape/ManageHosts/Cancel");
			Assert.DoesNotContain("popup /PopUpsLandscape/ManageHosts", app.Do("show"));

			string screen = app.Do("show");
			Assert.Contains(L + "/Profile/Label: Profile 1: Büro C:\\Games", screen);
			Assert.Equal("C:\\Games", ManagerWeldabexSettings.getFormattedText("C:\\Games"));	// sent as it is
			Assert.Contains(L + "/Profile/Marker1: Default", screen);
			Assert.Contains(L + "/LEDOnOff/ButtonLabel: LED On", screen);
			Assert.Contains(L + "/LEDEffect/ButtonLabel: Breathing", screen);
			// Speed, auto-switch and default state are read from the button components, because
			// their state shows in no label.
			Assert.Equal(2, Find<Button_WeldabexSettings_LEDSpeed>(L + "/LEDSpeed").currentToggle);
			Assert.False(Find<Button_WeldabexSettings_AutoSwitch>(L + "/AutoSwitch").currentSingleToggle);
			Assert.True(Find<Button_WeldabexSettings_Set_Default>(L + "/SetDefault").currentSingleToggle);
			Button_WeldabexSettings_LEDColors colors = Find<Button_WeldabexSettings_LEDColors>(L + "/LEDColors");
			Assert.Equal("FFCC00", Hex(colors.ambientSprite));	// preset item 4 = swatch 05
			Assert.Equal("FFFF00", Hex(colors.eventSprite));	// custom colour 2
			Assert.Contains(L + "/DPISwitcher/MainLabel: 1600", screen);
			Assert.Contains(Top + "Button1: Left Click", screen);
			Assert.Contains(Top + "Button8: Easy Shift", screen);
			Assert.Contains(L + "/SideView/Buttons/Drawn/Button(Clone): Drücken zum Sprechen", screen);
			// Opening the scene stores FIRST_START_EVER as 1 in PlayerPrefs.json under the data
			// path.
			Assert.Contains("\"FIRST_START_EVER\":1", File.ReadAllText(Path.Combine(app.dataPath, "PlayerPrefs.json")));
		}
	}

	[Fact]
	public void OpenedAfterTheServerQuit_TheSettingsShowTheirDefaults() {
		using (App app = new App()) {
			MouseServer server = app.Server("PC One", 2);
			// The server quits after the app reaches "SwarmApp", and the settings are opened only
			// once the status is no longer the connected value 1.
			app.ToSwarmApp(server);
			server.Stop();
			Assert.True(app.RunUntil(() => SwarmApp_NetworkManager.instance.getConnectionStatus() != 1));
			app.Do("tap /GUICanvas/WeldabexSettingsButton");
			Assert.True(app.Shows(L + "/Profile/Label: Not connected to a Swarm Server."));
		}
	}

	[Fact]
	public void SwitchProfile_TheSceneKeepsIt_AsManyTabsAsProfiles_TapSendsBehindTheOverlay_BothLayoutsFollow() {
		// The edited document has three profiles with the third, named MMO, current. This server
		// is not made through app, so the finally block has to stop it.
		MouseServer server = EditedServer("PC Three", 4, xml => xml.Replace("<profile_count>5<", "<profile_count>3<")
			.Replace("<current_profile>1<", "<current_profile>3<").Replace(">Desktop</current_profile_name>", ">MMO</current_profile_name>"));
		try {
			using (App app = new App()) {
				app.OpenSettings(server);
				Assert.True(app.Shows(L + "/Profile/Label: Profile 3: MMO"));
				string tab = L + "/Profiles/Profile";
				// Tabs 4 and 5 must vanish, and the loading overlay must be gone, before the
				// screen is read.
				Assert.True(app.RunUntil(() => GameObject.Find(tab + "4/Toggle_Button") == null && GameObject.Find(L + "/Loading/Background") == null));
				string screen = app.Do("show");
				Assert.Contains(L + "/Profile/Label: Profile 3: MMO", screen);
				Assert.Equal(3, Doc(server, "settings/current_profile"));
				Assert.Contains(tab + "3/Caption: Profile 3", screen);
				Assert.DoesNotContain(tab + "4/", screen);
				Assert.DoesNotContain(tab + "5/", screen);
				// Both layouts' profile pages show the mouse's profile.
				Assert.True(app.RunUntil(() => Page(L) == -2 * 1920f && Page("/Portrait") == -2 * 1080f));

				app.Do("tap " + tab + "2/Toggle_Button");
				// The overlay appears in the same step as the tap, before the server answers.
				Assert.NotNull(GameObject.Find(L + "/Loading/Background"));
				Assert.True(app.RunUntil(() => Doc(server, "settings/current_profile") == 2));
				Assert.True(app.Shows(L + "/Profile/Label: Profile 2: Gaming"));
				Assert.True(Find<Button_Toggle>("/Portrait/Profiles/Profile2/Toggle_Button").isActivated);
				// The portrait layout follows the landscape tap: Toggle active, page at -1080 for
				// profile 2, and the label updated.
				Assert.True(app.RunUntil(() => Page("/Portrait") == -1080f && Find<UILabel>("/Portrait/Profile/Label").text == "Profile 2: Gaming"));
				Assert.True(app.RunUntil(() => GameObject.Find(L + "/Loading/Background") == null, 3));
				// Before the mouse answers, the other layout shows the tab's name as last reported.
				app.Do("tap " + tab + "3/Toggle_Button");
				Assert.Equal("Profile 3: MMO", Find<UILabel>("/Portrait/Profile/Label").text);
			}
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void LedAndProfileSwitches_EachTapChangesTheDocument_RefreshShowsIt() {
		using (App app = new App()) {
			MouseServer server = app.Server("PC One", 2);
			app.OpenSettings(server);
			Assert.True(app.Shows(L + "/LEDEffect/ButtonLabel: Breathing"));

			// Each call taps once and waits for the document, so the sequence traces each cycle.
			TapUntil(app, server, "LEDOnOff", "settings/led_on", 0);
			Assert.True(app.Shows(L + "/LEDOnOff/ButtonLabel: LED Off"));
			// The LED effect starts at 3 (Breathing) and goes 3, 4, then wraps to 1 (Fully Lit).
			TapUntil(app, server, "LEDEffect", "settings/led_effect", 4);
			TapUntil(app, server, "LEDEffect", "settings/led_effect", 1);
			Assert.True(app.Shows(L + "/LEDEffect/ButtonLabel: Fully Lit"));
			// The speed starts at 2 and goes 3, then wraps to 1.
			TapUntil(app, server, "LEDSpeed", "settings/led_speed", 3);
			TapUntil(app, server, "LEDSpeed", "settings/led_speed", 1);
			TapUntil(app, server, "AutoSwitch", "settings/autoswitch", 1);
			// Clearing the default profile removes the Default marker, and setting it again
			// restores the marker.
			TapUntil(app, server, "SetDefault", "settings/default_profile", 0);
			Assert.True(app.RunUntil(() => !app.Do("show").Contains("Marker1: Default")));
			TapUntil(app, server, "SetDefault", "settings/default_profile", 1);
			Assert.True(app.Shows(L + "/Profile/Marker1: Default"));

			// The portrait twins show what the refresh brought.
			Assert.True(app.RunUntil(() => Find<Button_WeldabexSettings_AutoSwitch>("/Portrait/AutoSwitch").currentSingleToggle
				&& Find<Button_WeldabexSettings_LEDSpeed>("/Portrait/LEDSpeed").currentToggle == 1
				&& Find<Button_WeldabexSettings_LED_Effect>("/Portrait/LEDEffect").buttonLabel.text == "Fully Lit"
				&& !Find<Button_WeldabexSettings_LEDOnOff>("/Portrait/LEDOnOff").currentSingleToggle));
		}
	}

	[Fact]
	public void LedColours_PresetCustomAndFlow_ReachTheServer_ButtonShowsTheAnswer() {
		using (App app = new App()) {
			MouseServer server = app.Server("PC One", 2);
			app.OpenSettings(server);
			Assert.True(app.Shows(L + "/Profile/Label: Profile 1: Desktop"));
			Button_WeldabexSettings_LEDColors colors = Find<Button_WeldabexSettings_LEDColors>(L + "/LEDColors");
			app.Do("tap " + L + "/LEDColors");
			Assert.Contains("popup " + Picker.TrimEnd('/'), app.Do("show"));

			// Preset swatch 07 is stored as item 6, and the button's ambient sprite takes the
			// colour of the answer.
			app.Do("tap " + Picker + "Container_Color_Picker/Presets/07");
			Assert.True(app.RunUntil(() => Doc(server, "colorPicker/color_ambient_preset_item") == 6));
			Assert.True(app.RunUntil(() => Hex(colors.ambientSprite) == "CCFF00"));

			app.Do("tap " + Picker + "Event");
			// After switching to the Event channel, a custom swatch changes only the event colour,
			// and ambient keeps its preset.
			app.Do("tap " + Picker + "Container_Color_Picker/Custom/36");
			Assert.True(app.RunUntil(() => Doc(server, "colorPicker/color_event_custom_item") == 5));
			Assert.True(app.RunUntil(() => Hex(colors.eventSprite) == "0080FF"));
			Assert.Equal("CCFF00", Hex(colors.ambientSprite));

			// A flow effect runs on both channels.
			app.Do("tap " + Picker + "Container_Color_Picker/Flow/300");
			Assert.True(app.RunUntil(() => Doc(server, "colorPicker/effect_flow_fx") == 3));
			Assert.True(app.RunUntil(() => Hex(colors.ambientSprite) == "808080" && Hex(colors.eventSprite) == "808080"));
			Assert.Contains("active " + Picker + "Container_Color_Picker/Flow/300", app.Do("show"));

			app.Do("tap " + Picker + "Ambient");
			// Picking a preset on Ambient ends the flow effect (0), while event gets back its
			// custom colour.
			app.Do("tap " + Picker + "Container_Color_Picker/Presets/01");
			Assert.True(app.RunUntil(() => Doc(server, "colorPicker/effect_flow_fx") == 0 && Doc(server, "colorPicker/color_ambient_preset_item") == 0));
			Assert.True(app.RunUntil(() => Hex(colors.ambientSprite) == "FF0000" && Hex(colors.eventSprite) == "0080FF"));
		}
	}

	[Fact]
	public void Dpi_SwitcherCyclesEnabledSteps_PopUpSendsValuesAndSteps_SaveKeeps_CancelRestores() {
		using (App app = new App()) {
			MouseServer server = app.Server("PC One", 2);
			app.OpenSettings(server);
			Assert.True(app.Shows(L + "/DPISwitcher/MainLabel: 1600"));

			// Steps 1-4 are enabled, step 2 is active: 3, 4, then back to 1 and 2.
			foreach (int step in new int[] { 3, 4, 1 }) TapUntil(app, server, "DPISwitcher", "dpi/dpi_active", step);
			// Step 1's value is 800, so the switcher label reads 800 after wrapping.
			Assert.True(app.Shows(L + "/DPISwitcher/MainLabel: 800"));
			TapUntil(app, server, "DPISwitcher", "dpi/dpi_active", 2);

			// Cancel: the values the pop-up opened with come back, even after the refreshes in between.
			app.Do("tap " + L + "/DPISettings");
			// Slider step 1 writes dpi_value_0: the steps are numbered from 1, the document fields
			// from 0.
			Slide(app, 1, "0.4321");
			Assert.True(app.RunUntil(() => Doc(server, "dpi/dpi_value_0") == 5200));
			app.Do("tap " + Dpi + "Steps/Step03");
			Assert.True(app.RunUntil(() => Doc(server, "dpi/dpi_setting_2") == 0));
			// The path is quoted because it contains spaces; this Step04 sets the active step, not
			// its enabled state.
			app.Do("tap \"" + Dpi + "Container - DPI Slider/Step04\"");
			Assert.True(app.RunUntil(() => Doc(server, "dpi/dpi_active") == 4));
			WeldabexSettings_Getter getter = UnityEngine.Object.FindObjectOfType<WeldabexSettings_Getter>();
			// The scene's getter must hold the edits too, so Cancel has to restore them from the
			// values the pop-up opened with and not from the latest refresh.
			Assert.True(app.RunUntil(() => getter.getDPIValues()[0].dpiValue == 5200 && !getter.getDPIValues()[2].dpiSetting && getter.getActiveDPIButton() == 4));
			app.Do("tap " + Dpi + "Cancel");
			Assert.True(app.RunUntil(() => Doc(server, "dpi/dpi_value_0") == 800 && Doc(server, "dpi/dpi_setting_2") == 1 && Doc(server, "dpi/dpi_active") == 2));
			Assert.DoesNotContain("popup " + Dpi.TrimEnd('/'), app.Do("show"));

			// Save: the edits stay; the slider's floor is 200.
			app.Do("tap " + L + "/DPISettings");
			// Dragging step 2 to 0 gives the floor of 200, and Step05 is enabled in the same
			// pop-up session.
			Slide(app, 2, "0");
			app.Do("tap " + Dpi + "Steps/Step05");
			Assert.True(app.RunUntil(() => Doc(server, "dpi/dpi_value_1") == 200 && Doc(server, "dpi/dpi_setting_4") == 1));
			app.Do("tap " + Dpi + "Save");
			// A further second after Save must not roll the edits back.
			app.Run(1);
			Assert.Equal(200, Doc(server, "dpi/dpi_value_1"));
			Assert.Equal(1, Doc(server, "dpi/dpi_setting_4"));
			app.Do("tap " + L + "/DPISettings");
			// Reopening the pop-up shows the saved values.
			Assert.True(app.Shows(Dpi + "Steps/Step02/SliderLabel: 200"));
			Assert.Contains("toggle " + Dpi + "Steps/Step05: on", app.Do("show"));
		}
	}

	[Fact]
	public void ButtonViews_ShowTheNames_StandardAndEasyShift_ATapShowsItsName() {
		using (App app = new App()) {
			MouseServer server = app.Server("PC One", 2);
			app.OpenSettings(server);
			Assert.True(app.Shows(Top + "Button8: Easy Shift"));
			// Each document rebuilds the side view; its new buttons find their container when they start.
			app.Run(1);
			GameObject drawn = GameObject.Find(L + "/SideView/Buttons/Drawn");
			// Twelve entries, but those starting past cell 11 are not drawn: lengths 1,1,1,1,2,1,1,2,1,1 fill it.
			Assert.Equal(10, drawn.transform.childCount);
			// Child 6 is the seventh drawn entry, whose label is Blank.
			Assert.Equal("Blank", drawn.transform.GetChild(6).GetComponent<UILabel>().text);

			app.Do("tap " + Top + "Button3/Toggle_Button");
			string screen = app.Do("show");
			Assert.Contains(L + "/TopView/PopUpLabel: - Middle Click -", screen);
			Assert.Contains("active " + Top + "Button3/Toggle_Button", screen);
			Assert.DoesNotContain("active " + Top + "Button1/Toggle_Button", screen);

			// The drawn buttons all share the name "Button(Clone)", so the second one is reached
			// by index and tapped through raw events.
			Tap(drawn.transform.GetChild(1).Find("Toggle_Button").gameObject);
			Assert.Contains(L + "/SideView/PopUpLabel: - Back -", app.Do("show"));

			// Easy Shift is switched on in both views before the shifted names are read.
			app.Do("tap " + L + "/TopView/EasyShift");
			app.Do("tap " + L + "/SideView/EasyShift");
			screen = app.Do("show");
			Assert.Contains(Top + "Button2: Double Click", screen);
			Assert.Contains(L + "/SideView/Buttons/Drawn/Button(Clone): Select All", screen);
			app.Do("tap " + Top + "Button6/Toggle_Button");
			Assert.Contains(L + "/TopView/PopUpLabel: - Profile Up -", app.Do("show"));

			// Standard brings back the unshifted names, such as Right Click for button 2.
			app.Do("tap " + L + "/TopView/Standard");
			Assert.Contains(Top + "Button2: Right Click", app.Do("show"));
		}
	}

	[Fact]
	public void Setter_DropsValuesOutsideTheMouseRanges() {
		using (App app = new App()) {
			MouseServer server = app.Server("PC One", 2);
			app.OpenSettings(server);
			Assert.True(app.Shows(L + "/Profile/Label: Profile 1: Desktop"));
			WeldabexSettings_Setter setter = UnityEngine.Object.FindObjectOfType<WeldabexSettings_Setter>();
			// Each value lies outside its range: effect 5, speed 0, profile 6, DPI 100 and 12100,
			// active step 6, ambient effects 42 and 100.
			setter.setLEDEffect(5);
			setter.setLEDSpeed(0);
			setter.setCurrentProfile(6);
			setter.setDPISteps(1, 100);
			setter.setDPISteps(2, 12100);
			setter.setDPIActiveSelector(6);
			setter.setColorEffectAmbient(42);
			setter.setColorEffectAmbient(100);
			setter.setDPISteps(3, 12000);	// in range: once it arrives, the ones before it would have too
			Assert.True(app.RunUntil(() => Doc(server, "dpi/dpi_value_2") == 12000));
			// The document still holds its starting values, so every out-of-range call was
			// dropped.
			Assert.Equal(3, Doc(server, "settings/led_effect"));
			Assert.Equal(2, Doc(server, "settings/led_speed"));
			Assert.Equal(1, Doc(server, "settings/current_profile"));
			Assert.Equal(800, Doc(server, "dpi/dpi_value_0"));
			Assert.Equal(1600, Doc(server, "dpi/dpi_value_1"));
			Assert.Equal(2, Doc(server, "dpi/dpi_active"));
			Assert.Equal(0, Doc(server, "colorPicker/color_ambient_preset_or_custom"));
			Assert.Equal(0, Doc(server, "colorPicker/effect_flow_fx"));
		}
	}

	/// <summary>A stand-in server on 127.0.0.N whose starting document is mouse.xml changed by edit; the caller stops it.</summary>
	static MouseServer EditedServer(string name, int n, Func<string, string> edit) {
		// Each call gets its own temporary folder, so servers never share a document file.
		string file = Path.Combine(Directory.CreateTempSubdirectory("mouse").FullName, "mouse.xml");
		File.WriteAllText(file, edit(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "mouse.xml"))));
		MouseServer server = new MouseServer(name, IPAddress.Parse("127.0.0." + n), "accept", false, file);
		server.Start();
		return server;
	}

	/// <summary>Taps a settings button of the landscape layout until the server's document holds the value.</summary>
	static void TapUntil(App app, MouseServer server, string button, string path, int value) {
		app.Do("tap " + L + "/" + button);
		// The failure message names the button, path and value that were expected.
		Assert.True(app.RunUntil(() => Doc(server, path) == value), button + ": " + path + " is not " + value);
		// The app's refresh of that answer, so the next tap starts from it.
		app.Run(0.5);
	}

	/// <summary>Drags the DPI pop-up's slider of a step to a value (0-1) and lets the thumb go.</summary>
	static void Slide(App app, int step, string value) {
		string slider = Dpi + "Container - DPI Slider/Step0" + step;
		// The slider path is quoted because it contains spaces.
		app.Do("send \"" + slider + "\" onSliderValueChanged " + value);
		// The value reaches the server only after the thumb is released.
		app.Do("tap \"" + slider + "/Slider/Thumb\"");
	}

	/// <summary>Where a layout's profile pages stand.</summary>
	static float Page(string layout) {
		// The x offset of the layout's Pages object shows which profile page is in view.
		return GameObject.Find(layout + "/Pages").transform.localPosition.x;
	}

	/// <summary>
	/// Sends press, release and click in the order of a real tap, for objects that no path reaches.
	/// </summary>
	static void Tap(GameObject go) {
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnPress", false);
		UICamera.Notify(go, "OnClick", null);
	}

	static T Find<T>(string path) where T : Component {
		// GameObject.Find returns null for a missing path, so a wrong path fails here with a
		// NullReferenceException.
		return GameObject.Find(path).GetComponent<T>();
	}

	static int Doc(MouseServer server, string path) {
		// The document is parsed again on each call, so every read sees the server's current
		// state.
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(server.document());
		// A missing node gives null and fails the test at InnerText; a non-integer value makes
		// int.Parse throw.
		return int.Parse(doc.SelectSingleNode("/evvezo/products/weldabex/" + path).InnerText);
	}

	static string Hex(UISprite sprite) {
		Color32 c = sprite.color;
		// Alpha is dropped and each channel becomes two uppercase hex digits, so r 255, g 204, b 0
		// gives "FFCC00".
		return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
	}
}
