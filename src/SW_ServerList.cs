using System;
using System.Collections.Generic;
using System.Net;

/// <summary>
/// The servers the app knows (NETWORK_GLOBALS.serverList) and the auto-connect choice. The UDP
/// receive thread adds servers while the main thread reads them, so every access is locked and
/// listOfServers hands out a copy.
/// </summary>
public class SW_ServerList {
	public bool autoConnect;
	private List<SW_Server> servers = new List<SW_Server>();

	public List<SW_Server> listOfServers {
		get { lock(servers){ return new List<SW_Server>(servers); } }
	}

	public int Count {
		get { lock(servers){ return servers.Count; } }
	}

	// a server is listed once: one with the same id is not added again (two answers may arrive at
	// once, a saved server may answer from a new address), and one registered by address without an
	// id takes the new id; the listed one takes the answer's address, name and state
	public void AddServer(SW_Server server){
		lock(servers){
			SW_Server listed = findServer(s => (s.idServer.Length > 0 && s.idServer == server.idServer) || (s.idServer.Length == 0 && s.IP.Equals(server.IP)));
			if(listed == null){
				servers.Add(server);
			}else{
				listed.IP = server.IP;
				listed.idServer = server.idServer;
				listed.Name = server.Name;
				listed.active = server.active;
				listed.lastPacket_UDP = server.lastPacket_UDP;
			}
		}
	}

	public void RemoveServer(string id){
		lock(servers){
			servers.RemoveAll(s => s.idServer == id);
		}
	}

	public SW_Server findServerBySession(string session, IPAddress ip){
		return findServer(s => s.idServer == session && s.IP.Equals(ip));
	}

	public SW_Server findServerByIp(IPAddress ip){
		return findServer(s => s.IP.Equals(ip));
	}

	// null for an empty or unknown id
	public SW_Server findServerById(string id){
		if(string.IsNullOrEmpty(id)){
			return null;
		}
		return findServer(s => s.idServer == id);
	}

	public SW_Server findServerConnected(){
		return findServer(s => s.connected);
	}

	private SW_Server findServer(Predicate<SW_Server> match){
		lock(servers){
			return servers.Find(match);
		}
	}
}
