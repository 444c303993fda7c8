using System.Collections.Generic;

/// <summary>
/// Ports, packet sizes, timers and message ids shared by the UDP and TCP classes, and the lists
/// they fill: the servers found, the network interfaces used and the received broadcast data.
/// </summary>
public class NETWORK_GLOBALS {
	public const int EXIT_SUCCESS = 0;
	public const int EXIT_FAILURE = -1;

	public const int UDP_PORT_SEND = 47810;		// servers listen here
	public const int UDP_PORT_RECEIVE = 47811;	// the app listens here
	public const int TCP_PORT = 47812;

	public const int SYSTEM_ID_SIZE = 32;
	public const int PROP_VALUE_MAX = 92;
	public const int TCP_DATA_SIZE = 256;
	public const int TCP_PACKET_SIZE = 10 * 4 + SYSTEM_ID_SIZE + 2 * PROP_VALUE_MAX + TCP_DATA_SIZE;
	public const int UDP_DATA_SIZE = 256;
	public const int UDP_PACKET_SIZE = 8 * 4 + SYSTEM_ID_SIZE + PROP_VALUE_MAX + UDP_DATA_SIZE;

	public const uint LICENSEE_IDENTIFIER_EVVEZO = 1;
	public const uint PACKET_ID_PROTOCOL_UDP = 17;
	public const uint PACKET_ID_TYPE_CLIENT = 1;
	public const uint PACKET_ID_TYPE_SERVER = 2;
	public const uint PG2_SOFTWARE_VERSION_NUMBER = 1;

	// UDP messages; a discovery packet carries 0
	public const uint UDP_CLIENT_PING_MESSAGE = 1;
	public const uint UDP_DISCONNECT_FROM_SERVER = 2;
	public const uint UDP_BROADCAST_DATA = 3;
	public const uint UDP_FAST_DATA = 4;

	// timers in seconds
	public static float UDP_BROADCAST_SENDER_TIMER = UDP_BROADCAST_SENDER_TIMER_DISCONNECTED;
	public const float UDP_BROADCAST_SENDER_TIMER_CONNECTED = 3.0f;
	public const float UDP_BROADCAST_SENDER_TIMER_DISCONNECTED = 1.0f;
	public const float UDP_SERVER_TIMEOUT = 6.0f;
	public const float UDP_SERVER_TIMEOUT_CHECKING = 1.0f;
	public const float UDP_SOCKET_TIMEOUT = 30.0f;
	public const float TCP_SENDER_LIFESIGNAL_TIMER = 2.0f;

	public static SW_ServerList serverList;
	public static List<infoNetworkInterface> networkInterfaces = new List<infoNetworkInterface>();
	public static Queue<string> playerMovement = new Queue<string>();
}
