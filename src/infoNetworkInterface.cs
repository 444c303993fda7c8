using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

/// <summary>
/// One IPv4 network interface the app searches on: its address and mask, the broadcast end point
/// of its subnet, the servers' port and a socket bound to the interface that may broadcast.
/// </summary>
public class infoNetworkInterface {
	public IPAddress networkIP;
	public IPAddress mask;
	public int port;
	public UdpClient Socket;
	public IPEndPoint EndPoint;

	public infoNetworkInterface(IPAddress ip, IPAddress subnetMask){
		networkIP = ip;
		mask = subnetMask;
		port = NETWORK_GLOBALS.UDP_PORT_SEND;
		byte[] broadcast = ip.GetAddressBytes();
		byte[] maskBytes = subnetMask.GetAddressBytes();
		for(int i = 0; i < broadcast.Length; i++){
			broadcast[i] |= (byte)~maskBytes[i];
		}
		EndPoint = new IPEndPoint(new IPAddress(broadcast), NETWORK_GLOBALS.UDP_PORT_SEND);
		Socket = new UdpClient(new IPEndPoint(ip, 0));
		Socket.EnableBroadcast = true;
	}

	/// <summary>
	/// Every IPv4 address of every interface that is up; when the environment variable
	/// SW_NETWORK_INTERFACES is set (interface names, comma-separated, e.g. "lo") only those.
	/// </summary>
	public static List<infoNetworkInterface> listInterfaces(){
		List<infoNetworkInterface> list = new List<infoNetworkInterface>();
		string setting = Environment.GetEnvironmentVariable("SW_NETWORK_INTERFACES");
		List<string> names = new List<string>();
		if(!string.IsNullOrEmpty(setting)){
			foreach(string name in setting.Split(',')){
				names.Add(name.Trim());
			}
		}
		foreach(NetworkInterface eachInterface in NetworkInterface.GetAllNetworkInterfaces()){
			if(eachInterface.OperationalStatus != OperationalStatus.Up || (names.Count > 0 && !names.Contains(eachInterface.Name))){
				continue;
			}
			foreach(UnicastIPAddressInformation address in eachInterface.GetIPProperties().UnicastAddresses){
				if(address.Address.AddressFamily == AddressFamily.InterNetwork){
					IPAddress subnetMask = address.IPv4Mask;
					if(subnetMask == null || subnetMask.Equals(IPAddress.Any)){
						subnetMask = IPAddress.Parse("255.255.255.0");
					}
					list.Add(new infoNetworkInterface(address.Address, subnetMask));
				}
			}
		}
		return list;
	}
}
