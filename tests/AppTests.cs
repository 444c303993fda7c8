/*
 * Tests drive the running app through App's text commands ("tap", "show", "screen", "send", "key")
 * and judge it by the lines "show" prints, by GameObject.Find and by Unity state such as Screen,
 * Application and Time. Most tests create an App in a using block, reach a screen through
 * app.Server with OpenSettings or ToSwarmApp, and then step frames with Run or RunUntil. The
 * Escape test instead starts the built program as a child process, types commands into its
 * standard input, reads its standard output and runs a server in this process. The static helpers
 * at the end read texts and bar values and poll in real time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class AppTests {
	/// <summary>
	/// Absolute scene paths as GameObject.Find takes them, ending in a slash so a child name can be
	/// appended; the tests also reach the Portrait copies of the same panels and menus.
	/// </summary>
	const string AppPanel = "/Landscape/Panels/App/", HelpPanel = "/Landscape/Panels/Help/", Menu = "/Landscape/Menu/";
	const string SystemPage = "/ScreensLandscape/System/ScreenCanvas/", Home = "/ScreensLandscape/Home/ScreenCanvas/";

	[Fact]
	public void AppSettings_StatusBarAndLockSetTheScreen_SwitchTheirLook_SleepKeepsTheScreenOn() {
		using (App app = new App()) {
			// Set to -1 first, so the assertion below can only pass if opening the settings set
			// the frame rate to 30.
			Application.targetFrameRate = -1;
			app.OpenSettings(app.Server("PC One", 2));
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
			Assert.Equal(30, Application.targetFrameRate);
			Assert.True(Screen.fullScreen);
			app.Do("tap " + Menu + "App");

			// Each tap flips the toggle. Turned on, the app leaves full screen and the checkbox
			// shows activeFrame in place of normalFrame. GameObject.Find returns null for an
			// inactive object, so the null checks also cover a frame that exists but is hidden.
			app.Do("tap " + AppPanel + "StatusBar");
			Assert.False(Screen.fullScreen);
			Assert.NotNull(GameObject.Find(AppPanel + "StatusBar/Checkbox/activeFrame"));
			Assert.Null(GameObject.Find(AppPanel + "StatusBar/Checkbox/normalFrame"));
			app.Do("tap " + AppPanel + "StatusBar");
			Assert.True(Screen.fullScreen);
			Assert.Null(GameObject.Find(AppPanel + "StatusBar/Checkbox/activeFrame"));

			// Locked, the device does not turn: the landscape layout stays.
			app.Do("tap " + AppPanel + "LockRotation");
			// Steps 0.2 seconds of frames before checking, and the portrait layout's copy of the
			// toggle must also read on.
			app.Run(0.2);
			Assert.Contains("toggle " + AppPanel + "LockRotation: on", app.Do("show"));
			Assert.NotNull(GameObject.Find(AppPanel + "LockRotation/Checkbox/activeFrame"));
			Assert.True(GameObject.Find("/Portrait/Panels/App/LockRotation").GetComponent<UIToggle>().value);
			// While locked, the screen command answers with a message, and Screen.width is still
			// 1920 half a second later, so the landscape menu stays.
			Assert.Contains("orientation locked", app.Do("screen 1080 1920"));
			app.Run(0.5);
			Assert.Equal(1920, Screen.width);
			Assert.Contains(Menu + "App/Label: App", app.Do("show"));

			app.Do("tap " + AppPanel + "LockRotation");
			app.Run(0.2);
			// Unlocked, the same command prints nothing and the portrait menu appears.
			Assert.Equal("", app.Do("screen 1080 1920"));
			Assert.True(app.Shows("/Portrait/Menu/App/Label: App"));
			Assert.False(GameObject.Find("/Portrait/Panels/App/LockRotation").GetComponent<UIToggle>().value);
		}
	}

	/// <summary>Escape kills the process, so the start runs as a child process beside a server in this one.</summary>
	[Fact]
	public void Escape_ClosesTheConnection_AndEndsTheApp() {
		// The server's console output goes into a synchronized wrapper around log, so the test can
		// search it for the disconnect while other threads write. The finally block restores the
		// real console.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		TextWriter serverLog = TextWriter.Synchronized(log);
		Console.SetOut(serverLog);
		MouseServer pc = new MouseServer("PC Exit", IPAddress.Parse("127.0.0.5"), "accept", false, Path.Combine(AppContext.BaseDirectory, "mouse.xml"));
		Process app = null;
		try {
			pc.Start();
			// Starts the built program from the test output folder with all three standard streams
			// redirected. Commands go in as lines on standard input, and "show" output comes back
			// on standard output.
			ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Example")) {
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
			// The child is limited to the loopback interface and given a newly created temporary
			// directory as its persistent data path on every run.
			start.Environment["SW_NETWORK_INTERFACES"] = "lo";
			start.Environment["UNITY_PERSISTENT_DATA_PATH"] = Directory.CreateTempSubdirectory("swarm").FullName;
			app = Process.Start(start);
			StringBuilder screen = new StringBuilder();
			// Output events arrive on other threads, so the appends here and the reads in shows
			// use the same lock.
			app.OutputDataReceived += (s, e) => { lock (screen) screen.AppendLine(e.Data); };
			// Standard error is read and thrown away, so a full error pipe cannot stall the child.
			app.ErrorDataReceived += (s, e) => { };
			app.BeginOutputReadLine();
			app.BeginErrorReadLine();
			// Sends a "show" and then searches everything printed so far. The reply may arrive
			// later, so callers repeat it through Until.
			Func<string, bool> shows = text => { app.StandardInput.WriteLine("show"); lock (screen) return screen.ToString().Contains(text); };

			// The server list entry is named after the server's id.
			string entry = "/Canvas/ServerList/TouchArea/" + pc.id;
			Assert.True(Until(() => shows(entry)));
			app.StandardInput.WriteLine("tap " + entry);
			Assert.True(Until(() => shows("/GUICanvas/Fps")));
			Assert.False(app.HasExited);

			// Escape must end the process within five seconds with a non-zero exit code, and the
			// server's log must then report the disconnect.
			app.StandardInput.WriteLine("key Escape");
			Assert.True(app.WaitForExit(5000));
			Assert.NotEqual(0, app.ExitCode);
			Assert.True(Until(() => { lock (serverLog) return log.ToString().Contains("app disconnected"); }));
		} finally {
			Console.SetOut(console);
			// A child still running after a failed assertion is killed so it does not outlive the
			// test.
			if (app != null && !app.HasExited) app.Kill();
			pc.Stop();
		}
	}

	[Fact]
	public void Help_OpensAndCloses_LinksOpenTheirAddresses_ErrorHelpOpensTheGuide() {
		using (App app = new App()) {
			app.OpenSettings(app.Server("PC One", 2));
			Assert.DoesNotContain(HelpPanel, app.Do("show"));
			app.Do("tap " + Menu + "Help");
			Assert.True(app.Shows(HelpPanel + "Terms: Terms of use"));

			// Each link's tap output contains an OpenURL line. The newline after the first address
			// keeps a longer address that starts the same way from matching.
			Assert.Contains("OpenURL: http://www.vendor.example\n", app.Do("tap " + HelpPanel + "Terms"));
			Assert.Contains("OpenURL: http://www.vendor.example/de-en/Home/Privacy-Policy/", app.Do("tap " + HelpPanel + "Privacy"));
			Assert.Contains("OpenURL: http://www.vendor.example/de-en/Support/Support-Form/", app.Do("tap " + HelpPanel + "Support"));
			Assert.Contains("OpenURL: https://www.youtube.com/user/examplestudios", app.Do("tap " + HelpPanel + "Videos"));
			Assert.Contains("OpenURL: http://www.vendor.example/Products/Gaming-Software/Swarm/", app.Do("tap " + HelpPanel + "WebHelp"));

			string guide = "popup /PopUpsLandscape/ConnectionHelp";
			app.Do("tap " + HelpPanel + "ConnectionHelp");
			Assert.Contains(guide, app.Do("show"));
			app.Do("tap /PopUpsLandscape/ConnectionHelp/Okay");
			Assert.DoesNotContain(guide, app.Do("show"));
			app.Do("tap " + Menu + "Back");
			// The panel goes away over the following frames, so the check polls instead of reading
			// once.
			Assert.True(app.RunUntil(() => !app.Do("show").Contains(HelpPanel)));

			// No server at 127.0.0.9: "Cannot connect ... Please read connection help", whose Help opens the guide.
			app.Do("tap " + Menu + "Connection");
			app.Do("tap /Landscape/Panels/Connection/ManageHosts");
			app.Do("tap /PopUpsLandscape/ManageHosts/AddHost");
			// "send" hands the AddHost popup the typed address. Nothing answers there, so the
			// connection error popup must follow.
			app.Do("send /PopUpsLandscape/AddHost sendInput 127.0.0.9");
			Assert.True(app.Shows("popup /PopUpsLandscape/ConnectionError"));
			app.Do("tap /PopUpsLandscape/ConnectionError/Help");
			string screen = app.Do("show");
			Assert.Contains(guide, screen);
			// Tapping Help in the error popup must open the guide and close the error popup.
			Assert.DoesNotContain("popup /PopUpsLandscape/ConnectionError", screen);
		}
	}

	[Fact]
	public void Navigation_MenuMarksTheEntry_PartnersSwitch_TabsAndSlideNavigationMove_FullScreenPopUpsStartHidden() {
		using (App app = new App()) {
			app.OpenSettings(app.Server("PC One", 2));
			// The full-screen popups exist but start inactive, which Find reports as null.
			Assert.Null(GameObject.Find("/Landscape/Fullscreen/ColorPicker"));
			Assert.Null(GameObject.Find("/Landscape/DPI/PopUp"));
			Assert.Contains(Menu + "SlideNav/Settings: Settings\n", app.Do("show"));

			app.Do("tap " + Menu + "App");
			UISprite navigation = GameObject.Find(Menu + "SlideNav").GetComponent<UISprite>();
			// After a panel opens, the slide navigation must fade below alpha 0.01 within
			// RunUntil's limit of 2.
			Assert.True(app.RunUntil(() => navigation.alpha < 0.01f, 2));
			string screen = app.Do("show");
			Assert.Contains("active " + Menu + "App\n", screen);
			Assert.DoesNotContain("active " + Menu + "Connection\n", screen);
			// The current menu entry's button stays in the Disabled state. Switching to Connection
			// returns App to Normal.
			Assert.Equal(UIButtonColor.State.Disabled, GameObject.Find(Menu + "App").GetComponent<UIButton>().state);
			app.Do("tap " + Menu + "Connection");
			screen = app.Do("show");
			Assert.Contains("active " + Menu + "Connection\n", screen);
			Assert.DoesNotContain("active " + Menu + "App\n", screen);
			Assert.Equal(UIButtonColor.State.Normal, GameObject.Find(Menu + "App").GetComponent<UIButton>().state);

			// The navigation button shows its marker only while pressed; Back closes the panels and the slide navigation returns.
			GameObject back = GameObject.Find(Menu + "Back");
			// Press and release are sent as separate messages, so the marker can be checked while
			// the button is still held.
			UICamera.Notify(back, "OnPress", true);
			Assert.NotNull(GameObject.Find(Menu + "Back/Marker"));
			UICamera.Notify(back, "OnPress", false);
			UICamera.Notify(back, "OnClick", null);
			Assert.Null(GameObject.Find(Menu + "Back/Marker"));
			Assert.True(app.RunUntil(() => navigation.alpha > 0.99f, 2));

			Transform slides = GameObject.Find("/Landscape/Slides").transform;
			app.Do("tap " + Menu + "SlideNav/Buttons");
			// Buttons moves the slide strip one landscape screen width to the left, to x -1920,
			// and Settings brings it back to 0.
			Assert.True(app.RunUntil(() => slides.localPosition.x == -1920f, 5));
			app.Do("tap " + Menu + "SlideNav/Settings");
			Assert.True(app.RunUntil(() => slides.localPosition.x == 0f, 5));

			// Channel tabs of the colour picker: turning one on turns its contrast partner off; turning it off leaves the partner.
			string picker = "/Landscape/Fullscreen/ColorPicker/";
			app.Do("tap /Landscape/LEDColors");
			Assert.Contains("active " + picker + "Ambient\n", app.Do("show"));
			// Event is the contrast partner of Ambient, which is active by default. Turning Event
			// on turns Ambient off, and turning Event off again does not bring Ambient back.
			app.Do("tap " + picker + "Event");
			screen = app.Do("show");
			Assert.Contains("active " + picker + "Event\n", screen);
			Assert.DoesNotContain("active " + picker + "Ambient\n", screen);
			app.Do("tap " + picker + "Event");
			screen = app.Do("show");
			Assert.DoesNotContain("active " + picker + "Event\n", screen);
			Assert.DoesNotContain("active " + picker + "Ambient\n", screen);
		}
	}

	[Fact]
	public void Orientation_TurnSwitchesLayoutAndCamera_TabsAndMenusMove_ButtonOpensTheSettings() {
		using (App app = new App()) {
			app.ToSwarmApp(app.Server("PC One", 2));
			Assert.Contains("camera /RenderCamLandscape at x 0\n", app.Do("show"));
			app.Do("tap /GUICanvas/Tabs/Tab1");
			// Tab1 moves the landscape render camera one landscape width, to x 1920. The portrait
			// camera stands at 1080, the portrait width.
			Assert.True(app.Shows("camera /RenderCamLandscape at x 1920\n", 5));
			Assert.Equal(1080f, GameObject.Find("/RenderCamPortrait").transform.position.x);

			app.Do("screen 1080 1920");
			app.Run(0.1);
			string screen = app.Do("show");
			Assert.Contains("camera /RenderCamPortrait at x 1080\n", screen);
			Assert.DoesNotContain("camera /RenderCamLandscape", screen);
			// A square screen keeps the portrait layout: Player.Turn treats width greater than
			// height as landscape and anything else as portrait, so 1080 by 1080 counts as
			// portrait.
			app.Do("screen 1080 1080");
			app.Run(0.1);
			Assert.Contains("camera /RenderCamPortrait at x 1080\n", app.Do("show"));
			app.Do("screen 1920 1080");
			app.Run(0.1);
			Assert.Contains("camera /RenderCamLandscape at x 1920\n", app.Do("show"));

			SettingsMenu general = GameObject.Find("/ScreensLandscape/Menu/ScreenCanvas/Menus/General").GetComponent<SettingsMenu>();
			SettingsMenu about = GameObject.Find("/ScreensLandscape/Menu/ScreenCanvas/Menus/About").GetComponent<SettingsMenu>();
			Assert.True(general.isOpen);
			// Opening About closes General, so only one of the two menus is open at a time.
			app.Do("tap /ScreensLandscape/Menu/ScreenCanvas/Menus/ShowAbout");
			Assert.True(about.isOpen);
			Assert.False(general.isOpen);

			app.Do("tap /GUICanvas/WeldabexSettingsButton");
			// LoadLevel takes effect at the start of a later Frame, so the test steps frames until
			// the loaded level's name changes.
			Assert.True(app.RunUntil(() => Player.LoadedLevelName == "Weldabex Settings"));
			Assert.True(app.Shows("camera /Orientation/CamLandscape at x 0\n"));
			Assert.True(app.Shows(Menu + "App/Label: App"));
			app.Do("screen 1080 1920");
			Assert.True(app.Shows("/Portrait/Menu/App/Label: App"));
			// After the turn, the portrait menu shows at once, while the landscape label
			// disappears only over later frames.
			Assert.True(app.RunUntil(() => !app.Do("show").Contains(Menu + "App/Label: App"), 2));
			screen = app.Do("show");
			Assert.Contains("camera /Orientation/CamPortrait at x 0\n", screen);
			Assert.DoesNotContain("camera /Orientation/CamLandscape", screen);
		}
	}

	[Fact]
	public void Dashboard_PanelsSampleOnTheirIntervals_BarsMoveLeft_WidgetsShowAndRun() {
		using (App app = new App()) {
			app.ToSwarmApp(app.Server("PC One", 2));
			string greeting = Text(Home + "Greetings");
			float[] cpu = Bars("CPU"), gpu = Bars("GPU");
			List<float> cpuTimes = new List<float>(), gpuTimes = new List<float>();
			HashSet<string> uptimes = new HashSet<string>(), connecting = new HashSet<string>();
			HashSet<float> loading = new HashSet<float>(), image = new HashSet<float>(), sprite = new HashSet<float>(), spinner = new HashSet<float>();
			// Each new sample: every bar takes its right neighbour's value and the last bar the shown value.
			Action<string, float[], float[], List<float>> sampled = (tile, before, after, times) => {
				// Unchanged bars mean this panel did not sample during this frame.
				if (before.SequenceEqual(after)) return;
				// Example: bars [1, 2, 3] becoming [2, 3, 7] pass, because the first two values
				// now equal the last two values before. The CPU tile must then read "7%".
				Assert.Equal(before.Skip(1), after.Take(after.Length - 1));
				Assert.Equal(after[after.Length - 1] + (tile == "CPU" ? "%" : "°C"), Text(SystemPage + tile + (tile == "CPU" ? "/Percent" : "/Temperature")));
				// the sampling frame's time and the frame's before it
				times.Add(Time.time);
				times.Add(Time.time - Time.deltaTime);
			};
			// The condition runs repeatedly while the app runs and also does the sampling: each
			// call compares the bars with the previous call's bars and collects the values of the
			// animated widgets.
			app.RunUntil(() => {
				float[] c = Bars("CPU"), g = Bars("GPU");
				sampled("CPU", cpu, c, cpuTimes);
				sampled("GPU", gpu, g, gpuTimes);
				cpu = c;
				gpu = g;
				uptimes.Add(Text(Home + "Uptime"));
				connecting.Add(Text("/GUICanvas/Connecting"));
				loading.Add(GameObject.Find("/GUICanvas/LoadingBar").GetComponent<UnityEngine.UI.Slider>().value);
				image.Add(GameObject.Find("/GUICanvas/BreathingImage").GetComponent<UnityEngine.UI.Image>().color.a);
				sprite.Add(GameObject.Find("/GUICanvas/BreathingSprite").GetComponent<UISprite>().alpha);
				spinner.Add(GameObject.Find("/GUICanvas/Spinner").transform.rotation.z);
				// Stops once GPU, the slower panel, has sampled twice (four times recorded) and
				// all four Connecting texts have been seen, or when RunUntil's limit of 8 is
				// reached.
				return gpuTimes.Count >= 4 && connecting.Count >= 4;
			}, 8);

			// A panel samples on the first frame more than its interval after its last sample, however long a frame takes.
			Assert.True(cpuTimes.Count >= 4 && gpuTimes.Count >= 4);
			// Index 0 is the first sample's frame, 2 the second sample's frame and 3 the frame
			// before the second sample. Example with a 1.5 s interval: a sample at 2.0 s and
			// frames every 0.4 s give [2.0, 1.6, 3.6, 3.2]. Here 3.6 - 2.0 = 1.6 > 1.5, and 3.2 -
			// 2.0 = 1.2 ≤ 1.501, so the sample fell on the first frame past the interval. The
			// extra 0.001 allows for float rounding.
			Assert.True(cpuTimes[2] - cpuTimes[0] > 1.5f && cpuTimes[3] - cpuTimes[0] <= 1.501f);
			Assert.True(gpuTimes[2] - gpuTimes[0] > 2f && gpuTimes[3] - gpuTimes[0] <= 2.001f);
			// Used and free shares are joined with a space, as in "22% 78% free ram". They must
			// add up to 100, with the used share between 20 and 24.
			Match ram = Regex.Match(Text(SystemPage + "RAM/Percent") + " " + Text(SystemPage + "RAM/FreeRam"), @"^(\d+)% (\d+)% free ram$");
			Assert.True(ram.Success);
			Assert.InRange(int.Parse(ram.Groups[1].Value), 20, 24);
			Assert.Equal(100, int.Parse(ram.Groups[1].Value) + int.Parse(ram.Groups[2].Value));

			Assert.True(uptimes.Count >= 3);
			Assert.All(uptimes, u => Assert.Matches(@"^Uptime: \d\d:\d\d:\d\d$", u));
			// Sorting the distinct texts by length puts the animation's stages in order, from no
			// dot to three dots.
			Assert.Equal(new[] { "Connecting", "Connecting.", "Connecting..", "Connecting..." }, connecting.OrderBy(s => s.Length));
			// The loading slider must sweep more than 50 units of its value during the run.
			Assert.True(loading.Max() - loading.Min() > 50f);
			// The breathing image must reach both full transparency and full opacity.
			Assert.Contains(0f, image);
			Assert.Contains(1f, image);
			// More than ten distinct values shows the sprite's alpha and the spinner's rotation
			// changing continuously.
			Assert.True(sprite.Count > 10);
			Assert.True(spinner.Count > 10);

			Assert.StartsWith("Hello ", greeting);
			Assert.Equal(DateTime.Now.ToString("MMM") + ", " + DateTime.Now.ToString("dd."), Text(Home + "Date"));
			Assert.Equal(DateTime.Now.ToShortTimeString(), Text(Home + "Time"));
			Assert.Equal(DateTime.Now.ToString("tt"), Text(Home + "AmPm"));
			Assert.Equal("PC " + Environment.MachineName, Text(Home + "PcName"));
			Assert.True(IPAddress.TryParse(Text(Home + "IpAddress"), out _));
			// Substring(16) drops the 16-character "/GUICanvas/Fps: " prefix, leaving text such as
			// "59.94 FPS".
			Assert.Matches(@"^\d+\.\d\d FPS$", app.Do("show").Split('\n').First(l => l.StartsWith("/GUICanvas/Fps: ")).Substring(16));

			// the portrait pages hold the same widgets
			app.Do("screen 1080 1920");
			string portrait = "";
			// portrait is assigned inside the condition, so the last "show" output can still be
			// searched after the wait.
			Assert.True(app.RunUntil(() => (portrait = app.Do("show")).Contains("camera /RenderCamPortrait") && Regex.IsMatch(portrait, @"/ScreensPortrait/System/ScreenCanvas/CPU/Percent: \d+%\n")));
			Assert.Contains("/ScreensPortrait/Home/ScreenCanvas/Greetings: Hello ", portrait);
		}
	}

	/// <summary>From the start screen: taps the server's entry and waits for "SwarmApp".</summary>
	static string Text(string path) { return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text; }

	/// <summary>
	/// Reads the Slider value of each child of the tile's Panel in child order. The sampled check
	/// treats each next child as the right neighbour of the one before.
	/// </summary>
	static float[] Bars(string tile) {
		return GameObject.Find(SystemPage + tile + "/Panel").transform.Cast<Transform>().Select(b => b.GetComponent<UnityEngine.UI.Slider>().value).ToArray();
	}

	/// <summary>
	/// Polls in real time, for the child process the test does not step frame by frame. It tries
	/// the condition about every 300 ms and returns false if the condition never held within the
	/// limit, 15 seconds by default.
	/// </summary>
	static bool Until(Func<bool> condition, double seconds = 15) {
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds) {
			if (condition()) return true;
			Thread.Sleep(300);
		}
		return false;
	}
}
