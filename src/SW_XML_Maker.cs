using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Xml;

/// <summary>
/// Saves the app's data - the auto-connect choice and the saved servers - as XML under
/// Application.persistentDataPath and reads it back at start.
/// </summary>
public class SW_XML_Maker {
	private const string FILE_NAME = "network_data.xml";

	public static void saveDataXML(){
		SW_ServerList serverList = NETWORK_GLOBALS.serverList;
		if(serverList == null){
			return;
		}
		XmlDocument doc = new XmlDocument();
		XmlElement root = doc.CreateElement("data");
		root.SetAttribute("autoConnect", serverList.autoConnect ? "1" : "0");
		foreach(SW_Server server in serverList.listOfServers){
			if(server.saveIt){
				XmlElement entry = doc.CreateElement("server");
				entry.SetAttribute("id", server.idServer);
				entry.SetAttribute("name", server.Name);
				entry.SetAttribute("ip", server.IP.ToString());
				root.AppendChild(entry);
			}
		}
		doc.AppendChild(root);
		try{
			doc.Save(Path.Combine(Application.persistentDataPath, FILE_NAME));
		}catch(Exception e){
			if(Debug.isDebugBuild){
				Debug.LogError(e.ToString());
			}
		}
	}

	/// <summary>
	/// A new server list with the saved data: saved servers stay inactive until discovery finds
	/// them. A missing or unreadable file gives an empty list without auto-connect.
	/// </summary>
	public static SW_ServerList loadDataXML(){
		SW_ServerList serverList = new SW_ServerList();
		string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
		if(!File.Exists(path)){
			return serverList;
		}
		try{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			serverList.autoConnect = doc.DocumentElement.GetAttribute("autoConnect") == "1";
			foreach(XmlElement entry in doc.DocumentElement.GetElementsByTagName("server")){
				SW_Server server = new SW_Server(IPAddress.Parse(entry.GetAttribute("ip")), entry.GetAttribute("name"), entry.GetAttribute("id").ToCharArray(), false);
				server.saveIt = true;
				serverList.AddServer(server);
			}
		}catch(Exception e){
			if(Debug.isDebugBuild){
				Debug.LogError(e.ToString());
			}
			return new SW_ServerList();
		}
		return serverList;
	}
}
