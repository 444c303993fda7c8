/*
 * Forwards settings changes to the SW_Weldabex component found once in Awake, converting each uint
 * to int before sending. Each setter checks that the component is present and, for numeric values,
 * an accepted range before calling the matching send method. The color methods decode the single
 * codes produced by WeldabexSettings_Getter: a preset or custom code first sends flow effect 0 and
 * then the color, while 99, 199 and 299 send only flow effect 1, 2 or 3.
 */
using System;
using UnityEngine;

/// <summary>
/// Sends setting changes to the mouse and quietly drops values outside each accepted range or calls
/// made before SW_Weldabex is found.
/// </summary>
public class WeldabexSettings_Setter : MonoBehaviour
{
    SW_Weldabex weldabexActions;

    private void Awake()
    {
        // Looked up only here and never reassigned in this class, so if no SW_Weldabex exists when
        // this Awake runs, every setter on this component stays a no-op.
        weldabexActions = FindObjectOfType(typeof(SW_Weldabex)) as SW_Weldabex;
    }

    /********************
    *       SETTER      *
    *********************/

    public void setCurrentProfile(uint value)
    {
        // The log fires before the range check, so it appears even for a dropped value such as 0
        // or 6.
        if (Debug.isDebugBuild)
        {
            Debug.Log("SET CURRENT PROFILE.");
        }
        if (weldabexActions != null && value >= 1 && value <= 5)
        {
            weldabexActions.sendWeldabexSettingsGeneral_setActiveProfile((int)value);
        }
    }

    /// <summary>
    /// Boolean settings have no range to check; only a missing component stops them.
    /// </summary>
    public void setProfileAutoswitch(bool value)
    {
        if (weldabexActions != null)
        {
            weldabexActions.sendWeldabexSettingsGeneral_setAutoSwitch(value);
        }
    }

    public void setLED_on_off(bool value)
    {
        if (weldabexActions != null)
        {
            weldabexActions.sendWeldabexSettingsGeneral_setLedOn(value);
        }
    }

    /// <summary>
    /// Effect values 1–4 are sent, and speed values 1–3 in setLEDSpeed; 0, which the Getter returns
    /// without a container, is dropped by both.
    /// </summary>
    public void setLEDEffect(uint value)
    {
        if (weldabexActions != null && value >= 1 && value <= 4)
        {
            weldabexActions.sendWeldabexSettingsGeneral_setLedEffect((int)value);
        }
    }

    public void setLEDSpeed(uint value)
    {
        if (weldabexActions != null && value >= 1 && value <= 3)
        {
            weldabexActions.sendWeldabexSettingsGeneral_setLedSpeed((int)value);
        }
    }

    public void setCurrentProfileAsDefaultProfile(bool value)
    {
        if (weldabexActions != null)
        {
            weldabexActions.sendWeldabexSettingsGeneral_setDefaultProfile(value);
        }
    }

    public void setColorEffectAmbient(uint value)
    {
        uint maxPresetColors = 30;
        // Since value is a uint the lower check always holds, so codes 0–29 select a preset; any
        // code not matched below, such as 50 or 100, sends nothing.
        if (value >= 0 && value < maxPresetColors)
        {
            if (weldabexActions != null)
            {
                // Flow effect 0 is sent before the color, so choosing a color also sets the flow
                // mode in which the Getter reads the color items.
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(0);
                weldabexActions.sendWeldabexSettingsColor_setAmbientPresetColor((int)value);
            }
        }
        else if (value >= maxPresetColors && value < maxPresetColors + WeldabexSettingsContainer.weldabexCustomColorCount)
        {
            if (weldabexActions != null)
            {
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(0);
                // Example: code 33 sends custom color 3; the upper bound comes from
                // WeldabexSettingsContainer.weldabexCustomColorCount, not from the Getter's
                // maxCustomColors.
                weldabexActions.sendWeldabexSettingsColor_setAmbientCustomColor((int)((int)value - maxPresetColors));
            }
        }
        else if (value == 99)
        {

            if (weldabexActions != null)
            {
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(1);
            }

        }
        else if (value == 199)
        {

            if (weldabexActions != null)
            {
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(2);
            }

        }
        else if (value == 299)
        {

            if (weldabexActions != null)
            {
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(3);
            }

        }

    }

    /// <summary>
    /// Same decoding as setColorEffectAmbient, sent through the event color methods; the flow
    /// effect call is the same one, so event code 99 changes it for ambient as well.
    /// </summary>
    public void setColorEffectEvent(uint value)
    {
        uint maxPresetColors = 30;

        if (value >= 0 && value < maxPresetColors)
        {
            if (weldabexActions != null)
            {
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(0);
                weldabexActions.sendWeldabexSettingsColor_setEventPresetColor((int)value);
            }
        }
        else if (value >= maxPresetColors && value < maxPresetColors + WeldabexSettingsContainer.weldabexCustomColorCount)
        {
            if (weldabexActions != null)
            {
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(0);
                weldabexActions.sendWeldabexSettingsColor_setEventCustomColor((int)((int)value - maxPresetColors));
            }
        }
        else if (value == 99)
        {

            if (weldabexActions != null)
            {
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(1);
            }

        }
        else if (value == 199)
        {
            if (weldabexActions != null)
            {
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(2);
            }

        }
        else if (value == 299)
        {
            if (weldabexActions != null)
            {
                weldabexActions.sendWeldabexSettingsColor_setFlowFx(3);
            }
        }
    }

    public void setDPISteps(uint selector, uint value)
    {
        // Selectors 1–5 each go to their own send method, with DPI 200–12000 inclusive; e.g. (3,
        // 1600) sends 1600 to selector 3, while (3, 150) or (6, 800) sends nothing.
        switch (selector)
        {
            case 1:
                if (weldabexActions != null && value >= 200 && value <= 12000)
                {
                    weldabexActions.sendWeldabexDpiSteps_setDPIValueSelector1((int)value);
                }
                break;
            case 2:
                if (weldabexActions != null && value >= 200 && value <= 12000)
                {
                    weldabexActions.sendWeldabexDpiSteps_setDPIValueSelector2((int)value);
                }
                break;
            case 3:
                if (weldabexActions != null && value >= 200 && value <= 12000)
                {
                    weldabexActions.sendWeldabexDpiSteps_setDPIValueSelector3((int)value);
                }
                break;
            case 4:
                if (weldabexActions != null && value >= 200 && value <= 12000)
                {
                    weldabexActions.sendWeldabexDpiSteps_setDPIValueSelector4((int)value);
                }
                break;
            case 5:
                if (weldabexActions != null && value >= 200 && value <= 12000)
                {
                    weldabexActions.sendWeldabexDpiSteps_setDPIValueSelector5((int)value);
                }
                break;

        }
    }

    public void setDPIActiveSelector(uint selector)
    {
        // Same 1–5 selector range as setDPISteps.
        if (weldabexActions != null && selector >= 1 && selector <= 5)
        {
            weldabexActions.sendWeldabexSettingsGeneral_setChangeDPI((int)selector);
        }
    }

    public void setDPIProfileActiveOrInactive(uint selector, Boolean value)
    {
        // Selectors outside 1–5 are ignored; the Boolean is passed through unchecked.
        switch (selector)
        {
            case 1:
                if (weldabexActions != null)
                {
                    weldabexActions.sendWeldabexDpiSteps_setActivedDpiSelector1(value);
                }
                break;
            case 2:
                if (weldabexActions != null)
                {
                    weldabexActions.sendWeldabexDpiSteps_setActivedDpiSelector2(value);
                }
                break;
            case 3:
                if (weldabexActions != null)
                {
                    weldabexActions.sendWeldabexDpiSteps_setActivedDpiSelector3(value);
                }
                break;
            case 4:
                if (weldabexActions != null)
                {
                    weldabexActions.sendWeldabexDpiSteps_setActivedDpiSelector4(value);
                }
                break;
            case 5:
                if (weldabexActions != null)
                {
                    weldabexActions.sendWeldabexDpiSteps_setActivedDpiSelector5(value);
                }
                break;
        }
    }
}
