using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Container of the colour picker's swatches (Button_Color_Picker, two levels below it). A tap marks
/// the swatch and sends its colour code for the channel whose tab is shown, ambient or event.
/// </summary>
public class Container_Color_Picker : MonoBehaviour {

	public string ambientColorID = "color_picker_01";
	public string eventColorID = "color_picker_01";
	public string ambientOnStartSavedColorID = "color_picker_01";
	public string eventOnStartSavedColorID = "color_picker_01";
	public string ambientSavedColorID = "color_picker_01";
	public string eventSavedColorID = "color_picker_01";

	/// <summary>
	/// True while the ambient tab is shown, false while the event tab is.
	/// </summary>
	public bool ambientColorShown = true;

	/// <summary>
	/// sendColorCommand sends the colour to the mouse, as a tap does.
	/// </summary>
	public void doThisOnClick(Transform tb, bool sendColorCommand) {
		Button_Color_Picker colorPicker = tb.GetComponent<Button_Color_Picker>();
		if (colorPicker != null) {
			setColorPickerActive(colorPicker.getButtonID(), sendColorCommand);
		}
	}

	/// <summary>
	/// Marks the swatch with this id as the shown channel's colour and the others as not chosen; an
	/// unknown id leaves every swatch unmarked. The refresh passes false, so nothing is sent back.
	/// </summary>
	public void setColorPickerActive(string buttonID, bool sendColorCommand) {
		foreach (Button_Color_Picker colorPicker in swatches()) {
			if (colorPicker.getButtonID() == buttonID) {
				colorPicker.SetActive();
			}
			else {
				colorPicker.SetInactive();
			}
		}

		// Codes as the getter reads them: 01-30 are presets 0-29, 31-42 custom colours 30-41,
		// 100/200/300 the flow effects 99/199/299.
		int number = ColorPickerColorCodes.getButtonNumber(buttonID);
		if (!((number >= 1 && number <= 42) || number == 100 || number == 200 || number == 300)) {
			return;
		}

		// A flow effect runs on both channels.
		if (number >= 100) {
			ambientColorID = buttonID;
			eventColorID = buttonID;
		}
		else if (ambientColorShown) {
			ambientColorID = buttonID;
		}
		else {
			eventColorID = buttonID;
		}

		if (sendColorCommand) {
			WeldabexSettings_Setter setter = FindObjectOfType<WeldabexSettings_Setter>();
			if (setter != null) {
				if (ambientColorShown) {
					setter.setColorEffectAmbient((uint)(number - 1));
				}
				else {
					setter.setColorEffectEvent((uint)(number - 1));
				}
			}
		}
	}

	/// <summary>
	/// Colours the Color child of the swatch with this id.
	/// </summary>
	public void setColorOfColorPickerButton(string buttonID, Color color) {
		foreach (Button_Color_Picker colorPicker in swatches()) {
			if (colorPicker.getButtonID() != buttonID) continue;

			Transform childColor = colorPicker.transform.FindChild("Color");
			if (childColor != null) {
				UISprite colorSprite = childColor.GetComponent<UISprite>();
				if (colorSprite != null) {
					colorSprite.color = color;
				}
			}
		}
	}

	// The swatches, two levels below the container.
	private IEnumerable<Button_Color_Picker> swatches() {
		foreach (Transform group in transform) {
			foreach (Transform swatch in group) {
				Button_Color_Picker colorPicker = swatch.GetComponent<Button_Color_Picker>();
				if (colorPicker != null) {
					yield return colorPicker;
				}
			}
		}
	}

	// For the ambient tab button.
	public void showAmbientColors() {
		ambientColorShown = true;
		setColorPickerActive(ambientColorID, false);
	}

	// For the event tab button.
	public void showEventColors() {
		ambientColorShown = false;
		setColorPickerActive(eventColorID, false);
	}
}
