using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Start screen: keeps the server list in step with the servers found, connects to the one tapped
/// and shows the start layer and the connection messages. Each layer and message is a GameObject
/// whose active state is its visibility.
/// </summary>
public class ManagerStartScreen : MonoBehaviour {

	public bool loadLevelDirectly = true;
	public popup_serverlist serverList;
	public GameObject layerStart;
	public GameObject messageConnectionError;
	public GameObject messageConfirmPairing;
	public GameObject messageAccessDenied;

	private const float serverListRefreshTime = 0.5f;
	private Timer serverListTimer;

	/// <summary>
	/// The server tapped in the list; empty while the user is choosing, the only time the list is
	/// brought up by the refresh.
	/// </summary>
	private string selectedServerID = string.Empty;

	void Start() {
		// The timer calls timedRefreshServerList by name on this GameObject.
		serverListTimer = ScriptableObject.CreateInstance("Timer") as Timer;
		serverListTimer.init(serverListRefreshTime, this.gameObject, "timedRefreshServerList");

		showOnly(null);
	}

	void Update() {
		serverListTimer.timerUpdate();
	}

	void timedRefreshServerList() {
		if (serverList == null || SwarmApp_NetworkManager.instance == null) return;

		List<ActiveServer> availableServers = SwarmApp_NetworkManager.instance.getAvailableServer();
		if (availableServers == null) return;

		// Removes the entries of servers gone and shows changed names.
		serverList.checkIfServerAvailable(string.Empty);

		// Entries are named after the server id; addServerToList itself does not check for one.
		foreach (ActiveServer server in availableServers) {
			if (server == null) continue;

			if (serverList.getTouchArea().FindChild(server.serverID) == null) {
				serverList.addServerToList(server.serverName, server.serverIPasString, server.serverID, server.serverIP);
			}
		}

		if (availableServers.Count > 0 && selectedServerID.Length == 0 && !serverList.gameObject.activeSelf) {
			serverList.showPopUp();
		}
	}

	public void OnClickServerInListButton(GameObject button) {
		objectAndServerInfo serverInfo = button.GetComponent<objectAndServerInfo>();
		if (serverInfo == null || SwarmApp_NetworkManager.instance == null) return;

		showOnly(null);
		// Set before connecting, since a failed attempt calls resetManager at once.
		selectedServerID = serverInfo.serverID;
		SwarmApp_NetworkManager.instance.startTCPConnection(selectedServerID);
	}

	/// <summary>
	/// Back to the server selection: no layer or message, the list shown.
	/// </summary>
	public void resetManager() {
		selectedServerID = string.Empty;
		showOnly(null);
		if (serverList != null) {
			serverList.showPopUp();
		}
	}

	public void showLayerStart() {
		showOnly(layerStart);
		if (serverList != null) {
			serverList.hidePopUp();
		}
	}

	/// <summary>
	/// The attempt is over, so the list comes back with the next refresh.
	/// </summary>
	public void showConnectionError() {
		selectedServerID = string.Empty;
		showOnly(messageConnectionError);
	}

	// Called every frame while the server waits for the pairing to be confirmed.
	public void showPopUpMessageBoxConfirmPairing() {
		showOnly(messageConfirmPairing);
	}

	public void showPopUpMessageBoxAccessDenied() {
		selectedServerID = string.Empty;
		showOnly(messageAccessDenied);
	}

	/// <summary>
	/// Shows the given layer or message and hides the others; null hides them all. Objects already
	/// in the wanted state are left alone.
	/// </summary>
	private void showOnly(GameObject shown) {
		GameObject[] layers = { layerStart, messageConnectionError, messageConfirmPairing, messageAccessDenied };
		foreach (GameObject layer in layers) {
			if (layer != null && layer.activeSelf != (layer == shown)) {
				layer.SetActive(layer == shown);
			}
		}
	}
}
