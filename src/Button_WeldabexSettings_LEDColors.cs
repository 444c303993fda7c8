/*
 * Settings button with two swatch sprites, one for the ambient LED color and one for the event LED
 * color. Each setter accepts either a color picker button ID, resolved to a hex code through
 * ManagerWeldabexSettings.colorCodes, or a six-character hex code. Any other string leaves the
 * sprite unchanged.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;
using System.Linq;


public class Button_WeldabexSettings_LEDColors : SwarmSettingsButton {

    public UISprite ambientSprite;
    public UISprite eventSprite;


    public override void Start() {


        base.Start();
    }

    public override void Update() {

        base.Update();
    }


    public void setAmbientButtonColor(string buttonIDorColorCode) {
        // The check ignores case, so any string containing "color_picker" goes through the picker
        // lookup.
        if (buttonIDorColorCode.ToLower().Contains("color_picker") == true) {
            if (ambientSprite != null) {
                ambientSprite.color = HexToColor(FindObjectOfType<ManagerWeldabexSettings>().colorCodes.getColorCodeOfColorPicker(buttonIDorColorCode));
            }
        }
        else if (buttonIDorColorCode.ToLower().Contains("color_picker") == false && buttonIDorColorCode.Length == 6) {
            if (ambientSprite != null) {
                ambientSprite.color = HexToColor(buttonIDorColorCode);
            }
        }
    }

    public void setEventButtonColor(string buttonIDorColorCode) {
        if (buttonIDorColorCode.ToLower().Contains("color_picker") == true) {
            if (eventSprite != null) {
                eventSprite.color = HexToColor(FindObjectOfType<ManagerWeldabexSettings>().colorCodes.getColorCodeOfColorPicker(buttonIDorColorCode));
            }
        }
        else if (buttonIDorColorCode.ToLower().Contains("color_picker") == false && buttonIDorColorCode.Length == 6) {
            if (eventSprite != null) {
                eventSprite.color = HexToColor(buttonIDorColorCode);
            }
        }
        
    }

    /// <summary>
    /// Reads three two-digit hex pairs as red, green and blue with full alpha; for example,
    /// "FF8000" gives 255, 128, 0. Any parse or substring failure returns the fixed color 92, 215,
    /// 255 instead.
    /// </summary>
    private Color HexToColor(string hex) {
        try {
            byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            return new Color32(r, g, b, 255);
        }
        catch (Exception) { }
        return new Color32(92, 215, 255, 255);
    }
}
