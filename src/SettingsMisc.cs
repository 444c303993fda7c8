/*
 * Plain data holders for device settings: button labels and lengths, custom colors, DPI steps, and
 * general profile and lighting values. Each constructor sets defaults, such as the name "Blank"
 * and the length -1, so an entry that no reader ever fills still has usable values. The color
 * holder keeps both a hex string and a Color and converts between them on demand.
 */
using UnityEngine;

public class WeldabexSettingsSideButtons
{
    public WeldabexSettingsSideButtons()
    {
        sideButtonName = "Blank";
        // -1 is the default length, kept until a value is assigned.
        sideButtonLength = -1;
    }

    public string sideButtonName { get; set; }
    public int sideButtonLength { get; set; }
}

public class WeldabexSettingsSideButtonsEasyShift
{
    public WeldabexSettingsSideButtonsEasyShift()
    {
        sideButtonName = "Blank";
        sideButtonLength = -1;
    }

    public string sideButtonName { get; set; }
    public int sideButtonLength { get; set; }
}

public class WeldabexSettingsTopButtons
{
    public WeldabexSettingsTopButtons()
    {
        topButtonName = "Blank";
    }

    public string topButtonName { get; set; }
}

public class WeldabexSettingsTopButtonsEasyShift
{
    public WeldabexSettingsTopButtonsEasyShift()
    {
        topButtonName = "Blank";
    }

    public string topButtonName { get; set; }
}

public class WeldabexSettingsCustomColors
{
    public WeldabexSettingsCustomColors()
    {
        sColor = "62D8FF";   // Kind of the Blue Default Custom Color.
        cColor = HexToColor(sColor);
    }

    public string sColor { get; set;  }
    public Color cColor { get; set; }

    /// <summary>
    /// Recomputes from sColor on every call instead of returning cColor, so a later change to
    /// sColor shows up here even while cColor still holds the older value.
    /// </summary>
    public Color getColor()
    {
        return HexToColor(sColor);
    }
    /// <summary>
    /// Reads the six characters as three two-digit hex bytes for red, green and blue, with alpha
    /// fixed at 255; for example "FF8000" gives 255, 128, 0. Any length other than six returns
    /// opaque black, and non-hex characters make byte.Parse throw.
    /// </summary>
    private Color HexToColor(string hex)
    {
        if (hex.Length == 6)
        {
            byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

            // Hands back the stored cColor when its channels compare equal to the parsed bytes,
            // and otherwise builds a new opaque color.
            if ((this.cColor.r != r) || (this.cColor.g != g) || (this.cColor.b != b))
            {
                return new Color32(r, g, b, 255);
            }
            else
            {
                return this.cColor;
            }
        }
        return new Color32(0, 0, 0, 255);
    }
}

public class WeldabexSettingsDPISettings
{
    public WeldabexSettingsDPISettings()
    {
        dpiValue = 200;     // Valid DPI range 200 to 12000 usually larger, but since WELDABEX doesn't have it, then ignore.
        // dpiSetting starts as true for every new DPI entry.
        dpiSetting = true;
    }

    public uint dpiValue { get; set; }
    public bool dpiSetting { get; set; }
}

public class WeldabexGeneral
{
    public WeldabexGeneral()
    {
        b_weldabex_connected = false;
    }

    public bool b_weldabex_connected { get; set; }
}

public class WeldabexSettingsGeneral
{
    public WeldabexSettingsGeneral()
    {
        // Every number starts at zero, every flag starts false, and both strings start empty
        // rather than null.
        ui_current_profile = 0;
        ui_profile_count = 0;
        ui_default_profile = 0;
        s_current_profile_name = string.Empty;
        b_autoswitch = false;
        ui_dpi_switcher_count = 0;
        ui_dpi_switcher_id = 0;
        s_dpi_switcher_txt = string.Empty;
        b_led_on = false;
        ui_led_effect = 0;
        ui_led_speed = 0;
        b_set_default_profile = false;
    }

    public uint ui_current_profile { get; set; }
    public uint ui_default_profile { get; set; }
    public uint ui_profile_count { get; set; }
    public string s_current_profile_name { get; set; }
    public bool b_autoswitch { get; set; }
    public uint ui_dpi_switcher_count { get; set; }
    public uint ui_dpi_switcher_id { get; set; }
    public string s_dpi_switcher_txt { get; set; }
    public bool b_led_on { get; set; }
    public uint ui_led_effect { get; set; }
    public uint ui_led_speed { get; set; }

    public bool b_set_default_profile { get; set; }
}

public class WeldabexSettingsColorSettingsGeneral
{
    public WeldabexSettingsColorSettingsGeneral()
    {
        ui_color_amient_preset_item = 0;
        ui_color_amient_custom_item = 0;
        ui_color_event_preset_item = 0;
        ui_color_event_custom_item = 0;
        b_color_ambient_preset_or_custom = false;
        b_color_event_preset_or_custom = false;
        ui_effect_flow_fx = 0;
    }

    public uint ui_color_amient_preset_item { get; set; }
    public uint ui_color_amient_custom_item { get; set; }
    public uint ui_color_event_preset_item { get; set; }
    public uint ui_color_event_custom_item { get; set; }
    public bool b_color_ambient_preset_or_custom { get; set; }
    public bool b_color_event_preset_or_custom { get; set; } 
    public uint ui_effect_flow_fx { get; set; }
}
