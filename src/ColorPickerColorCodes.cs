using UnityEngine;
using System.Globalization;

/// <summary>
/// Hex code (RRGGBB) of each colour picker button: color_picker_01 to 30 are the presets, 31 to 42
/// the custom colours kept in customColors, 100, 200 and 300 the three flow effects.
/// </summary>
public class ColorPickerColorCodes {

	private const string buttonIDPrefix = "color_picker_";

	/// <summary>
	/// The mouse's 12 custom colours, for buttons 31 to 42; ManagerWeldabexSettings writes them on
	/// every refresh.
	/// </summary>
	public Color32[] customColors = new Color32[12];

	// The 30 presets: the hue wheel in steps of 12 degrees at full saturation, red first.
	private static readonly string[] presetColors = {
		"FF0000", "FF3300", "FF6600", "FF9900", "FFCC00", "FFFF00", "CCFF00", "99FF00", "66FF00", "33FF00",
		"00FF00", "00FF33", "00FF66", "00FF99", "00FFCC", "00FFFF", "00CCFF", "0099FF", "0066FF", "0033FF",
		"0000FF", "3300FF", "6600FF", "9900FF", "CC00FF", "FF00FF", "FF00CC", "FF0099", "FF0066", "FF0033"
	};

	// A flow effect cycles through colours; its buttons show one fixed colour each.
	private static readonly string[] flowEffectColors = { "FFFFFF", "BFBFBF", "808080" };

	/// <summary>
	/// An unknown id gives an empty string, which HexToColor rejects.
	/// </summary>
	public string getColorCodeOfColorPicker(string buttonID) {
		int number = getButtonNumber(buttonID);
		if (number >= 1 && number <= 30) {
			return presetColors[number - 1];
		}
		else if (number >= 31 && number <= 42) {
			Color32 customColor = customColors[number - 31];
			return customColor.r.ToString("X2") + customColor.g.ToString("X2") + customColor.b.ToString("X2");
		}
		else if (number == 100 || number == 200 || number == 300) {
			return flowEffectColors[number / 100 - 1];
		}
		return string.Empty;
	}

	/// <summary>
	/// The number of a color_picker_NN id, or -1 for any other string.
	/// </summary>
	public static int getButtonNumber(string buttonID) {
		int number;
		if (buttonID == null || !buttonID.StartsWith(buttonIDPrefix)
			|| !int.TryParse(buttonID.Substring(buttonIDPrefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out number)) {
			return -1;
		}
		return number;
	}
}
