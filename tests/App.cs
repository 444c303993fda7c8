// Runs the app in the test's own process as the start (example/Host.cs) does: the host's scenes, level 0 first,
// the frame loop in real time, loopback only; and stand-in servers (stubs/Server) beside it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class App : IDisposable {
	public readonly string dataPath;
	MouseServer[] servers = new MouseServer[0];

	/// <summary>Starts the app; a data folder given again is a restart with what the app saved there.</summary>
	public App(string dataPath = null) {
		Environment.SetEnvironmentVariable("SW_NETWORK_INTERFACES", "lo");
		UnityEngine.Debug.isDebugBuild = false;
		Player.Reset();
		this.dataPath = dataPath ?? Directory.CreateTempSubdirectory("swarm").FullName;
		Application.persistentDataPath = this.dataPath;
		Host.RegisterScenes();
		Player.LoadLevel(0);
	}

	/// <summary>A stand-in server on 127.0.0.N, running in this process.</summary>
	public MouseServer Server(string name, int n, string pairing = "accept", bool unplugged = false, string data = "mouse.xml") {
		MouseServer server = new MouseServer(name, IPAddress.Parse("127.0.0." + n), pairing, unplugged,
			Path.Combine(AppContext.BaseDirectory, data));
		server.Start();
		Array.Resize(ref servers, servers.Length + 1);
		servers[servers.Length - 1] = server;
		return server;
	}

	/// <summary>Runs frames at 30 a second until the condition holds; false after the time-out.</summary>
	public bool RunUntil(Func<bool> condition, double seconds = 15) {
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds) {
			Player.Frame();
			if (condition()) return true;
			Thread.Sleep(33);
		}
		return false;
	}

	public void Run(double seconds) { RunUntil(() => false, seconds); }

	/// <summary>A host command (tap, send, key, screen, show); returns what it printed.</summary>
	public string Do(string command) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Host.Execute(command); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>Runs frames until `show` prints the text.</summary>
	public bool Shows(string text, double seconds = 15) { return RunUntil(() => Do("show").Contains(text), seconds); }

	/// <summary>From the start screen: taps the server's entry and pairs, up to "SwarmApp".</summary>
	public void ToSwarmApp(MouseServer server) {
		string entry = "/Canvas/ServerList/TouchArea/" + server.id;
		if (!RunUntil(() => GameObject.Find(entry) != null)) throw new Exception("server not listed");
		Do("tap " + entry);
		if (!RunUntil(() => GameObject.Find("/GUICanvas/WeldabexSettingsButton") != null)) throw new Exception("not paired");
	}

	/// <summary>From the start screen: pairs, and opens the settings scene from "SwarmApp".</summary>
	public void OpenSettings(MouseServer server) {
		ToSwarmApp(server);
		Do("tap /GUICanvas/WeldabexSettingsButton");
		if (!RunUntil(() => Player.LoadedLevelName == "Weldabex Settings")) throw new Exception("no settings scene");
	}

	public void Dispose() {
		Player.Reset();
		foreach (MouseServer server in servers) server.Stop();
	}
}
