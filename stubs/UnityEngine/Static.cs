// Stands in for Unity's static services: Time, Screen, Input, Application, PlayerPrefs, Debug, Random, SystemInfo, Handheld, Network, GUI.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static Stopwatch clock = Stopwatch.StartNew();
		static double lastFrame = -1;

		/// <summary>Real seconds of the current frame (the first frame: 0.033), times timeScale.</summary>
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		internal static void BeginFrame()
		{
			double now = clock.Elapsed.TotalSeconds;
			float real = lastFrame < 0 ? 0.033f : (float)(now - lastFrame);
			lastFrame = now;
			frameCount++;
			deltaTime = real * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			clock = Stopwatch.StartNew();
			lastFrame = -1;
			deltaTime = time = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	/// <summary>Plain settable values; the host sets width, height and orientation when the device turns.</summary>
	public static class Screen
	{
		static ScreenOrientation current;
		static bool locked;	// a fixed orientation was written: the device does not turn until AutoRotation is written

		public static int width { get; set; }
		public static int height { get; set; }
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }

		/// <summary>Reads the way the device faces; writing AutoRotation leaves that as it is and lets the device turn, any other value turns to it and locks it there.</summary>
		public static ScreenOrientation orientation
		{
			get { return current; }
			set
			{
				if (value == ScreenOrientation.Unknown) return;
				locked = value != ScreenOrientation.AutoRotation;
				if (locked) current = value;
			}
		}

		/// <summary>The device turned (Player.Turn): the new size and the way it faces, unless the orientation is locked.</summary>
		internal static bool Turn(int newWidth, int newHeight, ScreenOrientation newOrientation)
		{
			if (locked) return false;
			width = newWidth;
			height = newHeight;
			current = newOrientation;
			return true;
		}

		static Screen() { Reset(); }

		internal static void Reset()
		{
			width = 1920;
			height = 1080;
			current = ScreenOrientation.LandscapeLeft;
			locked = false;
			fullScreen = true;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	/// <summary>Keys come from Player.PressKey; there is no mouse or touch, so nothing is ever pressed there.</summary>
	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return down.Contains(key); }

		internal static void Press(KeyCode key) { next.Add(key); }
		internal static void BeginFrame() { down = next; next = new HashSet<KeyCode>(); }
		internal static void Clear() { down.Clear(); next.Clear(); }
	}

	public static class Application
	{
		static string dataPath;
		internal static bool quitRequested, hasQuit;

		/// <summary>Settable; default: env UNITY_PERSISTENT_DATA_PATH, else a folder under local app data (or temp). Created on read.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					dataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(dataPath))
					{
						string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
						dataPath = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "UnityPlayer");
					}
				}
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void LoadLevel(int index) { Player.LoadLevel(index); }
		public static void LoadLevel(string name) { Player.LoadLevel(name); }

		/// <summary>At the end of the frame (at once between frames): OnApplicationQuit to every script, PlayerPrefs saved, every object destroyed.</summary>
		public static void Quit()
		{
			if (Engine.inFrame) quitRequested = true;
			else DoQuit();
		}

		internal static void DoQuit()
		{
			if (hasQuit) return;
			hasQuit = true;
			quitRequested = false;
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (!mb.dead && mb.awoken && mb.gameObject.activeInHierarchy) Engine.Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
			Engine.DestroyAll();
		}
	}

	/// <summary>Kept in PlayerPrefs.json under persistentDataPath: read on first use, written by Save (and at quit).</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string storeFile;

		static Store S
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (store == null || storeFile != file)
				{
					storeFile = file;
					store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) ?? new Store() : new Store();
				}
				return store;
			}
		}

		static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

		public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return S.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; }
		public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; }
		public static void SetString(string key, string value) { Remove(key); S.strings[key] = value; }
		public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }

		public static void Save()
		{
			if (store != null) File.WriteAllText(storeFile, JsonSerializer.Serialize(store));
		}

		internal static void Forget() { store = null; }
	}

	/// <summary>Everything goes to standard error.</summary>
	public static class Debug
	{
		public static bool isDebugBuild { get; set; } = true;
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception)
		{
			string trace = exception.StackTrace ?? "";
			int cut = trace.IndexOf("   at System.Reflection.", StringComparison.Ordinal);
			Console.Error.WriteLine(exception.GetType().Name + ": " + exception.Message + "\n" + (cut > 0 ? trace.Substring(0, cut).TrimEnd() : trace));
		}
		public static void DebugBreak() { }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		/// <summary>max is exclusive.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
	}

	/// <summary>No activity indicator can be shown here.</summary>
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public static class Network
	{
		static NetworkPlayer? me;

		public static NetworkPlayer player { get { return (me ?? (me = new NetworkPlayer(FirstIPv4()))).Value; } }

		// This machine's first IPv4 address on an interface that is up (not loopback), else 127.0.0.1; asks nothing on the network.
		static string FirstIPv4()
		{
			try
			{
				foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
					foreach (UnicastIPAddressInformation a in ni.GetIPProperties().UnicastAddresses)
						if (a.Address.AddressFamily == AddressFamily.InterNetwork) return a.Address.ToString();
				}
			}
			catch (NetworkInformationException) { }
			return "127.0.0.1";
		}
	}

	public struct NetworkPlayer
	{
		public NetworkPlayer(string ip) { ipAddress = ip; }
		public string ipAddress { get; }
	}

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
	}

	/// <summary>Immediate-mode GUI draws nothing here: buttons are never pressed, text fields keep their text.</summary>
	public static class GUI
	{
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static bool Button(Rect position, string text) { return false; }
		public static string TextField(Rect position, string text) { return text; }
	}
}
