/*
 * Runs server discovery and TCP connection for the app as one long-lived component, built on an
 * SW_NetworkManager found in the scene. A UDP search starts after a delay, and while it runs a
 * timer rebuilds listOfServerAvailable from the active entries of NETWORK_GLOBALS.serverList as
 * ActiveServer copies. startTCPConnection records the requested server ID and sets
 * wannaConnectToServerByTCP, so Update then calls handleServerStatus every frame. That method acts
 * on status 1 (connected), 2 (pairing confirmation pending) or 0 (access denied) by showing popups
 * or loading a scene. A second timer mirrors the status into the connected flag, and Update shows
 * a disconnect popup whenever the status changes to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

/// <summary>
/// Plain data copy of one server entry for the UI, filled either by set or by the explicit
/// conversion from SW_Server.
/// </summary>
public class ActiveServer {
	public ActiveServer(){
		serverID = string.Empty;
		serverName = string.Empty;
		serverIP = null;
		serverIPasString = string.Empty;
		requestToConnect = false;
		serverActive = false;
		serverConnected = false;
		saveServer = false;
		serverFriendship = 0;
	}
	
	public string serverID { get; set; }
	public string serverName { get; set; }
	public IPAddress serverIP { get; set; }
	public string serverIPasString { get; set; }
	public bool serverActive { get; set; }
	public byte serverFriendship { get; set; }
	public bool saveServer { get; set; }
	public bool serverConnected { get; set; }
	public bool requestToConnect { get; set; }

	/// <summary>
	/// serverIPasString is taken from ip.ToString(), so ip must not be null.
	/// </summary>
	public void set(string id, string name, IPAddress ip, string stringIP, 
		bool request, bool active, bool connected, bool save, byte friendship){
		serverID = id;
		serverName = name;
		serverIP = ip;
		serverIPasString = ip.ToString();
		
		requestToConnect = request;
		serverActive = active;
		serverConnected = connected;
		saveServer = save;
		serverFriendship = friendship;
	}
	
    /// <summary>
    /// Needs cast syntax, e.g. (ActiveServer)server; a null SW_Server gives null, otherwise a new
    /// object whose text address comes from server.IP, which must therefore be non-null.
    /// </summary>
    public static explicit operator ActiveServer(SW_Server server) {
		if(server != null){
			ActiveServer newServer = new ActiveServer() {
				serverID = server.idServer,
				serverName = server.Name,
				serverIP = server.IP,
				requestToConnect = server.wantConnect,
				serverActive = server.active,
				serverConnected = server.connected,
				saveServer = server.saveIt,
				serverFriendship = server.friendship
			};
			newServer.serverIPasString = newServer.serverIP.ToString();
			return(newServer);
		}
		
		return null;
    }
}

public class SwarmApp_NetworkManager : MonoBehaviour {
	// Global Instance
	public static SwarmApp_NetworkManager instance = null;
	
	// statusConnection
	private bool connected = false;
	/// <summary>
	/// These flags are written only by timedCheckConnection from the polled status code.
	/// </summary>
	private bool waiting = false;
	private bool disconnected = false;
	private bool wasConnected = false;
	private byte timesFailed = 0;
	/// <summary>
	/// The status read in the previous Update; comparing it with the new value lets Update react
	/// only to transitions, not to a steady state.
	/// </summary>
	public int statusConnection { get; set; }
	
	/// <summary>
	/// In status 2 the pairing popup waits until skipper exceeds skipFrames: with 60,
	/// handleServerStatus increments skipper on its first 61 calls and shows the popup from the
	/// 62nd call on, then again on every call while the status stays 2.
	/// </summary>
	public uint skipFrames = 60;
	public uint skipper = 0;
	private SW_NetworkManager networkManager;

	// timed function
	private Timer connectionTimer;
	/// <summary>
	/// Both timers are created in Start and only advance when Update calls timerUpdate.
	/// </summary>
	private Timer serverListTimer;
	private Timer checkConnectionTimer;
	
	// time to wait before start UDP broadcast after app starts
	private float timeToStartUDP = 2.0f;
	/// <summary>
	/// getAvailableServer hands out this same instance, so callers see it emptied and refilled on
	/// each refresh.
	/// </summary>
	private List<ActiveServer> listOfServerAvailable;

	// timer	
	private float connectingStartTime;
	private float connectingTimer;
	public float connectionTimeoutTime = 10f;
	public float serverListRefreshTime = 2.0f;
	/// <summary>
	/// Refresh times are read only in Start when the timers are created, so changing them later has
	/// no effect.
	/// </summary>
	public float checkConnectionRefreshTime = 2.0f;
	public float connectionShowTime = 3.0f;
	public int numberOfServer = 0;
	
	// TCP and UDP States
	private bool udpBroadcastRunning = false;
	/// <summary>
	/// While true, Update polls handleServerStatus every frame; it is cleared on status 1, on a
	/// failed attempt and by stopTCPConnection.
	/// </summary>
	private bool wannaConnectToServerByTCP = false;

	// Connection State
	private string serverIDOfServerRequestedToConnect = string.Empty;
	private string serverIDOfServerConnectedTo = string.Empty;
	private bool waitingForServerStatus = false;
	private int returnValueOfTCPConnection = -1;
	
	// after first connection
	private bool firstStart = true;
	
	void Start() {
		instance = this;
		// Keeps this GameObject alive across Application.LoadLevel, which handleServerStatus
		// triggers on a successful connection.
		DontDestroyOnLoad(this);

		statusConnection = 0;

		listOfServerAvailable = new List<ActiveServer>();

		// init serverlist refresh on screen
		serverListTimer = ScriptableObject.CreateInstance("Timer") as Timer;
		serverListTimer.init(serverListRefreshTime, gameObject,"timedServerListRefresh");
		
		// init checkConnection refresh on screen
		checkConnectionTimer = ScriptableObject.CreateInstance("Timer") as Timer;
		checkConnectionTimer.init(checkConnectionRefreshTime, gameObject,"timedCheckConnection");

		firstStart = true;
		// Together with Awake this queues startUDPDelayed a second time.
		resetAndInitNetworkManager();
	}

	/// <summary>
	/// Awake runs before Start, so networkManager is already looked up when Start resets it;
	/// Update, doPing and the TCP methods use it without a null check, so an SW_NetworkManager must
	/// exist in the scene.
	/// </summary>
	void Awake() {
		instance = this;
		networkManager = FindObjectOfType(typeof(SW_NetworkManager)) as SW_NetworkManager;	
		StartCoroutine("startUDPDelayed");
	}

	void Update() {
		if(instance == null){
			instance = this;
		}
		
		// Advancing the timers here is what fires timedServerListRefresh and timedCheckConnection.
		serverListTimer.timerUpdate();
		checkConnectionTimer.timerUpdate();

		if(wannaConnectToServerByTCP){
			handleServerStatus();
		}

		int prevStatusConnection = statusConnection;
		statusConnection = networkManager.getStatusConnection();
		
		// Only a change is handled: for example, a status going from 1 to 0 switches the UDP
		// broadcast interval to the disconnected value and shows the disconnect popup in both
		// orientations, once.
		if(prevStatusConnection != statusConnection){

			switch (statusConnection) {
			case 0:
				NETWORK_GLOBALS.UDP_BROADCAST_SENDER_TIMER = NETWORK_GLOBALS.UDP_BROADCAST_SENDER_TIMER_DISCONNECTED;
				
				if(FindObjectOfType<ManagerWeldabexSettings>() != null){
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.show_PopUp_MessageDisconnected();
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.show_PopUp_MessageDisconnected();
		
				}
				break;
			default:
				break;
			}		
		}
	}
	
	public void OnApplicationQuit(){
		// The TCP connection is dropped before the UDP search is stopped.
		stopTCPConnection();
		stopUDPServerSearch();
	}
	
	/* GetVariables */

	public int getNumberOfServerAvailable(){
		// Before Start creates the list the count is reported as 0.
		if(listOfServerAvailable != null){
			return listOfServerAvailable.Count;
		}
		return 0;
	}

	public bool getRequestToConnect(){
		return wannaConnectToServerByTCP;
	}
	
	/* Functions */
	
	private IEnumerator startUDPDelayed(){
		// Waits timeToStartUDP seconds (2 by default) before the search begins.
		yield return new WaitForSeconds(timeToStartUDP);
		startUDPServerSearch();
	}
	
	void timedServerListRefresh(){

		// The list is only rebuilt while the search flag is set; otherwise it keeps its last
		// contents.
		if(udpBroadcastRunning){
			
			if(listOfServerAvailable != null){
				listOfServerAvailable.Clear();
				// Capacity 0 releases the backing storage as well as the items.
				listOfServerAvailable.Capacity = (0);
			} else {
				listOfServerAvailable = new List<ActiveServer>();
			}
			
			
			if(NETWORK_GLOBALS.serverList.Count > 0){
				foreach(SW_Server server in NETWORK_GLOBALS.serverList.listOfServers){
					// Inactive and null entries are dropped, so with three entries of which one is
					// inactive the list ends with two.
					if(server != null && server.active){
						ActiveServer newServer = new ActiveServer();
											
						// An empty name is shown as "Swarm Server"; Name itself must not be null.
						if(server.Name.Length == 0 || server.Name.CompareTo(string.Empty) == 0){
							newServer.set(server.idServer, "Swarm Server", server.IP, server.IP.ToString(), server.wantConnect, server.active, server.connected, server.saveIt, server.friendship);
						} else {
							newServer.set(server.idServer, server.Name, server.IP, server.IP.ToString(), server.wantConnect, server.active, server.connected, server.saveIt, server.friendship);
						}
						
						listOfServerAvailable.Add(newServer); 
					}
				}
			}
		}
		
	}

	public List<ActiveServer> getAvailableServer(){
		return listOfServerAvailable;
	}

	/// <summary>
	/// Stops the search, disconnects, clears the connect state and queues a new delayed search.
	/// </summary>
	public void resetAndInitNetworkManager(){
		if(networkManager){
			networkManager.stopServerSearch();
			networkManager.disconnectServer(false);
		}
		
		// default
		numberOfServer = 0;
		connectingTimer = 0;
		wannaConnectToServerByTCP = false;
		
		StartCoroutine("startUDPDelayed");
		waitingForServerStatus = false;
	}
	
	/// <summary>
	/// Same stop and delayed restart as resetAndInitNetworkManager, but the connect flags and
	/// counters are left as they are.
	/// </summary>
	public void restartUDP(){
		if(networkManager){
			networkManager.stopServerSearch();
			networkManager.disconnectServer(false);
		}
		
		StartCoroutine("startUDPDelayed");
	}
	
	public void doPing(string input){
		// The same address string is passed both to the ping and to the server search.
		networkManager.sendPing(input);

		networkManager.searchServer(input);
	}
	
	public void startUDPServerSearch(){
		// udpBroadcastRunning only changes when networkManager exists, so it never claims a search
		// that could not start.
		if(networkManager){
			networkManager.startServerSearch();
			udpBroadcastRunning = true;				
		} 
	}
	
	public void stopUDPServerSearch(){
		if(networkManager){
			networkManager.stopServerSearch();
			udpBroadcastRunning = false;			
		}
	}
	
	/// <summary>
	/// Returns EXIT_SUCCESS when the socket is set up, which only means the server's reply is now
	/// awaited; serverID must be non-null and match an active entry, checked before getServerByID,
	/// which relies on the entry existing.
	/// </summary>
	public int startTCPConnection(string serverID){
		
		if(serverID.Length > 0 && isServerIDValid(serverID)){
			// search serverObject in Server List to Connect to and return out if not available
			ActiveServer serverToConnectTo = getServerByID(serverID);
			
			if(serverToConnectTo != null){
				
				wannaConnectToServerByTCP = true;
				
				// SW_Server connection try
				int returnVal = networkManager.connectToServer(serverID);
				
				if(returnVal == NETWORK_GLOBALS.EXIT_FAILURE){
					if(Debug.isDebugBuild){
						Debug.Log("CONNECTION FAILED");
					}
					// TCP Connection cant be set up 
					
					if(FindObjectOfType<ManagerWeldabexSettings>() != null) {
						FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.show_PopUp_ConnectionMessages_ConnectionError();
						FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.show_PopUp_ConnectionMessages_ConnectionError();
					} 
					
					if(FindObjectOfType<ManagerStartScreen>() != null){
						FindObjectOfType<ManagerStartScreen>().resetManager();				
						FindObjectOfType<ManagerStartScreen>().showConnectionError();
					}
					
					stopTCPConnection(true);
					
					// The failure path clears both IDs and both polling flags so Update stops
					// calling handleServerStatus.
					setServerRequestedToConnect(string.Empty);
					setServerConnectedTo(string.Empty);
					waitingForServerStatus = false;
					wannaConnectToServerByTCP = false;
					
					return NETWORK_GLOBALS.EXIT_FAILURE;
					
				} else if(returnVal == NETWORK_GLOBALS.EXIT_SUCCESS){
					if(Debug.isDebugBuild){
						Debug.Log("CONNECTION SUCCESS");
					}
					
					// TCP Connection success 
					serverIDOfServerRequestedToConnect = serverToConnectTo.serverID;
					serverIDOfServerConnectedTo = string.Empty;
					
					// wait for server to respond
					waitingForServerStatus = true;
					wannaConnectToServerByTCP = true;	
					
					return NETWORK_GLOBALS.EXIT_SUCCESS;				
				}
			}	
		} else {
			// An empty or unknown ID only shows the error popups and leaves the connection state
			// untouched.
			if(FindObjectOfType<ManagerWeldabexSettings>() != null) {
				FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.show_PopUp_ConnectionMessages_ConnectionError();
				FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.show_PopUp_ConnectionMessages_ConnectionError();
			} 
			
			if(FindObjectOfType<ManagerStartScreen>() != null){
				FindObjectOfType<ManagerStartScreen>().showConnectionError();
			}
			
			return NETWORK_GLOBALS.EXIT_FAILURE;
		}
		
		return NETWORK_GLOBALS.EXIT_FAILURE;
	}
	
	public void setServerRequestedToConnect(string serverID){
		serverIDOfServerRequestedToConnect = serverID;
		serverIDOfServerConnectedTo = string.Empty;
	}
	
	public void setServerConnectedTo(string serverID){
		serverIDOfServerRequestedToConnect = string.Empty;
		serverIDOfServerConnectedTo = serverID;
	}
	
	/// <summary>
	/// Connects by address instead of by ID and reports the outcome only through popups and flags;
	/// address must not be null.
	/// </summary>
	public void startTCPConnection(IPAddress address){
		
		string ipAsString = address.ToString();
		networkManager.sendPing(ipAsString);
		
		int returnVal = networkManager.connectToServerByIP(ipAsString);
		
		if(returnVal == NETWORK_GLOBALS.EXIT_FAILURE){
			if(Debug.isDebugBuild){
				Debug.Log("CONNECTION FAILED");
			}
			// TCP Connection cant be set up 

			if(FindObjectOfType<ManagerWeldabexSettings>() != null) {
				FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.show_PopUp_ConnectionMessages_ConnectionError();
				FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.show_PopUp_ConnectionMessages_ConnectionError();
			} 
			
			if(FindObjectOfType<ManagerStartScreen>() != null){
				FindObjectOfType<ManagerStartScreen>().showConnectionError();
			}
			
			stopTCPConnection(true);
			
			waitingForServerStatus = false;
			wannaConnectToServerByTCP = false;

		} else {
			if(Debug.isDebugBuild){
				Debug.Log("CONNECTION SUCCESS");
			}
			// TCP Connection success 

			SW_Server serverObject = NETWORK_GLOBALS.serverList.findServerByIp(address);
			
			if(serverObject != null){
				setServerRequestedToConnect(serverObject.idServer);
				
				// wait for server to respond
		 		waitingForServerStatus = true;
				wannaConnectToServerByTCP = true;		
				// Restarts the pairing-popup delay so it counts from this attempt.
				skipper = 0;
			} else {
				if(FindObjectOfType<ManagerWeldabexSettings>() != null) {
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.show_PopUp_ConnectionMessages_ConnectionError();
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.show_PopUp_ConnectionMessages_ConnectionError();
				} 
		
				if(FindObjectOfType<ManagerStartScreen>() != null){
					FindObjectOfType<ManagerStartScreen>().showConnectionError();
				}
				stopTCPConnection(true);
			}
		}
	}
	
	/// <summary>
	/// The IDs are cleared only when listOfServerAvailable holds at least one non-null entry; a
	/// null list returns before wannaConnectToServerByTCP is cleared.
	/// </summary>
	public void stopTCPConnection(bool serverActive = false){
		networkManager.disconnectServer(serverActive);
		
		if(listOfServerAvailable == null){
			return;
		}
		
		foreach(ActiveServer activeServer in listOfServerAvailable) {
			if(activeServer == null){
				continue;
			} else {
				setServerConnectedTo(string.Empty);
				setCurrentServerRequestedToConnect(string.Empty);
			}
		}
		
		wannaConnectToServerByTCP = false;
	}

	// returns null if serverID is not in list
	private ActiveServer getServerByID(string serverID){
		if(NETWORK_GLOBALS.serverList != null){
			if(NETWORK_GLOBALS.serverList.findServerById(serverID).active) {
				return (ActiveServer)NETWORK_GLOBALS.serverList.findServerById(serverID);
			}
			
			return null;
		} else {
			return null;
		}
	}

	private bool isServerIDValid(string serverID){
	 	if(NETWORK_GLOBALS.serverList.listOfServers != null){
			foreach(SW_Server server in NETWORK_GLOBALS.serverList.listOfServers) {
				if(server == null){
					continue;
				} else if (server.idServer.CompareTo(serverID) == 0 && server.active){
					return true;
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// The status codes handled in this class are 0, 1 and 2.
	/// </summary>
	public byte getConnectionStatus(){
		return networkManager.getStatusConnection();
	}

	/// <summary>
	/// Returns a copy of the first non-null entry flagged connected, or null if there is none.
	/// </summary>
	public ActiveServer getCurrentServerConnectedTo(){
		if(NETWORK_GLOBALS.serverList.listOfServers != null){		
			foreach(SW_Server server in NETWORK_GLOBALS.serverList.listOfServers) {
				if(server == null){
					continue;
				} else {
					if(server.connected){
						return (ActiveServer)server;
					}
				}
			}
		}
		
		return null;
	}

	public ActiveServer getCurrentServerRequestedToConnect(){
		// The explicit conversion yields null whenever the lookup yields null.
		return (ActiveServer)NETWORK_GLOBALS.serverList.findServerById(serverIDOfServerRequestedToConnect);
	}
	
	public void setCurrentServerRequestedToConnect(string inputServerID){
		setServerRequestedToConnect(inputServerID);
	}
	
	/// <summary>
	/// Called every frame while a connection is wanted, so each case either ends polling or waits
	/// for the status to change.
	/// </summary>
	private void handleServerStatus(){
		switch (getConnectionStatus()) {
		case 1:
				// set UDP timer to connected time
				NETWORK_GLOBALS.UDP_BROADCAST_SENDER_TIMER = NETWORK_GLOBALS.UDP_BROADCAST_SENDER_TIMER_CONNECTED;	
			
				if(FindObjectOfType<ManagerWeldabexSettings>() != null){
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.hideAll();
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.hideAll();
					
					if(!firstStart){
						FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.show_PopUp_MessageConnected();
						FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.show_PopUp_MessageConnected();
					} else {
						// firstStart is cleared only when a ManagerWeldabexSettings exists, so the
						// first popup is suppressed on the first handled connection that has a
						// settings screen.
						firstStart = false;
					}		
				}
				
				if(FindObjectOfType<ManagerStartScreen>() != null){

				if(FindObjectOfType<ManagerStartScreen>().loadLevelDirectly) {

					connectingText[] connectingTextElements = FindObjectsOfType<connectingText >();

					if(connectingTextElements != null){
						foreach(connectingText connectingTextElement in connectingTextElements){
							connectingTextElement.setStartText("CONNECTING");
						}
					}

					// No null check here: a system_show_loading_indicator must exist whenever
					// loadLevelDirectly is set.
					FindObjectOfType<system_show_loading_indicator>().OnPressStart();
					
					Application.LoadLevel("SwarmApp");
				} else {
					FindObjectOfType<ManagerStartScreen>().showLayerStart();
				}

				// We reset the server state to not connected if all handling is done				
				}

				skipper = 0;
				waitingForServerStatus = false;
				wannaConnectToServerByTCP = false;
				// setServerConnectedTo receives the requested ID as its argument before it empties
				// that field, so the ID is moved, not lost.
				setServerConnectedTo(serverIDOfServerRequestedToConnect);
			break;
			
		case 2:
				// Worked out with skipFrames 60 in the field comment above: roughly a second of
				// frames at 60 fps before the confirmation popup appears.
				if(skipper > skipFrames){				
					if(FindObjectOfType<ManagerWeldabexSettings>() != null){
						FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.show_PopUp_MessageAndDescription_ConfirmPairing();
						FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.show_PopUp_MessageAndDescription_ConfirmPairing();				
					}
					
					if(FindObjectOfType<ManagerStartScreen>() != null){
						FindObjectOfType<ManagerStartScreen>().showPopUpMessageBoxConfirmPairing();				
					}
				} else {
					skipper = skipper + 1;
				}
			break;
			
		case 0:	
				skipper = 0;
				
				if(FindObjectOfType<ManagerWeldabexSettings>() != null){
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.hideAll();
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.hideAll();
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.show_PopUp_MessageAndDescription_AccessDenied();
					FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.show_PopUp_MessageAndDescription_AccessDenied();
				}
				
				if(FindObjectOfType<ManagerStartScreen>() != null){
					FindObjectOfType<ManagerStartScreen>().resetManager();
					FindObjectOfType<ManagerStartScreen>().showPopUpMessageBoxAccessDenied();
				}

				waitingForServerStatus = false;
				
				setServerConnectedTo(string.Empty);
				setServerRequestedToConnect(string.Empty);
			
				// stopTCPConnection also clears wannaConnectToServerByTCP, which ends the
				// per-frame polling after a denial.
				stopTCPConnection(false);
			
			break;
			
		default:
			// An unknown status is only logged; polling continues on the next frame.
			if(Debug.isDebugBuild){
				Debug.Log("STATUS UNKNOWN");
			}

			break;
		}
	}
	
	/// <summary>
	/// Reflects the last timedCheckConnection run, so it can lag the real status by up to
	/// checkConnectionRefreshTime seconds.
	/// </summary>
	public bool isConnected(){
		return connected;
	}

	void timedCheckConnection(){
		// use them to change UDP Broadcast time and to warn user of connection errors
		switch (getConnectionStatus()) {
			case 1:
				connected = true;
				
				waiting = false;
				disconnected = false;
				wasConnected = false;
				break;
			case 2:
				connected = false;
				waiting = true;
				
				disconnected = false;
				wasConnected = false;
				break;
			case 0:
				// A drop from connected to 0 also clears both server IDs; every 0 result leaves
				// the flags as disconnected.
				if(connected){
					// maybe somerhing changed....
					setServerConnectedTo(string.Empty);
					setServerRequestedToConnect(string.Empty);
										
					connected = false;
					waiting = false;
					disconnected = false;
					wasConnected = true;
				}

				connected = false;
				waiting = false;
				disconnected = true;
				wasConnected = false;
				break;
			default:
				break;
		}
				
	}	
}
