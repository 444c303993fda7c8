// Scene 0, the start screen: the persistent network root, the server list pop-up and the start screen's messages.
using UnityEngine;
using UnityEngine.UI;
using B = Build;

static class StartScene {
	public static void Build() {
		// Kept across scene loads by SwarmApp_NetworkManager's DontDestroyOnLoad; later scenes find it.
		GameObject network = B.Obj("NetworkManager");
		network.AddComponent<SW_NetworkManager>();
		network.AddComponent<SwarmApp_NetworkManager>();
		network.AddComponent<SW_Actions>();
		network.AddComponent<SW_Weldabex>();
		network.AddComponent<GlobalSettings>();

		// The list entry (a prefab in Unity): kept inactive outside the list, copied per server.
		GameObject entry = B.Obj("ServerEntry");
		entry.AddComponent<objectAndServerInfo>();
		entry.AddComponent<Button>();
		B.Add<Text>("pc_name", entry);
		B.Add<Text>("ip_address", entry);
		entry.SetActive(false);

		GameObject canvas = B.Obj("Canvas");
		canvas.AddComponent<Canvas>();
		popup_serverlist list = B.Add<popup_serverlist>("ServerList", canvas);
		list.touchArea = B.Obj("TouchArea", list.gameObject).transform;
		list.prefabServer = entry;

		// The list's own entry for a PC that discovery does not find; input: `send /Canvas/AddHost sendInput 127.0.0.2`.
		GameObject addHost = B.Obj("AddHost", canvas);
		PopUpAddHostUUI addHostPopUp = addHost.AddComponent<PopUpAddHostUUI>();
		addHost.AddComponent<PopUp_AddHostManually>().ipField = B.Add<UILabel>("IP", addHost);
		B.Add<Text>("Text", addHost).text = "Enter the IP address of your PC.";
		B.Add<Button>("Cancel", addHost).onClick.AddListener(addHostPopUp.hidePopUp);
		addHost.SetActive(false);
		Button manual = B.Add<Button>("server_manual", list.touchArea.gameObject);
		B.Add<Text>("pc_name", manual.gameObject).text = "Add host";
		manual.onClick.AddListener(addHostPopUp.showPopUp);

		ManagerStartScreen manager = B.Add<ManagerStartScreen>("StartScreen");
		manager.loadLevelDirectly = true;
		manager.serverList = list;
		manager.layerStart = Message(canvas, "LayerStart", "Connected.");
		manager.messageConnectionError = Message(canvas, "ConnectionError", "Cannot connect to the server.");
		manager.messageConfirmPairing = Message(canvas, "ConfirmPairing", "Please confirm the pairing on your PC.");
		manager.messageAccessDenied = Message(canvas, "AccessDenied", "Access denied.");

		// Shown with the pairing message; SwarmApp_NetworkManager writes it just before loading "SwarmApp".
		Text connecting = B.Add<Text>("Connecting", manager.messageConfirmPairing);
		connecting.text = "Connecting";
		connecting.gameObject.AddComponent<connectingText>();

		B.Add<system_show_loading_indicator>("LoadingIndicator");
	}

	/// <summary>A hidden layer with a child "Text" holding its fixed message.</summary>
	static GameObject Message(GameObject parent, string name, string message) {
		GameObject layer = B.Obj(name, parent);
		B.Add<Text>("Text", layer).text = message;
		layer.SetActive(false);
		return layer;
	}
}
