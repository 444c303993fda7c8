// Scene "SwarmApp", the main dashboard (uGUI): swipeable pages per orientation, dashboard widgets, the menu and
// the button that opens the "Weldabex Settings" scene.
using UnityEngine;
using UnityEngine.UI;
using B = Build;

static class SwarmAppScene {
	public static void Build() {
		// Created first so Settings.Start (cameras, page lists) runs before slideEffect.Start reads them.
		GameObject settingsObject = B.Obj("Settings");
		Settings settings = settingsObject.AddComponent<Settings>();
		settings.designSize = new DesignSize();
		slideEffect slide = settingsObject.AddComponent<slideEffect>();

		B.Add<Camera>("RenderCamLandscape");
		B.Add<Camera>("RenderCamPortrait");

		GameObject[] landscape = Pages("ScreensLandscape", settings.designSize.designWidthLandscape, "Home", "System", "Menu");
		Widgets(landscape);
		Widgets(Pages("ScreensPortrait", settings.designSize.designWidthPortrait, "Home", "System", "Menu"));

		// The fixed overlay: tabs, the way to the mouse settings and the loading visuals.
		GameObject gui = B.Obj("GUICanvas");
		gui.AddComponent<CanvasScaleBroadcast>();
		gui.AddComponent<guiCanvas>();
		gui.AddComponent<ScaleContent>();

		tabFunctions tabs = B.Add<tabFunctions>("Tabs", gui);
		for (int i = 0; i < landscape.Length; i++) {
			int page = i;
			Button tab = B.Add<Button>("Tab" + page, tabs.gameObject);
			tabButtonBehaviour behaviour = tab.gameObject.AddComponent<tabButtonBehaviour>();
			tab.onClick.AddListener(() => {
				behaviour.onClick();
				tabs.OnValueChanged(page.ToString());
				slide.moveDirectlyToScreen(page);
			});
		}

		SceneManager sceneManager = B.Add<SceneManager>("SceneManager");
		B.Add<Button>("WeldabexSettingsButton", gui).onClick.AddListener(sceneManager.onPressWeldabexSettings);

		B.Add<UILabel>("Fps", gui).gameObject.AddComponent<fps>();
		Slider bar = B.Add<Slider>("LoadingBar", gui);
		bar.minValue = 0f;
		bar.maxValue = 100f;
		bar.gameObject.AddComponent<loadingBar>();
		Image image = B.Add<Image>("BreathingImage", gui);
		effect_breathing_alphaChannel breathing = image.gameObject.AddComponent<effect_breathing_alphaChannel>();
		breathing.breathingImage = image;
		breathing.interval = 2f;
		// SceneManager.Start reads the atlas name of every sprite.
		UIAtlas atlas = B.Add<UIAtlas>("WeldabexAllInOne");
		UISprite sprite = B.Add<UISprite>("BreathingSprite", gui);
		sprite.atlas = atlas;
		sprite.gameObject.AddComponent<Behaviour_Breathing>();
		B.Add<loadingSpinnerRotate>("Spinner", gui);
		Text connecting = B.Add<Text>("Connecting", gui);
		connecting.text = "Connecting";
		connecting.gameObject.AddComponent<connectingText>();

		B.Add<Setting_Screen_Sleep>("ScreenSleep");
	}

	/// <summary>The dashboard widgets on one orientation's pages Home, System and Menu.</summary>
	static void Widgets(GameObject[] pages) {
		// Page "Home": clock, greeting and the phone's own data.
		GameObject home = pages[0];
		B.Add<Text>("Greetings", home).gameObject.AddComponent<greetings>();
		B.Add<Text>("Time", home).gameObject.AddComponent<time>();
		B.Add<Text>("AmPm", home).gameObject.AddComponent<ampm>();
		B.Add<Text>("Date", home).gameObject.AddComponent<date>();
		B.Add<Text>("Uptime", home).gameObject.AddComponent<uptime>();
		B.Add<Text>("PcName", home).gameObject.AddComponent<pcname>();
		B.Add<Text>("Connection", home).gameObject.AddComponent<connection>();
		B.Add<Text>("IpAddress", home).gameObject.AddComponent<ip_address>();

		// Page "System": CPU, GPU and RAM tiles.
		GameObject system = pages[1];
		Button_CPU cpu = B.Add<Button_CPU>("CPU", system);
		cpu.text = B.Add<Text>("Percent", cpu.gameObject).transform;
		cpu.panel = Bars(cpu.gameObject);
		Button_GPU gpu = B.Add<Button_GPU>("GPU", system);
		gpu.text = B.Add<Text>("Temperature", gpu.gameObject).transform;
		gpu.panel = Bars(gpu.gameObject);
		Button_RAM ram = B.Add<Button_RAM>("RAM", system);
		ram.text = B.Add<Text>("Percent", ram.gameObject).transform;
		ram.free_ram = B.Add<Text>("FreeRam", ram.gameObject).transform;

		// Page "Menu": two menus, each opened by its button.
		SettingsMenuManager menus = B.Add<SettingsMenuManager>("Menus", pages[2]);
		SettingsMenu general = Menu(menus, "General");
		Menu(menus, "About");
		menus.currentMenu = general;
	}

	/// <summary>A row of pages, page i at x = i * width, each with a child "ScreenCanvas" holding a Canvas.</summary>
	static GameObject[] Pages(string row, int width, params string[] names) {
		GameObject parent = B.Obj(row);
		GameObject[] canvases = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) {
			GameObject page = B.Obj(names[i], parent);
			page.transform.position = new Vector3(i * width, 0f, 0f);
			canvases[i] = B.Add<Canvas>("ScreenCanvas", page).gameObject;
		}
		return canvases;
	}

	/// <summary>A panel of history bars: children with uGUI Sliders ranging 0 to 100.</summary>
	static Transform Bars(GameObject tile) {
		GameObject panel = B.Obj("Panel", tile);
		for (int i = 0; i < 6; i++) {
			Slider slider = B.Add<Slider>("Bar" + i, panel);
			slider.minValue = 0f;
			slider.maxValue = 100f;
		}
		return panel.transform;
	}

	/// <summary>A menu panel (Animator, CanvasGroup, RectTransform) and a button "Show" + name that opens it.</summary>
	static SettingsMenu Menu(SettingsMenuManager manager, string name) {
		GameObject panel = B.Obj(name, manager.gameObject);
		panel.AddComponent<RectTransform>();
		panel.AddComponent<Animator>();
		panel.AddComponent<CanvasGroup>();
		SettingsMenu menu = panel.AddComponent<SettingsMenu>();
		B.Add<Button>("Show" + name, manager.gameObject).onClick.AddListener(() => manager.ShowMenu(menu));
		return menu;
	}
}
