/*
 * Finds servers on the local networks over UDP and keeps NETWORK_GLOBALS.serverList current. init
 * binds a UdpClient on UDP_PORT_RECEIVE and starts an asynchronous receive loop. Its callback
 * decodes each SW_UDP_Packet and, by message, registers or refreshes a server, marks one gone,
 * queues movement data or replies. Update must be called every frame with the running time: it
 * drives the broadcast or manual-search timer, ages out silent servers, and rebuilds the listener
 * when no packet has arrived for UDP_SOCKET_TIMEOUT. The send methods build one packet per
 * matching network interface and send it through that interface's own socket.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
public class SW_UDP_Client{
	
	/// <summary>
	/// Gates all periodic sending in Update; set only through sendBroadCast.
	/// </summary>
	private bool sendUDPbroadCast { get; set; }
	
	public string IP;
	private IPEndPoint RemoteIpEndPoint;
	private UdpClient clientReceive;
	/// <summary>
	/// Static, so the server-ageing countdown is shared by every instance, as socketTimeOut is.
	/// </summary>
	private static float serverTimeOut;
	/// <summary>
	/// Countdown between periodic sends; sendBroadCast, searchServer and the connect button set it
	/// to 0.
	/// </summary>
	public float timeLeftBroadCast;
	/// <summary>
	/// Time passed in by Update; every lastPacket_UDP stamp and the ageing comparison use it, so
	/// both come from the same clock.
	/// </summary>
	public float timeRunning;
	
	public bool searchManualServer;
 	private string strMessage = string.Empty;

	/// <summary>
	/// Broadcasting starts switched off until a caller uses sendBroadCast(true); the loop only logs
	/// each interface's IP in debug builds.
	/// </summary>
	public SW_UDP_Client(){
		sendBroadCast(false);
		timeRunning = 0;
		foreach(infoNetworkInterface eachNetwork in NETWORK_GLOBALS.networkInterfaces){
			if(Debug.isDebugBuild){
				Debug.Log("foreach " + eachNetwork.networkIP.ToString());
			}
		}
		init();
	}

	public void OnGUI(){
		Rect rectObj=new Rect(85,455,200,400);
		GUIStyle tStyle=new GUIStyle();
		tStyle.alignment = TextAnchor.UpperLeft;
		GUI.Box(rectObj,"# Type your Server IP: #\n" +
			"Port: " + NETWORK_GLOBALS.UDP_PORT_SEND +
			"\n",tStyle);
		strMessage = GUI.TextField(new Rect(80,490,140,20), strMessage);
		// Once pressed, Update's periodic step calls searchServer with the typed IP instead of
		// broadcasting, until init clears searchManualServer.
		if(GUI.Button(new Rect(230,490,130,20),"Connect to server")){
			searchManualServer = true;
			timeLeftBroadCast = 0;
			IP = strMessage;
			searchServer(IP);
			
 			// Drawn only in the frame the button returns true, so it shows for a single frame.
 			GUI.Box(new Rect(80,510,140,20),"# Searching .. : " + strMessage, tStyle);

		}
		
	}

	public void init(){
		searchManualServer = false;
		// socketTimeOut is static and is seeded here only when it is 0.
		if(socketTimeOut == 0){
			socketTimeOut = NETWORK_GLOBALS.UDP_SOCKET_TIMEOUT;
		}
		if(Debug.isDebugBuild){
			Debug.Log("INIT UDP");
		}

		RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, NETWORK_GLOBALS.UDP_PORT_RECEIVE);
		// Binding to IPAddress.Any accepts datagrams on every local interface; disconnectUDP
		// closes the previous client before a re-init so the port can be bound again.
		clientReceive = new UdpClient(RemoteIpEndPoint);
		
    	// As soon as we created the UdpClient, we can start receiving
    	UdpState state = new UdpState();
	    state.dataPoint = RemoteIpEndPoint;
	    state.udpSocket = clientReceive;
	    
    	// ReceiveCallback runs on a thread-pool thread, not Unity's main thread, and re-arms
    	// itself for each datagram.
    	clientReceive.BeginReceive(new AsyncCallback(ReceiveCallback), state);
	}
	
	public void OnEnable(){
		if(timeLeftBroadCast == 0){
			timeLeftBroadCast = NETWORK_GLOBALS.UDP_BROADCAST_SENDER_TIMER;
		}
	}
	
	public void Update(float time){
		timeRunning = time;

		if(timeleft() == false){ //will only send the broadcast every n sec
			//Send Broadcast
			if(sendUDPbroadCast == true && searchManualServer == false){
				sendBroadcast();
			}
			
			// Both checks need sendUDPbroadCast; searchManualServer picks a targeted send to IP
			// over a broadcast.
			if(sendUDPbroadCast == true && searchManualServer == true){
				searchServer(this.IP);
			}
			
		}
		
		// These run every frame whatever sendUDPbroadCast is; each acts only when its own
		// countdown runs out.
		checkServersTimeOut();
		checkSocketTimeOut();
	}
	
	public void sendBroadCast(bool send){
		sendUDPbroadCast = send;
		// Switching on clears the broadcast countdown and checks the socket watchdog at once,
		// which can rebuild the listener.
		if(send == true){
			timeLeftBroadCast = 0;
			checkSocketTimeOut();
		}
	}
	
	/// <summary>
	/// Sends a default SW_UDP_Packet to serverIP on UDP_PORT_SEND from every interface. A bad IP or
	/// a failed send throws into the catch, which also skips the interfaces not yet reached.
	/// </summary>
	public void searchServer(string serverIP){
		timeLeftBroadCast = 0;
		
		try{
		IPAddress ipAddress = IPAddress.Parse(serverIP);
		foreach(infoNetworkInterface eachInterface in NETWORK_GLOBALS.networkInterfaces){
			SW_UDP_Packet pack = new SW_UDP_Packet();
			byte[] dataBuffer = new byte[NETWORK_GLOBALS.UDP_PACKET_SIZE];
			int len = pack.ToBuffer(dataBuffer, 0);
			eachInterface.Socket.Send(dataBuffer, len, new IPEndPoint(ipAddress, NETWORK_GLOBALS.UDP_PORT_SEND));
		}
		}catch (Exception e){
			if(Debug.isDebugBuild){
				Debug.Log(e.ToString());
			}
		}
	}
	private bool timeleft(){
		return SW_Utilities.timeLeft(ref timeLeftBroadCast, NETWORK_GLOBALS.UDP_BROADCAST_SENDER_TIMER);
	}
	
	private void sendBroadcast(){
		try{
			foreach(infoNetworkInterface networkInterface in NETWORK_GLOBALS.networkInterfaces){
				// Interfaces without a socket are skipped, so one unusable interface does not stop
				// the others.
				if(networkInterface.Socket == null){
					continue;
				}
				SW_UDP_Packet pack = new SW_UDP_Packet();
				byte[] dataBuffer = new byte[NETWORK_GLOBALS.UDP_PACKET_SIZE];
				int len = pack.ToBuffer(dataBuffer, 0);
				networkInterface.Socket.Send(dataBuffer, len, networkInterface.EndPoint);
			}
		}catch(Exception e){
			if(Debug.isDebugBuild){
				Debug.LogError(e.ToString());
			}
		}
	}

	/// <summary>
	/// Answers a server with clientGotReplyFromServer set; a null target, which addingServertoList
	/// returns for a packet not typed as a server, ends in the catch.
	/// </summary>
	private void sendReplyToServer(SW_Server target, UdpClient socket){
		try{
			SW_UDP_Packet pack = new SW_UDP_Packet();
			byte[] dataBuffer = new byte[NETWORK_GLOBALS.UDP_PACKET_SIZE];
			pack.clientGotReplyFromServer = true;
			int len = pack.ToBuffer(dataBuffer, 0);
			socket.Send(dataBuffer, len, new IPEndPoint(target.IP, NETWORK_GLOBALS.UDP_PORT_SEND));
		}catch(Exception e){
			if(Debug.isDebugBuild){
				Debug.LogError(e.ToString());
			}
		}
	}
	
	private void ReceiveCallback(IAsyncResult ar) {
	    UdpClient socket = ((UdpState)ar.AsyncState).udpSocket;
	    IPEndPoint ep = ((UdpState)ar.AsyncState).dataPoint;
	    byte[] receiveBytes;
	    try{
	    	receiveBytes = socket.EndReceive(ar, ref ep);
	    	// Re-arming right after EndReceive, before parsing, keeps the listener open for the
	    	// next datagram even if this one fails to decode.
	    	socket.BeginReceive(new AsyncCallback(ReceiveCallback), new UdpState(socket, ep));
	    }catch(ObjectDisposedException){
	    	return;	// the socket was closed (re-init after UDP_SOCKET_TIMEOUT, OnDestroy)
	    }catch(SocketException){
	    	return;	// the same, seen as the pending receive being aborted
	    }
	    
		SW_UDP_Packet packet = new SW_UDP_Packet(false);
		try{
			packet.FromBuffer(receiveBytes, 0);
		}catch(Exception e){
			if(Debug.isDebugBuild){
				Debug.LogError(e.ToString());
			}
			return;
		}
    	// Only a packet that decoded refreshes the watchdog, so a stream of malformed datagrams
    	// still lets the listener be rebuilt.
    	socketTimeOut = NETWORK_GLOBALS.UDP_SOCKET_TIMEOUT;
	    if(packet.message == NETWORK_GLOBALS.UDP_CLIENT_PING_MESSAGE){
	    	// A server is keyed by device ID plus address; new string on the char array keeps its
	    	// full fixed length, trailing '\0' included. A server known only by IP whose idServer
	    	// is empty adopts this packet's ID.
	    	SW_Server server = NETWORK_GLOBALS.serverList.findServerBySession(new string(packet.deviceID), ep.Address);
	    	if(server == null){
	    		server = NETWORK_GLOBALS.serverList.findServerByIp(ep.Address);
	    		if(server != null){
	    			if(server.idServer.CompareTo(string.Empty) == 0){
		    			server.idServer = new string(packet.deviceID);
		    		}
	    		}
	    	}
	    	// Adds the sender as a new server if it is unknown and typed as a server, then marks
	    	// the result active.
	    	SW_Server foundServer = addingServertoList(ep.Address, packet);
			if(foundServer != null){
				foundServer.active = true;
			}
		}else if(packet.message == NETWORK_GLOBALS.UDP_DISCONNECT_FROM_SERVER){
			SW_Server foundServer = NETWORK_GLOBALS.serverList.findServerByIp(ep.Address);
			if(foundServer != null){
				foundServer.active = false;
				foundServer.connected = false;
				// The stamp records when the disconnect arrived.
				foundServer.lastPacket_UDP = timeRunning;
			}
		}else if(packet.message == NETWORK_GLOBALS.UDP_BROADCAST_DATA){

			// The whole data array goes into the queue, trailing '\0' padding included, and the
			// queue is filled from the receive thread.
			NETWORK_GLOBALS.playerMovement.Enqueue(new string(packet.data));

		}else{
			// Any other message registers the sender and replies to it on the socket that received
			// it.
			SW_Server foundServer = addingServertoList(ep.Address, packet);	    		
			sendReplyToServer(foundServer, socket);
		}
	}
	
	/// <summary>
	/// A known session gets its active flag, name (from deviceManufacturer) and timestamp
	/// refreshed. An unknown sender whose packetId_type is PACKET_ID_TYPE_SERVER is created and
	/// added. Any other sender yields null and changes nothing.
	/// </summary>
	private SW_Server addingServertoList(IPAddress ip, SW_UDP_Packet packet){
		SW_Server retServer = NETWORK_GLOBALS.serverList.findServerBySession(new string(packet.deviceID), ip);
    	if(retServer != null){
    		retServer.active = true;
    		retServer.Name = new string(packet.deviceManufacturer);
    		retServer.lastPacket_UDP = timeRunning;
    	}else if(packet.packetId_type == NETWORK_GLOBALS.PACKET_ID_TYPE_SERVER){
    		retServer = new SW_Server(ip, new string(packet.deviceManufacturer), packet.deviceID, true);
    		retServer.lastPacket_UDP = timeRunning;
    		
    		
    		NETWORK_GLOBALS.serverList.AddServer(retServer);
    	}
    	return retServer;
	}
	
	private bool checkUdpPacket(SW_UDP_Packet packet){
		if(packet.packetId_protocol != NETWORK_GLOBALS.PACKET_ID_PROTOCOL_UDP){
			return false;
		}
		return true;
	}
	
	private bool timeleftServerAlive(){
		return SW_Utilities.timeLeft(ref serverTimeOut, NETWORK_GLOBALS.UDP_SERVER_TIMEOUT_CHECKING);
	}
	
	private void checkServersTimeOut(){
		if(timeleftServerAlive() == false){
			foreach(SW_Server server in NETWORK_GLOBALS.serverList.listOfServers){
	    		if(server == null){
	    			continue;
	    		}
	    		// With timeRunning 30 and lastPacket_UDP 20, the gap of 10 marks the server
	    		// inactive when UDP_SERVER_TIMEOUT is below 10; the entry stays in the list.
	    		if( (timeRunning - server.lastPacket_UDP) > NETWORK_GLOBALS.UDP_SERVER_TIMEOUT){
	    			server.active = false;
	    		}
		    }
		}
	}
	
	
	private static float socketTimeOut = 0;
	private bool timeleftSocketTimeout(){
		return SW_Utilities.timeLeft(ref socketTimeOut, NETWORK_GLOBALS.UDP_SOCKET_TIMEOUT);
	}
	
	private void checkSocketTimeOut(){
		// When no decoded packet has refreshed socketTimeOut in time, init binds a fresh
		// UdpClient, restarts the receive loop and clears searchManualServer.
		if(timeleftSocketTimeout() == false){
			disconnectUDP();
			init();
		}
	}
	
	public void OnDestroy(){
		disconnectUDP();
	}
	
	private void disconnectUDP(){
		if(clientReceive != null){
			clientReceive.Close();
		}
	}
	
	/// <summary>
	/// Sends a ping from every interface whose network contains server.IP, to that interface's
	/// port; the result is EXIT_FAILURE on every path.
	/// </summary>
	public int sendPing(SW_Server server){
		foreach(infoNetworkInterface eachInterface in NETWORK_GLOBALS.networkInterfaces){
			if(IPAddressExtensions.ipInSameNetwork(eachInterface.networkIP, server.IP)){
				IPEndPoint ep = new IPEndPoint(server.IP, eachInterface.port);
				SW_UDP_Packet packet = new SW_UDP_Packet();
				byte[] dataBuffer = new byte[NETWORK_GLOBALS.UDP_PACKET_SIZE];
				packet.message = NETWORK_GLOBALS.UDP_CLIENT_PING_MESSAGE;
				packet.receivedFromClientWithIP = 0;
				int len = packet.ToBuffer(dataBuffer, 0);
				eachInterface.Socket.Send(dataBuffer, len, ep);
			}
		}
		return NETWORK_GLOBALS.EXIT_FAILURE;
	}
	
	public int sendPing(string ip){
		// IPAddress.Parse throws FormatException for text that is not an address, and nothing here
		// catches it.
		return sendPing(IPAddress.Parse(ip));
	}
	
	/// <summary>
	/// Stops after the first interface in the same network and returns EXIT_SUCCESS; EXIT_FAILURE
	/// means no interface matched.
	/// </summary>
	public int sendPing(IPAddress newServerIP){
		foreach(infoNetworkInterface eachInterface in NETWORK_GLOBALS.networkInterfaces){
			if(IPAddressExtensions.ipInSameNetwork(eachInterface.networkIP, newServerIP)){
				IPEndPoint ep = new IPEndPoint(newServerIP, eachInterface.port);
				SW_UDP_Packet packet = new SW_UDP_Packet();
				byte[] dataBuffer = new byte[NETWORK_GLOBALS.UDP_PACKET_SIZE];
				packet.message = NETWORK_GLOBALS.UDP_CLIENT_PING_MESSAGE;
				packet.receivedFromClientWithIP = 0;
				int len = packet.ToBuffer(dataBuffer, 0);
				eachInterface.Socket.Send(dataBuffer, len, ep);
				return NETWORK_GLOBALS.EXIT_SUCCESS;
			}
		}
		return NETWORK_GLOBALS.EXIT_FAILURE;
	}
	
	
	/// <summary>
	/// Needs a server marked connected. The data, cut to UDP_DATA_SIZE chars, goes as
	/// UDP_BROADCAST_DATA from every interface in that server's network, and send errors are not
	/// caught here.
	/// </summary>
	public int sendBroadCastData(string data){
		SW_Server server = NETWORK_GLOBALS.serverList.findServerConnected();
		if(server == null){
			return NETWORK_GLOBALS.EXIT_FAILURE;
		}
		foreach(infoNetworkInterface eachInterface in NETWORK_GLOBALS.networkInterfaces){
			if(IPAddressExtensions.ipInSameNetwork(eachInterface.networkIP, server.IP)){
				IPEndPoint ep = new IPEndPoint(server.IP, eachInterface.port);
				SW_UDP_Packet packet = new SW_UDP_Packet();
				byte[] dataBuffer = new byte[NETWORK_GLOBALS.UDP_PACKET_SIZE];
				packet.message = NETWORK_GLOBALS.UDP_BROADCAST_DATA;
				for(int i = 0; i < NETWORK_GLOBALS.UDP_DATA_SIZE && i < data.Length; i++){
					packet.data[i] = data[i];
				}
				int len = packet.ToBuffer(dataBuffer, 0);
				eachInterface.Socket.Send(dataBuffer, len, ep);
			}
		}
		return NETWORK_GLOBALS.EXIT_FAILURE;
	}
	
	/// <summary>
	/// Same path as sendBroadCastData, but with UDP_FAST_DATA and idFunction 4.
	/// </summary>
	public int sendFastValue(string data){
		SW_Server server = NETWORK_GLOBALS.serverList.findServerConnected();
		if(server == null){
			return NETWORK_GLOBALS.EXIT_FAILURE;
		}
		foreach(infoNetworkInterface eachInterface in NETWORK_GLOBALS.networkInterfaces){
			if(IPAddressExtensions.ipInSameNetwork(eachInterface.networkIP, server.IP)){
				IPEndPoint ep = new IPEndPoint(server.IP, eachInterface.port);
				SW_UDP_Packet packet = new SW_UDP_Packet();
				byte[] dataBuffer = new byte[NETWORK_GLOBALS.UDP_PACKET_SIZE];
				packet.message = NETWORK_GLOBALS.UDP_FAST_DATA;
				packet.idFunction = 4;
				for(int i = 0; i < NETWORK_GLOBALS.UDP_DATA_SIZE && i < data.Length; i++){
					packet.data[i] = data[i];
				}
				int len = packet.ToBuffer(dataBuffer, 0);
				eachInterface.Socket.Send(dataBuffer, len, ep);
				if(Debug.isDebugBuild){
					Debug.Log("Sent Volume: " + data);
				}
			}
		}
		return NETWORK_GLOBALS.EXIT_FAILURE;
	}
	
	/// <summary>
	/// Sends through the given interface to server.IP on that interface's port with idFunction 10,
	/// without checking that the two share a network.
	/// </summary>
	public int sendFastValue(SW_Server server, infoNetworkInterface networkInterface,string data){
				if(server == null){
					return NETWORK_GLOBALS.EXIT_FAILURE;	
				}
				IPEndPoint ep = new IPEndPoint(server.IP, networkInterface.port);
				SW_UDP_Packet packet = new SW_UDP_Packet();
				byte[] dataBuffer = new byte[NETWORK_GLOBALS.UDP_PACKET_SIZE];
				packet.message = NETWORK_GLOBALS.UDP_FAST_DATA;
				packet.idFunction = 10;
				for(int index = 0; index < NETWORK_GLOBALS.UDP_DATA_SIZE && index < data.Length; index++){
					packet.data[index] = data[index];
				}
				int len = packet.ToBuffer(dataBuffer, 0);
				networkInterface.Socket.Send(dataBuffer, len, ep);
				if(Debug.isDebugBuild){
					Debug.Log("Sent Volume: " + data);
				}
		return NETWORK_GLOBALS.EXIT_FAILURE;
	}

	
	
}
