using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Owns the UDP discovery client and the TCP connection to the chosen server and drives them every
/// frame. Status of the connection: 0 none, denied or ended; 1 paired; 2 waiting for pairing.
/// What the server sends arrives on a receive thread, one line at a time: "ACCEPTED", "DENIED" or a
/// product-data document, which goes to SW_Actions.
/// </summary>
public class SW_NetworkManager : MonoBehaviour {
	// identity of the app in every packet, made once per run
	public static string deviceID = Guid.NewGuid().ToString("N");
	public static string deviceName = string.Empty;

	private SW_UDP_Client udpClient;
	private SW_TCP_WP8 tcpClient;
	private SW_Server tcpServer;
	private Thread receiveThread;
	private SW_Actions actions;
	private volatile bool saveRequested = false;
	private bool autoConnectDone = false;

	void Awake(){
		deviceName = SystemInfo.deviceName;
		// read back before any other scene awakes, so the list and its auto-connect choice exist
		NETWORK_GLOBALS.serverList = SW_XML_Maker.loadDataXML();
	}

	void Update(){
		if(udpClient != null){
			udpClient.Update(Time.time);
		}
		if(saveRequested){
			saveRequested = false;
			SW_XML_Maker.saveDataXML();
		}
		autoConnect();
	}

	public void OnApplicationQuit(){
		disconnectServer(false);
		if(udpClient != null){
			udpClient.OnDestroy();
			udpClient = null;
		}
		foreach(infoNetworkInterface eachInterface in NETWORK_GLOBALS.networkInterfaces){
			eachInterface.Socket.Close();
		}
		NETWORK_GLOBALS.networkInterfaces.Clear();
	}

	void OnDestroy(){
		OnApplicationQuit();
	}

	/* UDP */

	public void startServerSearch(){
		if(udpClient == null){
			if(NETWORK_GLOBALS.networkInterfaces.Count == 0){
				NETWORK_GLOBALS.networkInterfaces = infoNetworkInterface.listInterfaces();
			}
			udpClient = new SW_UDP_Client();
			udpClient.OnEnable();
		}
		udpClient.sendBroadCast(true);
	}

	public void stopServerSearch(){
		if(udpClient != null){
			udpClient.sendBroadCast(false);
		}
	}

	public void sendPing(string ip){
		if(udpClient != null){
			udpClient.sendPing(ip);
		}
	}

	public void searchServer(string ip){
		if(udpClient != null){
			udpClient.searchServer(ip);
		}
	}

	/// <summary>
	/// Sends a setting command ("COMMAND|VALUE") to the connected server.
	/// </summary>
	public int sendData(string data){
		if(udpClient == null){
			return NETWORK_GLOBALS.EXIT_FAILURE;
		}
		return udpClient.sendBroadCastData(data);
	}

	/* TCP */

	public int connectToServer(string serverID){
		SW_Server server = NETWORK_GLOBALS.serverList.findServerById(serverID);
		if(server == null){
			return NETWORK_GLOBALS.EXIT_FAILURE;
		}
		return connect(server);
	}

	/// <summary>
	/// Connects to the server at ip; one not in the list yet is registered first, and the answer to
	/// the ping fills in its id.
	/// </summary>
	public int connectToServerByIP(string ip){
		IPAddress address;
		if(!IPAddress.TryParse(ip, out address)){
			return NETWORK_GLOBALS.EXIT_FAILURE;
		}
		SW_Server server = NETWORK_GLOBALS.serverList.findServerByIp(address);
		if(server == null){
			server = new SW_Server(address, "", new char[0], true);
			server.lastPacket_UDP = Time.time;
			NETWORK_GLOBALS.serverList.AddServer(server);
		}
		return connect(server);
	}

	public void disconnectServer(bool serverActive){
		if(tcpClient != null){
			tcpClient.OnDestroy();
			if(receiveThread != null){
				receiveThread.Join();
			}
			tcpClient.status = 0;
		}
		tcpClient = null;
		tcpServer = null;
		receiveThread = null;
		foreach(SW_Server server in NETWORK_GLOBALS.serverList.listOfServers){
			server.connected = false;
		}
	}

	public byte getStatusConnection(){
		if(tcpClient == null){
			return 0;
		}
		return tcpClient.status;
	}

	private int connect(SW_Server server){
		// already paired with it: keep the connection
		if(tcpClient != null && tcpServer == server && tcpClient.status == 1){
			return NETWORK_GLOBALS.EXIT_SUCCESS;
		}
		disconnectServer(false);
		// the first connection of the run, by hand or automatic, ends auto-connect
		autoConnectDone = true;
		if(actions == null){
			actions = FindObjectOfType<SW_Actions>();
		}
		tcpClient = new SW_TCP_WP8();
		tcpServer = server;
		// sends the pairing request and sets the status to 2
		int result = tcpClient.connectTCP(server.IP);
		if(result == NETWORK_GLOBALS.EXIT_SUCCESS){
			SW_TCP_WP8 connection = tcpClient;
			receiveThread = new Thread(() => receive(connection, server));
			receiveThread.IsBackground = true;
			receiveThread.Start();
		}
		return result;
	}

	// runs on the receive thread until the connection ends or is closed
	private void receive(SW_TCP_WP8 connection, SW_Server server){
		string received = string.Empty;
		try{
			while(true){
				string text = connection.Receive();
				if(text.Length == 0 || Enum.IsDefined(typeof(SocketError), text)){
					break;
				}
				received += text;
				int end;
				while((end = received.IndexOf('\n')) >= 0){
					handleLine(connection, server, received.Substring(0, end).Trim());
					received = received.Substring(end + 1);
				}
			}
		}catch(Exception e){
			if(Debug.isDebugBuild){
				Debug.Log(e.ToString());
			}
		}
		connection.status = 0;
		server.connected = false;
		// a document not fetched yet must not bring back the settings of a server that is gone
		if(actions != null){
			actions.setProductData(string.Empty);
		}
	}

	private void handleLine(SW_TCP_WP8 connection, SW_Server server, string line){
		if(line == "ACCEPTED"){
			connection.status = 1;
			server.connected = true;
			server.saveIt = true;
			saveRequested = true;
		}else if(line == "DENIED"){
			connection.status = 0;
		}else if(line.StartsWith("<") && actions != null){
			actions.setProductData(line);
		}
	}

	// with auto-connect on, connects to a saved server as soon as discovery finds it, unless a connection
	// was made before in this run
	private void autoConnect(){
		if(autoConnectDone || !NETWORK_GLOBALS.serverList.autoConnect || getStatusConnection() != 0
			|| SwarmApp_NetworkManager.instance == null || SwarmApp_NetworkManager.instance.getRequestToConnect()){
			return;
		}
		foreach(SW_Server server in NETWORK_GLOBALS.serverList.listOfServers){
			if(server.saveIt && server.active && server.idServer.Length > 0){
				SwarmApp_NetworkManager.instance.startTCPConnection(server.idServer);
				return;
			}
		}
	}
}
