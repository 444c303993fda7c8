// Stand-in for the PC software that owns the mouse: a console server the app finds, pairs with and configures.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Usage: Server [--name NAME] [--ip 127.0.0.N] [--pairing accept|deny|ask] [--unplugged] [--data FILE]
/// Console commands while running: plug, unplug, name NEWNAME, quit (and y/n to a pairing question).
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		string name = "Swarm PC", ipText = "127.0.0.2", pairing = "accept";
		string data = Path.Combine(AppContext.BaseDirectory, "mouse.xml");
		bool unplugged = false;
		for (int i = 0; i < args.Length; i++) {
			string option = args[i];
			if (option == "--unplugged") {
				unplugged = true;
			} else if (i + 1 < args.Length && option == "--name") {
				name = args[++i];
			} else if (i + 1 < args.Length && option == "--ip") {
				ipText = args[++i];
			} else if (i + 1 < args.Length && option == "--pairing") {
				pairing = args[++i];
			} else if (i + 1 < args.Length && option == "--data") {
				data = args[++i];
			} else {
				return usage("unknown option " + option);
			}
		}
		IPAddress ip;
		if (!IPAddress.TryParse(ipText, out ip) || ip.AddressFamily != AddressFamily.InterNetwork || ip.GetAddressBytes()[0] != 127) {
			return usage("--ip must be a loopback address 127.x.x.x, not " + ipText);
		}
		if (pairing != "accept" && pairing != "deny" && pairing != "ask") {
			return usage("--pairing must be accept, deny or ask");
		}

		MouseServer server = new MouseServer(name, ip, pairing, unplugged, data);
		try {
			server.Start();
		} catch (SocketException e) {
			Console.Error.WriteLine("cannot listen on " + ip + ": " + e.Message);
			return 1;
		}
		Console.WriteLine("server " + name + " (id " + server.id + ") on " + ip);

		ManualResetEvent quit = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
		using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; quit.Set(); });
		new Thread(() => readConsole(server, quit)) { IsBackground = true }.Start();
		quit.WaitOne();
		server.Stop();
		return 0;
	}

	/// <summary>Reads console commands; the end of input leaves the server running.</summary>
	static void readConsole(MouseServer server, ManualResetEvent quit) {
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (server.askPending && (line == "y" || line == "n")) {
				server.answer(line == "y");
			} else if (line == "plug" || line == "unplug") {
				server.plug(line == "plug");
				Console.WriteLine(line + "ged");
			} else if (line.StartsWith("name ")) {
				server.name = line.Substring(5).Trim();
				Console.WriteLine("name " + server.name);
			} else if (line == "quit") {
				quit.Set();
				return;
			} else if (line != "") {
				Console.WriteLine("commands: plug, unplug, name NEWNAME, quit");
			}
		}
		server.canAsk = false;	// nobody is left to answer a pairing question
		server.answer(false);
	}

	static int usage(string problem) {
		Console.Error.WriteLine(problem);
		Console.Error.WriteLine("usage: Server [--name NAME] [--ip 127.0.0.N] [--pairing accept|deny|ask] [--unplugged] [--data FILE]");
		return 2;
	}
}
