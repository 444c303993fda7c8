// Stand-in for the PC software's network side: discovery answers, pairing, and the mouse's settings document.
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

/// <summary>
/// Answers the app's UDP discovery and pings, pairs one app over TCP, sends it the settings
/// document and applies the setting commands it sends back. Loopback only.
/// </summary>
public class MouseServer {
	public string name;
	public readonly string id;
	public readonly IPAddress ip;
	public readonly string pairing;		// accept, deny or ask
	public bool askPending { get { return question != null; } }
	public bool canAsk = true;		// false once the console has ended: questions are then denied

	readonly XmlDocument doc = new XmlDocument();
	readonly XmlNode mouse;
	readonly object gate = new object();
	UdpClient unicast, broadcast;
	TcpListener listener;
	TcpClient app;				// the paired app, or null
	TaskCompletionSource<bool> question;	// the open pairing question (ask)

	public MouseServer(string name, IPAddress ip, string pairing, bool unplugged, string dataFile) {
		this.name = name;
		this.ip = ip;
		this.pairing = pairing;
		id = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(name))).ToLowerInvariant();
		doc.Load(dataFile);
		mouse = doc.SelectSingleNode("evvezo/products/weldabex");
		// the names the app decodes (profile and side-button names) are kept as the app reads them
		foreach (XmlNode node in mouse.SelectNodes("settings/current_profile_name | profiles/profile | sideButtons/*")) {
			node.InnerText = wire(node.InnerText);
		}
		if (unplugged) {
			set("general/weldabex_connected", 0);
		}
	}

	public void Start() {
		unicast = udp(ip, false);
		broadcast = udp(IPAddress.Parse("127.255.255.255"), true);	// shared by all servers
		listener = new TcpListener(ip, NETWORK_GLOBALS.TCP_PORT);
		listener.Start();
		run(() => receiveUdp(unicast));
		run(() => receiveUdp(broadcast));
		run(acceptApps);
	}

	public void Stop() {
		unicast?.Close();
		broadcast?.Close();
		listener?.Stop();
		lock (gate) {
			app?.Close();
			app = null;
		}
		answer(false);
	}

	/// <summary>The console's answer to an open pairing question.</summary>
	public void answer(bool accept) {
		question?.TrySetResult(accept);
	}

	public void plug(bool connected) {
		lock (gate) {
			set("general/weldabex_connected", connected ? 1 : 0);
		}
		sendDocument();
	}

	public string document() {
		lock (gate) {
			return doc.DocumentElement.OuterXml;
		}
	}

	/// <summary>
	/// A name in the form the app decodes: backslashes doubled for Regex.Unescape, then its UTF-8
	/// bytes, one a character.
	/// </summary>
	static string wire(string text) {
		return Encoding.Latin1.GetString(Encoding.UTF8.GetBytes(text.Replace("\\", "\\\\")));
	}

	static UdpClient udp(IPAddress address, bool shared) {
		UdpClient client = new UdpClient(AddressFamily.InterNetwork);
		client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, shared);
		client.Client.Bind(new IPEndPoint(address, NETWORK_GLOBALS.UDP_PORT_SEND));
		return client;
	}

	static void run(ThreadStart work) {
		new Thread(work) { IsBackground = true }.Start();
	}

	void receiveUdp(UdpClient socket) {
		while (true) {
			IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
			byte[] bytes;
			try {
				bytes = socket.Receive(ref sender);
			} catch (Exception) {
				return;		// closed
			}
			if (bytes.Length < NETWORK_GLOBALS.UDP_PACKET_SIZE || !IPAddress.IsLoopback(sender.Address)) {
				continue;
			}
			SW_UDP_Packet packet = new SW_UDP_Packet(false);
			packet.FromBuffer(bytes, 0);
			if (packet.packetId_type != NETWORK_GLOBALS.PACKET_ID_TYPE_CLIENT || packet.clientGotReplyFromServer) {
				continue;
			}
			if (packet.message == 0 || packet.message == NETWORK_GLOBALS.UDP_CLIENT_PING_MESSAGE) {
				reply(packet.message, sender.Address);
			} else if (packet.message == NETWORK_GLOBALS.UDP_BROADCAST_DATA && pairedWith(sender.Address)) {
				apply(new string(packet.data).TrimEnd('\0'));
			}
		}
	}

	void reply(uint message, IPAddress to) {
		SW_UDP_Packet packet = new SW_UDP_Packet(false);
		packet.message = message;
		packet.packetId_protocol = NETWORK_GLOBALS.PACKET_ID_PROTOCOL_UDP;
		packet.packetId_type = NETWORK_GLOBALS.PACKET_ID_TYPE_SERVER;
		packet.packetId_softwareLicensee = NETWORK_GLOBALS.LICENSEE_IDENTIFIER_EVVEZO;
		packet.versionNumber = NETWORK_GLOBALS.PG2_SOFTWARE_VERSION_NUMBER;
		id.CopyTo(0, packet.deviceID, 0, id.Length);
		string answerName = wire(name);	// the console may rename it meanwhile
		answerName.CopyTo(0, packet.deviceManufacturer, 0, Math.Min(answerName.Length, NETWORK_GLOBALS.PROP_VALUE_MAX));
		byte[] buffer = new byte[NETWORK_GLOBALS.UDP_PACKET_SIZE];
		int len = packet.ToBuffer(buffer, 0);
		try {
			unicast.Send(buffer, len, new IPEndPoint(to, NETWORK_GLOBALS.UDP_PORT_RECEIVE));
		} catch (Exception) {
			// closed, or nobody listens
		}
	}

	bool pairedWith(IPAddress address) {
		lock (gate) {
			return app != null && ((IPEndPoint)app.Client.RemoteEndPoint).Address.Equals(address);
		}
	}

	void acceptApps() {
		while (true) {
			TcpClient client;
			try {
				client = listener.AcceptTcpClient();
			} catch (Exception) {
				return;		// stopped
			}
			run(() => serve(client));
		}
	}

	/// <summary>One app connection: the pairing request, the answer, then the documents until it ends.</summary>
	void serve(TcpClient client) {
		NetworkStream stream = client.GetStream();
		byte[] buffer = new byte[NETWORK_GLOBALS.TCP_PACKET_SIZE];
		int got = 0;
		try {
			while (got < buffer.Length) {
				int n = stream.Read(buffer, got, buffer.Length - got);
				if (n == 0) {
					client.Close();
					return;
				}
				got += n;
			}
			SW_TCP_Packet request = new SW_TCP_Packet(false);
			request.FromBuffer(buffer, 0);
			string from = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
			string device = new string(request.deviceManufacturer).TrimEnd('\0');
			Console.WriteLine("pairing request from " + from + " (" + device + "): " + new string(request.data).TrimEnd('\0'));
			bool accepted = decide(from, device);
			Console.WriteLine(accepted ? "accepted " + from : "denied " + from);
			if (!accepted) {
				stream.Write(Encoding.UTF8.GetBytes("DENIED\n"));
				client.Close();
				return;
			}
			lock (gate) {
				app?.Close();	// a new app replaces the old one
				app = client;
				stream.Write(Encoding.UTF8.GetBytes("ACCEPTED\n"));
			}
			sendDocument();
			while (stream.Read(buffer, 0, buffer.Length) > 0) {
				// the app sends nothing more; reading only notices the end
			}
		} catch (Exception) {
			// closed by either side
		}
		lock (gate) {
			if (app == client) {
				app = null;
				Console.WriteLine("app disconnected");
			}
		}
		client.Close();
	}

	bool decide(string from, string device) {
		if (pairing != "ask" || !canAsk) {
			return pairing == "accept";
		}
		TaskCompletionSource<bool> open = new TaskCompletionSource<bool>();
		question = open;
		Console.WriteLine("accept pairing with " + device + " at " + from + "? (y/n)");
		bool accepted = open.Task.Result;
		question = null;
		return accepted;
	}

	void sendDocument() {
		lock (gate) {
			if (app == null) {
				return;
			}
			try {
				app.GetStream().Write(Encoding.UTF8.GetBytes(document() + "\n"));
			} catch (Exception) {
				// the reading side notices the end
			}
		}
	}

	/// <summary>
	/// Applies one "COMMAND|VALUE" from the app to the document so that the getter reads back what
	/// the setter sent, prints it and sends the document again.
	/// </summary>
	public void apply(string command) {
		string[] parts = command.Split('|');
		int value;
		if (parts.Length != 2 || !int.TryParse(parts[1], out value) || !change(parts[0], value)) {
			Console.WriteLine("unknown command " + command);
			return;
		}
		Console.WriteLine("applied " + command);
		sendDocument();
	}

	bool change(string command, int value) {
		lock (gate) {
			switch (command) {
			case "SettingsGeneral_setActiveProfile":
				XmlNodeList profiles = mouse.SelectNodes("profiles/profile");
				set("settings/current_profile", value);
				set("settings/current_profile_name", value >= 1 && value <= profiles.Count ? profiles[value - 1].InnerText : "Profile " + value);
				set("settings/set_default_profile", get("settings/default_profile") == value ? 1 : 0);
				return true;
			case "SettingsGeneral_setAutoSwitch": set("settings/autoswitch", value); return true;
			case "SettingsGeneral_setLedOn": set("settings/led_on", value); return true;
			case "SettingsGeneral_setLedEffect": set("settings/led_effect", value); return true;
			case "SettingsGeneral_setLedSpeed": set("settings/led_speed", value); return true;
			case "SettingsGeneral_setDefaultProfile":
				// 0 for the default profile leaves no desktop profile, so a profile switch keeps it off
				int current = get("settings/current_profile");
				if (value != 0) {
					set("settings/default_profile", current);
				} else if (get("settings/default_profile") == current) {
					set("settings/default_profile", 0);
				}
				set("settings/set_default_profile", value != 0 ? 1 : 0);
				return true;
			case "SettingsGeneral_setChangeDPI":
				// dpi_active is the 1-based step the getter's getActiveDPIButton returns
				if (value < 1 || value > 5) {
					return false;
				}
				set("dpi/dpi_active", value);
				set("settings/dpi_switcher_id", value);
				set("settings/dpi_switcher_txt", get("dpi/dpi_value_" + (value - 1)));
				return true;
			case "SettingsColor_setFlowFx": set("colorPicker/effect_flow_fx", value); return true;
			case "SettingsColor_setAmbientPresetColor": color("ambient", "preset", value); return true;
			case "SettingsColor_setAmbientCustomColor": color("ambient", "custom", value); return true;
			case "SettingsColor_setEventPresetColor": color("event", "preset", value); return true;
			case "SettingsColor_setEventCustomColor": color("event", "custom", value); return true;
			}
			int k = step(command, "DpiSteps_setDPIValueSelector");
			if (k != 0) {
				set("dpi/dpi_value_" + (k - 1), value);
				if (get("dpi/dpi_active") == k) {
					set("settings/dpi_switcher_txt", value);
				}
				return true;
			}
			k = step(command, "DpiSteps_setActivedDpiSelector");
			if (k != 0) {
				set("dpi/dpi_setting_" + (k - 1), value != 0 ? 1 : 0);
				int enabled = 0;
				for (int i = 0; i < 5; i++) {
					enabled += get("dpi/dpi_setting_" + i) != 0 ? 1 : 0;
				}
				set("settings/dpi_switcher_count", enabled);
				return true;
			}
			return false;
		}
	}

	/// <summary>The DPI step 1-5 that ends a command with this prefix, else 0.</summary>
	static int step(string command, string prefix) {
		int k;
		return command.StartsWith(prefix) && int.TryParse(command.Substring(prefix.Length), out k) && k >= 1 && k <= 5 ? k : 0;
	}

	/// <summary>The getter reads preset_or_custom 0 as preset, 1 as custom.</summary>
	void color(string channel, string kind, int item) {
		set("colorPicker/color_" + channel + "_" + kind + "_item", item);
		set("colorPicker/color_" + channel + "_preset_or_custom", kind == "custom" ? 1 : 0);
	}

	int get(string path) {
		return int.Parse(mouse.SelectSingleNode(path).InnerText);
	}

	void set(string path, object value) {
		mouse.SelectSingleNode(path).InnerText = value.ToString();
	}
}
