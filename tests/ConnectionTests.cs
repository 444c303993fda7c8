/*
 * Drives the whole app through an App harness against MouseServer instances on loopback addresses,
 * checking discovery, pairing, connection errors, disconnection, hosts added by address, host
 * management in settings and the stored auto-connect flag. Each test builds its App in a using
 * block so it is disposed at the end. Tests of what survives a restart keep app.dataPath and start
 * a second App on it. Screens are read through the text of app.Do("show") or through app.Shows,
 * and app.Shows and app.RunUntil return whether their condition came true, so every wait is
 * asserted.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ConnectionTests {
	[Fact]
	public void FindServers_ListsEachByNameAndAddress_DropsOneThatStops_FollowsARename() {
		using (App app = new App()) {
			MouseServer one = app.Server("PC One", 2), two = app.Server("PC Two", 3);
			string entry = "/Canvas/ServerList/TouchArea/";
			// The first check waits for discovery; after it one snapshot of the screen is enough
			// for the other list lines.
			Assert.True(app.Shows(entry + one.id + "/pc_name: PC One"));
			string screen = app.Do("show");
			Assert.Contains(entry + one.id + "/ip_address: 127.0.0.2", screen);
			Assert.Contains(entry + two.id + "/pc_name: PC Two", screen);

			// A rename of a running server must reach its existing entry, with non-ASCII text and
			// a backslash kept.
			two.name = "Büro C:\\Games";
			Assert.True(app.Shows(entry + two.id + "/pc_name: Büro C:\\Games"));
			// a server that sends its backslash as it is: the name stays as it is
			Assert.Equal("C:\\Games", popup_serverlist.getFormattedText("C:\\Games"));
			one.Stop();
			// The stopped server is polled for until its id is gone from the whole screen text,
			// not just from one line.
			Assert.True(app.RunUntil(() => !app.Do("show").Contains(one.id), 20));
		}
	}

	[Fact]
	public void ConnectAndPair_ConfirmPairingUntilTheServerAnswers_ThenConnectingAndSwarmApp() {
		using (App app = new App()) {
			// In "ask" mode the server holds the pairing request until answer is called, and
			// askPending shows that the request arrived.
			MouseServer one = app.Server("PC One", 2, "ask");
			TapEntry(app, one);
			Assert.True(app.Shows("/Canvas/ConfirmPairing/Text: Please confirm the pairing on your PC."));
			Assert.True(one.askPending);
			one.answer(true);
			// the loading text says so before the main scene loads
			Assert.True(app.Shows("/Canvas/ConfirmPairing/Connecting: CONNECTING"));
			Assert.True(app.RunUntil(() => Player.LoadedLevelName == "SwarmApp"));
		}
	}

	[Fact]
	public void ConnectAndPair_DeniedShowsAccessDenied_AServerGoneShowsTheConnectionError() {
		using (App app = new App()) {
			// In "deny" mode the server refuses the pairing.
			MouseServer denying = app.Server("PC Two", 3, "deny");
			TapEntry(app, denying);
			Assert.True(app.Shows("/Canvas/AccessDenied/Text: Access denied."));

			MouseServer gone = app.Server("PC One", 2);
			// The entry must be listed before the server stops, so the tap hits a listed server
			// that no longer answers.
			Assert.True(app.RunUntil(() => GameObject.Find("/Canvas/ServerList/TouchArea/" + gone.id) != null));
			gone.Stop();
			TapEntry(app, gone);
			Assert.True(app.Shows("/Canvas/ConnectionError/Text: Cannot connect to the server."));
			// A failed connection leaves the app on the "Start" scene.
			Assert.Equal("Start", Player.LoadedLevelName);
		}
	}

	[Fact]
	public void ConnectAndPair_TheServerStoppingShowsDisconnected_AndTheSettingsGoBackToTheirDefaults() {
		using (App app = new App()) {
			MouseServer one = app.Server("PC One", 2);
			app.OpenSettings(one);
			Assert.True(app.Shows("/Landscape/Profile/Label: Profile 1: Desktop"));
			// Arriving in settings already connected must not raise the Connected pop-up.
			Assert.DoesNotContain("popup /PopUpsLandscape/Connected", app.Do("show"));
			one.Stop();
			Assert.True(app.Shows("popup /PopUpsLandscape/Disconnected"));
			// After the drop the settings fall back to defaults: DPI 200, no profile, LED Off,
			// Blank buttons and no second profile tab.
			Assert.True(app.Shows("/Landscape/DPISwitcher/MainLabel: 200"));
			string screen = app.Do("show");
			Assert.Contains("/Landscape/Profile/Label: Not connected to a Swarm Server.", screen);
			Assert.Contains("/Landscape/LEDOnOff/ButtonLabel: LED Off", screen);
			Assert.Contains("/Landscape/TopView/Container - Top Buttons/Container Buttons/Button1: Blank", screen);
			Assert.Contains("/Landscape/SideView/PopUpLabel: - Blank -", screen);
			Assert.DoesNotContain("/Landscape/Profiles/Profile2/", screen);
		}
	}

	[Fact]
	public void AddHostByAddress_OnTheStartScreenAndInSettings_AnUnlistedServerConnects_NoServerThereIsAnError_NotAnAddressIsRefused() {
		using (App app = new App()) {
			// the start screen's list has its own entry for it (no settings manager there)
			Assert.True(app.Shows("/Canvas/ServerList/TouchArea/server_manual/pc_name: Add host"));
			// Text that is not an address is refused on the spot, and no connection is tried.
			app.Do("tap /Canvas/ServerList/TouchArea/server_manual");
			app.Do("send /Canvas/AddHost sendInput abc");
			Assert.Contains("/Canvas/AddHost/IP: Not a valid IP-Address.", app.Do("show"));
			app.Do("send /Canvas/AddHost sendInput 127.0.0.9");
			Assert.True(app.Shows("/Canvas/ConnectionError/Text: Cannot connect to the server."));
			// listed without an id until it times out; the host lists skip it
			Assert.True(app.RunUntil(() => SwarmApp_NetworkManager.instance.getAvailableServer().Exists(s => s.serverID.Length == 0)));

			// not discovered yet; the server added by address takes the id of its answer
			MouseServer two = app.Server("PC Two", 3);
			app.Do("tap /Canvas/ServerList/TouchArea/server_manual");
			// PC Two has not been discovered yet, so it is reached only through the typed address.
			app.Do("send /Canvas/AddHost sendInput 127.0.0.3");
			Assert.True(app.RunUntil(() => Player.LoadedLevelName == "SwarmApp"));
			// The connected entry's id must come from the server's answer, not from the address
			// that was typed.
			Assert.True(app.RunUntil(() => NETWORK_GLOBALS.serverList.findServerConnected()?.idServer == two.id));
			app.Do("tap /GUICanvas/WeldabexSettingsButton");
			Assert.True(app.Shows("/Landscape/Profile/Label: Profile 1: Desktop"));

			// no server there: the error, and the connection to PC Two is given up for it
			app.Do("tap /Landscape/Panels/Connection/ManageHosts");
			// Adding the silent address from settings drops the pairing with PC Two.
			app.Do("tap /PopUpsLandscape/ManageHosts/AddHost");
			app.Do("send /PopUpsLandscape/AddHost sendInput 127.0.0.9");
			Assert.True(app.Shows("popup /PopUpsLandscape/Disconnected"));
			Assert.True(app.Shows("/Landscape/Profile/Label: Not connected to a Swarm Server."));
			Assert.Contains("popup /PopUpsLandscape/ConnectionError", app.Do("show"));
			// Cancel closes the error although the Disconnected message came after it
			app.Do("tap /PopUpsLandscape/ConnectionError/Cancel");
			Assert.DoesNotContain("popup /PopUpsLandscape/ConnectionError", app.Do("show"));

			// Adding a running server from settings connects to it, and its profile appears.
			MouseServer one = app.Server("PC One", 2);
			app.Do("tap /Landscape/Panels/Connection/ManageHosts");
			app.Do("tap /PopUpsLandscape/ManageHosts/AddHost");
			app.Do("send /PopUpsLandscape/AddHost sendInput 127.0.0.2");
			Assert.True(app.Shows("popup /PopUpsLandscape/Connected"));
			Assert.True(app.Shows("/Landscape/Profile/Label: Profile 1: Desktop", 3));
			Assert.True(app.RunUntil(() => NETWORK_GLOBALS.serverList.findServerConnected()?.idServer == one.id));
		}
	}

	[Fact]
	public void HostsInSettings_OneEntryPerServer_ConnectedHighlighted_SwitchAsksFirst_DeleteForgets_ConnectConnects() {
		// These are declared outside both using blocks because the second App must see the first
		// one's data and ids.
		string data;
		MouseServer one, two;
		using (App app = new App()) {
			data = app.dataPath;
			one = app.Server("PC One", 2);
			two = app.Server("PC Two", 3);
			app.OpenSettings(one);
			app.Do("tap /Landscape/Menu/Connection");
			string hosts = "/Landscape/Panels/Connection/Hosts/Grid/";
			Assert.True(app.Shows(hosts + two.id + "/Name: PC Two"));
			// The trailing newline pins the match to the entry's own line and not to a child path
			// such as its Name or IP.
			Assert.True(app.Shows("active " + hosts + one.id + "\n"));
			string screen = app.Do("show");
			Assert.Contains(hosts + one.id + "/Name: PC One", screen);
			Assert.Contains(hosts + one.id + "/IP: 127.0.0.2", screen);
			Assert.Contains(hosts + two.id + "/IP: 127.0.0.3", screen);
			Assert.DoesNotContain("active " + hosts + two.id, screen);

			// another host while paired asks first; Cancel keeps the pairing, Yes switches
			app.Do("tap " + hosts + two.id);
			Assert.Contains("popup /PopUpsLandscape/SwitchHost", app.Do("show"));
			app.Do("tap /PopUpsLandscape/SwitchHost/Cancel");
			Assert.DoesNotContain("popup /PopUpsLandscape/SwitchHost", app.Do("show"));
			Assert.Equal(one.id, SwarmApp_NetworkManager.instance.getCurrentServerConnectedTo().serverID);
			app.Do("tap " + hosts + two.id);
			app.Do("tap /PopUpsLandscape/SwitchHost/Yes");
			Assert.True(app.Shows("popup /PopUpsLandscape/Connected"));
			Assert.True(app.Shows("active " + hosts + two.id + "\n"));

			// the connected host opens Manage hosts: Delete ends the pairing and forgets the host
			app.Do("tap " + hosts + two.id);
			app.Do("tap /PopUpsLandscape/ManageHosts/DeleteHost");
			Assert.True(app.Shows("popup /PopUpsLandscape/Disconnected"));
			// Once unpaired, tapping a saved host opens Manage hosts with Connect enabled.
			app.Do("tap " + hosts + one.id);
			Assert.True(app.Shows("active /PopUpsLandscape/ManageHosts/Connect"));
			app.Do("tap /PopUpsLandscape/ManageHosts/Connect");
			Assert.True(app.Shows("active " + hosts + one.id + "\n"));
		}
		// after a restart only the saved PC One is known, so auto-connect cannot choose PC Two
		using (App app = new App(data)) {
			// After Delete only PC One is saved, so the restarted app knows PC Two by no id at
			// all.
			Assert.True(app.RunUntil(() => Player.LoadedLevelName == "Start"));
			Assert.NotNull(NETWORK_GLOBALS.serverList.findServerById(one.id));
			Assert.Null(NETWORK_GLOBALS.serverList.findServerById(two.id));
		}
	}

	[Fact]
	public void AutoConnect_OnAtFirstStart_KeptOverARestart_ConnectsByItself_OffIsKeptToo() {
		string data;
		using (App app = new App()) {
			data = app.dataPath;
			// Nothing is stored yet, so the switch shows its first-start value.
			app.OpenSettings(app.Server("PC One", 2));
			app.Do("tap /Landscape/Menu/App");
			// both orientations' switches agree on the first start, and that is what is stored
			Assert.True(app.Shows("toggle /Landscape/Panels/App/AutoConnect: on"));
			Assert.True(NETWORK_GLOBALS.serverList.autoConnect);
		}
		// the saved server answers from a new address: one entry for it, connected there (and back at .2 below)
		using (App app = new App(data)) {
			// The saved server now answers on .3; auto-connect must still find it by id and reach
			// "SwarmApp".
			app.Server("PC One", 3);
			Assert.True(app.RunUntil(() => Player.LoadedLevelName == "SwarmApp"));
			app.Do("tap /GUICanvas/WeldabexSettingsButton");
			Assert.True(app.RunUntil(() => Player.LoadedLevelName == "Weldabex Settings"));
			app.Do("tap /Landscape/Menu/App");
			Assert.True(app.Shows("toggle /Landscape/Panels/App/AutoConnect: on"));
			// Turning the switch off here is what the third start must keep.
			app.Do("tap /Landscape/Panels/App/AutoConnect");
		}
		using (App app = new App(data)) {
			MouseServer one = app.Server("PC One", 2);
			Assert.True(app.RunUntil(() => GameObject.Find("/Canvas/ServerList/TouchArea/" + one.id) != null));
			// With auto-connect off, the listed server stays unconnected after a further second;
			// status 0 is not the 1 a connection reports.
			app.Run(1);
			Assert.Equal(0, SwarmApp_NetworkManager.instance.getConnectionStatus());
			app.OpenSettings(one);
			app.Do("tap /Landscape/Menu/App");
			Assert.True(app.Shows("toggle /Landscape/Panels/App/AutoConnect: off"));
		}
	}

	[Fact]
	public void SavedData_AnUnreadableFileGivesNoSavedServersAndNoAutoConnect() {
		string data = Directory.CreateTempSubdirectory("swarm").FullName;
		// The ip attribute holds no valid address, so the whole file is rejected: autoConnect="1"
		// is ignored and no server is loaded.
		File.WriteAllText(Path.Combine(data, "network_data.xml"), "<data autoConnect=\"1\"><server id=\"x\" name=\"PC\" ip=\"no address\" /></data>");
		using (App app = new App(data)) {
			Assert.True(app.RunUntil(() => Player.LoadedLevelName == "Start"));
			Assert.False(NETWORK_GLOBALS.serverList.autoConnect);
			Assert.Equal(0, NETWORK_GLOBALS.serverList.Count);
		}
	}

	/// <summary>
	/// Waits for the server's list entry to exist, so the tap is not lost on a list that is still
	/// filling.
	/// </summary>
	static void TapEntry(App app, MouseServer server) {
		string entry = "/Canvas/ServerList/TouchArea/" + server.id;
		Assert.True(app.RunUntil(() => GameObject.Find(entry) != null));
		app.Do("tap " + entry);
	}
}
