// The start: a console host playing the Unity player's part for the app. It registers the scene builders
// (build index 0 = the start screen, "SwarmApp", "Weldabex Settings"), loads level 0, runs the frame loop at
// 30 frames a second in real time, and between frames executes the commands read from standard input:
// tap PATH, send PATH METHOD [ARG], key NAME, screen WIDTH HEIGHT, show, wait SECONDS, quit (end of input quits too).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Host {
	static readonly ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
	static volatile bool inputEnded;
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double waitUntil;

	static int Main() {
		RegisterScenes();

		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) commands.Enqueue(line);
			inputEnded = true;
		});
		reader.IsBackground = true;
		reader.Start();

		Player.LoadLevel(0);
		// Run ends with the player's quit sequence: OnApplicationQuit to every script (SW_NetworkManager closes
		// its sockets), PlayerPrefs saved, everything destroyed.
		Player.Run(30, BetweenFrames);
		Console.Out.Flush();
		Environment.Exit(0);
		return 0;
	}

	/// <summary>The scenes in build order: 0 = the start screen, "SwarmApp", "Weldabex Settings".</summary>
	public static void RegisterScenes() {
		Player.AddScene("Start", StartScene.Build);
		Player.AddScene("SwarmApp", SwarmAppScene.Build);
		Player.AddScene("Weldabex Settings", SettingsScene.Build);
	}

	/// <summary>Runs queued commands until a wait; false stops the loop (quit, or input ended and all done).</summary>
	static bool BetweenFrames() {
		while (clock.Elapsed.TotalSeconds >= waitUntil) {
			bool ended = inputEnded;
			string line;
			if (!commands.TryDequeue(out line)) return !ended;
			try {
				if (!Execute(line.Trim())) return false;
			} catch (Exception e) {
				Console.WriteLine("error in '" + line.Trim() + "': " + e.GetBaseException().Message);
			}
		}
		return true;
	}

	/// <summary>One command line; false means quit.</summary>
	public static bool Execute(string line) {
		if (line.Length == 0 || line.StartsWith("#")) return true;
		int cut = line.IndexOf(' ');
		string verb = cut < 0 ? line : line.Substring(0, cut);
		string rest = cut < 0 ? "" : line.Substring(cut + 1).Trim();
		List<string> args = Split(rest);
		switch (verb) {
		case "tap": Tap(Unquote(rest)); break;
		case "send":
			if (args.Count < 2) { Console.WriteLine("usage: send PATH METHOD [ARG]"); break; }
			Send(args[0], args[1], args.Count > 2 ? string.Join(" ", args.GetRange(2, args.Count - 2)) : null);
			break;
		case "key": Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
		case "screen":
			if (!Player.Turn(int.Parse(args[0]), int.Parse(args[1]))) Console.WriteLine("orientation locked");
			break;
		case "show": Show(); break;
		case "wait": waitUntil = clock.Elapsed.TotalSeconds + double.Parse(rest, CultureInfo.InvariantCulture); break;
		case "quit": return false;
		default: Console.WriteLine("unknown command " + verb); break;
		}
		return true;
	}

	static void Tap(string path) {
		GameObject go = GameObject.Find(path);
		if (go == null) { Console.WriteLine("no object " + path); return; }
		UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>();
		if (button != null) { button.onClick.Invoke(); return; }
		BoxCollider touchArea = go.GetComponent<BoxCollider>();
		if (touchArea != null && !touchArea.enabled) { Console.WriteLine("not touchable " + path); return; }
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnPress", false);
		UICamera.Notify(go, "OnClick", null);
	}

	/// <summary>SendMessage with the argument converted to the parameter type of a method of that name.</summary>
	static void Send(string path, string method, string arg) {
		GameObject go = GameObject.Find(path);
		if (go == null) { Console.WriteLine("no object " + path); return; }
		if (arg == null) { go.SendMessage(method); return; }
		object value = arg;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == method && m.GetParameters().Length == 1) {
					Type t = m.GetParameters()[0].ParameterType;
					if (t != typeof(string) && t != typeof(object))
						value = Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
					goto found;
				}
		found:
		go.SendMessage(method, value);
	}

	/// <summary>Every active object in hierarchy order: texts, visible labels, pop-ups, toggles, active buttons, cameras that render.</summary>
	static void Show() {
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null) ShowTree(t, "");
		Console.WriteLine("--");
	}

	static void ShowTree(Transform t, string parentPath) {
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy) return;
		string path = parentPath + "/" + go.name;
		float alpha = Alpha(t);
		if (alpha > 0f) {
			if (go.GetComponent<StandardPopUp>() is StandardPopUp popup && popup.enabled) Console.WriteLine("popup " + path);
			if (go.GetComponent<UIToggle>() is UIToggle toggle) Console.WriteLine("toggle " + path + ": " + (toggle.value ? "on" : "off"));
			if (go.GetComponent<StandardButton>() is StandardButton sb && sb.isActivated) Console.WriteLine("active " + path);
			if (go.GetComponent<UILabel>() is UILabel label)
				Console.WriteLine(path + ": " + OneLine(label.text) + (alpha < 1f ? " (alpha " + alpha.ToString("0.00", CultureInfo.InvariantCulture) + ")" : ""));
		}
		if (go.GetComponent<Camera>() is Camera cam && cam.enabled) Console.WriteLine("camera " + path + " at x " + t.position.x.ToString(CultureInfo.InvariantCulture));
		if (go.GetComponent<UnityEngine.UI.Toggle>() is UnityEngine.UI.Toggle uToggle) Console.WriteLine("toggle " + path + ": " + (uToggle.isOn ? "on" : "off"));
		if (go.GetComponent<UnityEngine.UI.Text>() is UnityEngine.UI.Text text) Console.WriteLine(path + ": " + OneLine(text.text));
		foreach (Transform child in t) ShowTree(child, path);
	}

	/// <summary>NGUI's final alpha: the product of the widget and panel alphas from the object up to its root.</summary>
	static float Alpha(Transform t) {
		float a = 1f;
		for (; t != null; t = t.parent) {
			UIWidget w = t.GetComponent<UIWidget>();
			if (w != null) a *= w.alpha;
			UIPanel p = t.GetComponent<UIPanel>();
			if (p != null) a *= p.alpha;
		}
		return a;
	}

	static string OneLine(string s) { return s == null ? "" : s.Replace("\r", "").Replace("\n", "\\n"); }

	static string Unquote(string s) { return s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s; }

	/// <summary>Words split by spaces; "double quotes" keep a path with spaces together.</summary>
	static List<string> Split(string s) {
		List<string> words = new List<string>();
		int i = 0;
		while (i < s.Length) {
			if (s[i] == ' ') { i++; continue; }
			int end;
			if (s[i] == '"') {
				end = s.IndexOf('"', i + 1);
				if (end < 0) end = s.Length;
				words.Add(s.Substring(i + 1, end - i - 1));
				i = end + 1;
			} else {
				end = s.IndexOf(' ', i);
				if (end < 0) end = s.Length;
				words.Add(s.Substring(i, end - i));
				i = end;
			}
		}
		return words;
	}
}
