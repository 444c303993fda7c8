using System.Net;
using System.Net.Sockets;

/// <summary>
/// The socket and end point handed through UdpClient.BeginReceive to SW_UDP_Client.ReceiveCallback.
/// </summary>
public class UdpState {
	public UdpClient udpSocket;
	public IPEndPoint dataPoint;

	public UdpState(){
	}

	public UdpState(UdpClient socket, IPEndPoint ep){
		udpSocket = socket;
		dataPoint = ep;
	}
}
