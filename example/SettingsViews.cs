// The settings scene's DPI controls, DPI pop-up and button-assignment views (top and side), built under one
// orientation's layout root and handed to ManagerWeldabexSettings.
using UnityEngine;
using B = Build;

static class SettingsViews {
	public static void Build(ManagerWeldabexSettings manager, GameObject layout, bool landscape) {
		Button_WeldabexSettings_DPISwitcher switcher = B.Setting<Button_WeldabexSettings_DPISwitcher>("DPISwitcher", layout, 0);
		PopUp_Fullscreen_DPISwitcher dpi = DpiPopUp(layout, switcher);
		// the opener snapshots the values that Cancel restores.
		EventDelegate.Add(B.Setting<Button_WeldabexSettings_DPISettings>("DPISettings", layout, 0, "DPI Settings").DoOnPress, () => { dpi.show(); dpi.onStartPopup(); });
		GameObject top = TopView(layout);
		GameObject side = SideView(layout);
		if (landscape) {
			manager.dpiSwitcherLandscape = dpi.gameObject;
			manager.weldabexTopViewLandscape = top;
			manager.weldabexSideViewLandscape = side;
		} else {
			manager.dpiSwitcherPortrait = dpi.gameObject;
			manager.weldabexTopViewPortrait = top;
			manager.weldabexSideViewPortrait = side;
		}
	}

	/// <summary>
	/// The DPI pop-up under a handlerFullscreenPopUps added after it: the pop-up's Awake fills its lists first,
	/// then the handler hides it before its toggles start.
	/// </summary>
	static PopUp_Fullscreen_DPISwitcher DpiPopUp(GameObject layout, Button_WeldabexSettings_DPISwitcher switcher) {
		GameObject holder = B.Obj("DPI", layout);
		PopUp_Fullscreen_DPISwitcher popup = B.Add<PopUp_Fullscreen_DPISwitcher>("PopUp", holder);
		popup.transformDPISwitcher = switcher;
		popup.containerDPIPresets = B.Add<UIGrid>("Container - DPI Slider", popup.gameObject).gameObject;
		popup.containerSetSteps = B.Obj("Steps", popup.gameObject);
		popup.dpiSliderButtons = new Transform[5];
		popup.dpiSetStepsButtons = new Transform[5];
		for (int i = 0; i < 5; i++) {
			string name = "Step0" + (i + 1);
			Button_Slider slider = Slider(name, popup.containerDPIPresets, popup);
			Button_StepSetter step = StepSetter(name, popup.containerSetSteps, popup);
			slider.connectedSetStepsButton = step;
			step.connectedSliderButtons = new Button_Slider[] { slider };
			popup.dpiSliderButtons[i] = slider.transform;
			popup.dpiSetStepsButtons[i] = step.transform;
		}
		B.Tap<Button_Save>("Save", popup.gameObject, null, () => { popup.saveValues(); popup.hide(); });
		B.Tap<Button_Cancel>("Cancel", popup.gameObject, null, () => { popup.cancelValues(); popup.hide(); });
		B.Tap<StandardButton>("ShowPresets", popup.gameObject, null, popup.showDPIPresets);
		B.Tap<StandardButton>("ShowSteps", popup.gameObject, null, popup.showSetSteps);
		holder.AddComponent<handlerFullscreenPopUps>();
		return popup;
	}

	/// <summary>A slider button: toggle selects the active step, the slider edits the value, the thumb's release sends it.</summary>
	static Button_Slider Slider(string name, GameObject parent, PopUp_Fullscreen_DPISwitcher popup) {
		Button_Slider button = B.Tap<Button_Slider>(name, parent, null, null);
		GameObject go = button.gameObject;
		UISlider bar = B.Add<UISlider>("Slider", go);
		B.Add<UILabel>("SliderLabel", bar.gameObject);
		B.Tap<Button_Slider_Thumb>("Thumb", bar.gameObject, null, null);
		button.activeMarker = new Transform[0];
		button.parentPopUp = popup;
		UIToggle toggle = go.AddComponent<UIToggle>();
		toggle.startsActive = false; // its first onChange then selects nothing
		EventDelegate.Add(toggle.onChange, () => button.doThisOnToggle(UIToggle.current.value));
		EventDelegate.Add(bar.onChange, () => button.onSliderValueChanged(UIProgressBar.current.value));
		return button;
	}

	/// <summary>A step check box with the children Button_StepSetter switches.</summary>
	static Button_StepSetter StepSetter(string name, GameObject parent, PopUp_Fullscreen_DPISwitcher popup) {
		Button_StepSetter button = B.Tap<Button_StepSetter>(name, parent, null, null);
		GameObject go = button.gameObject;
		GameObject box = B.Obj("Checkbox", go);
		B.Add<UISprite>("activeFrame", box);
		B.Add<UISprite>("Checkmark", B.Add<UISprite>("Background", box).gameObject);
		B.Add<UILabel>("ButtonLabel", go).text = "Active";
		B.Obj("iconActive", go);
		B.Obj("activeBlue", go);
		B.Add<UILabel>("SliderLabel", go);
		button.activeMarker = new Transform[0];
		button.activeTextColor = Color.white;
		button.disabledColor = new Color(0.5f, 0.5f, 0.5f);
		button.parentPopUp = popup;
		UIToggle toggle = go.AddComponent<UIToggle>();
		EventDelegate.Add(toggle.onChange, () => button.OnButtonToggled(UIToggle.current.value));
		return button;
	}

	/// <summary>Top view: PopUpLabel four parents above each Toggle_Button, eight labelled buttons.</summary>
	static GameObject TopView(GameObject layout) {
		GameObject top = B.Obj("TopView", layout);
		UILabel caption = B.Add<UILabel>("PopUpLabel", top);
		GameObject buttons = B.Obj("Container Buttons", B.Obj("Container - Top Buttons", top));
		for (int i = 1; i <= 8; i++) {
			Toggle(B.Add<UILabel>("Button" + i, buttons).gameObject).buttonID = i.ToString();
		}
		Container_Weldabex_Toggle_Buttons container = buttons.AddComponent<Container_Weldabex_Toggle_Buttons>();
		container.popUpLabel = caption;
		container.isStandard = true;
		B.Tap<StandardButton>("Standard", top, null, container.OnClickStandard);
		B.Tap<StandardButton>("EasyShift", top, null, container.OnClickEasyShift);
		return top;
	}

	/// <summary>
	/// Side view: refresh() copies the template into Buttons/Drawn (PopUpLabel two levels above it) and shows the
	/// matching Picture/Container_SideButton_*/Button_NN.
	/// </summary>
	static GameObject SideView(GameObject layout) {
		GameObject side = B.Obj("SideView", layout);
		GameObject caption = B.Add<UILabel>("PopUpLabel", side).gameObject;
		GameObject picture = B.Obj("Picture", side);
		GameObject[] kinds = new GameObject[4];
		string[] names = { "1by1_enabled", "2by1_enabled", "1by1_disabled", "4by1_disabled" };
		for (int k = 0; k < 4; k++) {
			kinds[k] = B.Obj("Container_SideButton_" + names[k], picture);
			for (int i = 1; i <= 12; i++) B.Obj("Button_" + i.ToString("00"), kinds[k]);
		}
		UIWidget drawn = B.Add<UIWidget>("Drawn", B.Obj("Buttons", side));
		drawn.width = 400; // four cells of 100 by three rows of 100
		drawn.height = 300;
		drawn.gameObject.AddComponent<Container_Weldabex_Toggle_Buttons>();
		// The template sits active under a hidden holder, so its copies come out active.
		GameObject templates = B.Obj("Templates", side);
		GameObject template = B.Add<UILabel>("Button", templates).gameObject;
		template.AddComponent<Button_Weldabex_SideView>();
		Toggle(template);
		templates.SetActive(false);
		PopUp_Weldabex_SideView view = side.AddComponent<PopUp_Weldabex_SideView>();
		view.containerDrawnButtons = drawn.gameObject;
		view.containerSideButtons = picture;
		view.containerButtons_1by1_enabled = kinds[0];
		view.containerButtons_2by1_enabled = kinds[1];
		view.containerButtons_1by1_disabled = kinds[2];
		view.containerButtons_4by1_disabled = kinds[3];
		view.label = caption;
		view.drawnButton = template;
		B.Tap<StandardButton>("Standard", side, null, view.OnClickToggleStandard);
		B.Tap<StandardButton>("EasyShift", side, null, view.OnClickToggleEasyShift);
		return side;
	}

	/// <summary>The Toggle_Button under a button's label; colours with alpha so the label stays visible.</summary>
	static Button_Weldabex_Toggle Toggle(GameObject label) {
		Button_Weldabex_Toggle toggle = B.Tap<Button_Weldabex_Toggle>("Toggle_Button", label, null, null);
		toggle.activeMarker = new Transform[0];
		toggle.activeColor = Color.white;
		toggle.normalColor = Color.white;
		toggle.disabledColor = new Color(0.5f, 0.5f, 0.5f);
		return toggle;
	}
}
