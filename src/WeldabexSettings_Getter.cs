/*
 * Reads settings out of a WeldabexSettingsContainer found in the scene and persists across scene
 * loads. The container is looked up in Awake and again every frame while missing; until then each
 * getter returns a neutral value: 0, false, an empty string or null. Scalar settings come back by
 * value, while the list getters hand out the container's own lists. The two color getters fold the
 * preset-or-custom choice, the chosen slot and the flow effect into one code, the same codes that
 * WeldabexSettings_Setter's color methods decode.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeldabexSettings_Getter : MonoBehaviour
{
    /// <summary>
    /// Preset slots 0–29 map to codes 0–29, and custom slots 0–11 map to codes 30–41 by adding
    /// maxPresetColors.
    /// </summary>
    private const uint maxPresetColors = 30;
    private const uint maxCustomColors = 12;

    private WeldabexSettingsContainer settingsContainer;

    private void Awake()
    {
        // Keeps this object, with its cached container reference, across scene loads; a missing
        // container is reported in debug builds only and retried in Update.
        DontDestroyOnLoad(gameObject);
        settingsContainer = FindObjectOfType<WeldabexSettingsContainer>();
        if (settingsContainer == null && Debug.isDebugBuild)
        {
            Debug.LogError("NO CONTAINER FOR WELDABEX FOUND");
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Unity's == null is also true for a destroyed container, so one lost in a scene change is
        // searched for again here.
        if (settingsContainer == null)
        {
            settingsContainer = FindObjectOfType<WeldabexSettingsContainer>();
        }
    }

    /********************
    *       GETTER      *
    *********************/

    public uint getCurrentProfile()
    {
        if (settingsContainer == null)
        {
            return 0;
        }
        // A 0 from a missing container is outside the 1–5 range that
        // WeldabexSettings_Setter.setCurrentProfile sends, so writing it back sends nothing.
        return settingsContainer.weldabexSettingsGeneral.ui_current_profile;
    }

    public bool getIsWeldabexConnected()
    {
        if (settingsContainer == null)
        {
            return false;
        }
        return settingsContainer.weldabexGeneral.b_weldabex_connected;
    }

    public uint getDefaultProfile()
    {
        if (settingsContainer == null)
        {
            return 0;
        }
        return settingsContainer.weldabexSettingsGeneral.ui_default_profile;
    }

    public uint getProfileCount()
    {
        if (settingsContainer == null)
        {
            return 0;
        }
        return settingsContainer.weldabexSettingsGeneral.ui_profile_count;
    }

    public string getCurrentProfileName()
    {
        if (settingsContainer == null)
        {
            return string.Empty;
        }
        return settingsContainer.weldabexSettingsGeneral.s_current_profile_name;
    }

    public bool getProfileAutoswitch()
    {
        if (settingsContainer == null)
        {
            return false;
        }
        return settingsContainer.weldabexSettingsGeneral.b_autoswitch;
    }

    public uint getDPISwitcherCount()
    {
        if (settingsContainer == null)
        {
            return 0;
        }
        return settingsContainer.weldabexSettingsGeneral.ui_dpi_switcher_count;
    }

    public uint getDPISwitcherID()
    {
        if (settingsContainer == null)
        {
            return 0;
        }
        return settingsContainer.weldabexSettingsGeneral.ui_dpi_switcher_id;
    }

    public string getDPISwitcherText()
    {
        if (settingsContainer == null)
        {
            return string.Empty;
        }
        return settingsContainer.weldabexSettingsGeneral.s_dpi_switcher_txt;
    }

    public bool getLED_on_off()
    {
        if (settingsContainer == null)
        {
            return false;
        }
        return settingsContainer.weldabexSettingsGeneral.b_led_on;
    }

    public uint getLEDEffect()
    {
        if (settingsContainer == null)
        {
            return 0;
        }
        // The neutral 0 is dropped by setLEDEffect, which sends only 1–4, and likewise by
        // setLEDSpeed, which accepts only 1–3.
        return settingsContainer.weldabexSettingsGeneral.ui_led_effect;
    }

    public uint getLEDSpeed()
    {
        if (settingsContainer == null)
        {
            return 0;
        }
        return settingsContainer.weldabexSettingsGeneral.ui_led_speed;
    }

    public bool isCurrentProfileSetAsDefaultProfile()
    {
        if (settingsContainer == null)
        {
            return false;
        }
        return settingsContainer.weldabexSettingsGeneral.b_set_default_profile;
    }

    /// <summary>
    /// Returns null, not an empty list, while no container is found, and otherwise the container's
    /// own list, so changes made through it change the container; the same holds for every list
    /// getter below.
    /// </summary>
    public List<WeldabexSettingsSideButtons> getSideButtonLayout()
    {
        if (settingsContainer == null)
        {
            return null;
        }
        return settingsContainer.listWeldabexSettingsSideButtons;
    }

    public List<WeldabexSettingsSideButtonsEasyShift> getSideButtonLayoutWithEasyShift()
    {
        if (settingsContainer == null)
        {
            return null;
        }
        return settingsContainer.listWeldabexSettingsSideButtonsEasyShift;
    }

    public List<WeldabexSettingsTopButtons> getTopButtonLayout()
    {
        if (settingsContainer == null)
        {
            return null;
        }
        return settingsContainer.listWeldabexSettingsTopButtons;
    }

    public List<WeldabexSettingsTopButtonsEasyShift> getTopButtonLayoutWithEasyShift()
    {
        if (settingsContainer == null)
        {
            return null;
        }
        return settingsContainer.listWeldabexSettingsTopButtonsEasyShift;
    }

    public uint getAmbientColor()
    {
        if (settingsContainer == null)
        {
            return 0;
        }

        // Example with ui_effect_flow_fx 0: preset mode with item 7 gives 7, and custom mode with
        // item 3 gives 33; flow effects 1, 2 and 3 give 99, 199 and 299 without reading either
        // item.
        uint ambientPreset = settingsContainer.weldabexSettingsColorSettingsGeneral.ui_color_amient_preset_item;
        uint ambientCustom = settingsContainer.weldabexSettingsColorSettingsGeneral.ui_color_amient_custom_item;
        if (settingsContainer.weldabexSettingsColorSettingsGeneral.ui_effect_flow_fx == 0)
        {
            // A false flag selects the preset item, and true selects the custom item.
            if (!settingsContainer.weldabexSettingsColorSettingsGeneral.b_color_ambient_preset_or_custom)
            {
                if (ambientPreset >= 0 && ambientPreset < maxPresetColors)
                {
                    return ambientPreset;
                }
                else
                {
                    // 29 is the last preset code, so an out-of-range preset item such as 35 reads
                    // as preset 29.
                    return 29;
                }
            }
            else
            {
                if (ambientCustom >= 0 && ambientCustom < maxCustomColors)
                {
                    return ambientCustom + maxPresetColors;
                }
                else
                {
                    // 41 is the last custom code, 30 + 12 − 1, so a custom item of 12 or more
                    // reads as 41.
                    return 41;
                }
            }
        }
        else if (settingsContainer.weldabexSettingsColorSettingsGeneral.ui_effect_flow_fx == 1)
        {
            return 99;
        }
        else if (settingsContainer.weldabexSettingsColorSettingsGeneral.ui_effect_flow_fx == 2)
        {
            return 199;
        }
        else if (settingsContainer.weldabexSettingsColorSettingsGeneral.ui_effect_flow_fx == 3)
        {
            return 299;
        }
        // Any other flow_fx value, such as 4, also gives 0, which is the code for preset color 0.
        return 0;
    }

    public uint getEventColor()
    {
        if (settingsContainer == null)
        {
            return 0;
        }
        // Same encoding as getAmbientColor, built from the event items and the event
        // preset-or-custom flag but the shared ui_effect_flow_fx, so both getters return the same
        // code whenever a flow effect is set; e.g. custom event item 0 gives 30.
        uint eventPreset = settingsContainer.weldabexSettingsColorSettingsGeneral.ui_color_event_preset_item;
        uint eventCustom = settingsContainer.weldabexSettingsColorSettingsGeneral.ui_color_event_custom_item;

        if (settingsContainer.weldabexSettingsColorSettingsGeneral.ui_effect_flow_fx == 0)
        {
            if (!settingsContainer.weldabexSettingsColorSettingsGeneral.b_color_event_preset_or_custom)
            {
                if (eventPreset >= 0 && eventPreset < maxPresetColors)
                {
                    return eventPreset;
                }
                else
                {
                    return 29;
                }
            }
            else
            {
                if (eventCustom >= 0 && eventCustom < maxCustomColors)
                {
                    return eventCustom + maxPresetColors;
                }
                else
                {
                    return 41;
                }
            }
        }
        else if (settingsContainer.weldabexSettingsColorSettingsGeneral.ui_effect_flow_fx == 1)
        {
            return 99;
        }
        else if (settingsContainer.weldabexSettingsColorSettingsGeneral.ui_effect_flow_fx == 2)
        {
            return 199;
        }
        else if (settingsContainer.weldabexSettingsColorSettingsGeneral.ui_effect_flow_fx == 3)
        {
            return 299;
        }
        return 0;
    }

    public List<WeldabexSettingsCustomColors> getCustomColors()
    {
        if (settingsContainer == null)
        {
            return null;
        }
        return settingsContainer.listWeldabexSettingsCustomColors;
    }

    public List<WeldabexSettingsDPISettings> getDPIValues()
    {
        if (settingsContainer == null)
        {
            return null;
        }
        return settingsContainer.listWeldabexSettingsDPISettings;
    }

    public uint getActiveDPIButton()
    {
        if (settingsContainer == null)
        {
            return 0;
        }
        // Read straight from the container, not from weldabexSettingsGeneral like the scalar
        // getters above.
        return settingsContainer.uiElement_dpi_active_value;
    }
}
