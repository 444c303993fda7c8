using UnityEngine;
using System.Collections.Generic;

using System;
using System.IO;

using System.Xml;

/// <summary>
/// Holds the parsed device settings. Awake fills every list with default entries, so the parser can
/// index them by position.
/// </summary>
public class WeldabexSettingsContainer : MonoBehaviour {

    #region Constants

    // Element Names.
    private const string root = "evvezo";
	private const string node_product = "products";
	private const string node_weldabex = "weldabex";
    
    private const string node_general = "general";
	private const string node_settings = "settings";
	private const string node_sideButtons = "sideButtons";
	private const string node_topButtons = "topButtons";
	private const string node_colorPicker = "colorPicker";
	private const string node_dpi = "dpi";

    // General - WELDABEX Connect       deprecated
	private const string sElement_general_weldabex_connected = "weldabex_connected";

    // Main Settings Elements
	private const string sElement_settings_current_profile = "current_profile";
	private const string sElement_settings_default_profile = "default_profile";
	private const string sElement_settings_profile_count = "profile_count";
	private const string sElement_settings_current_profile_name = "current_profile_name";
	private const string sElement_settings_autoswitch = "autoswitch";
    private const string sElement_settings_dpi_switcher_count = "dpi_switcher_count";     // Don't use this. Either this or the "dpi" Nodes have to be used.
	private const string sElement_settings_dpi_switcher_id = "dpi_switcher_id";           // Don't use this.
    private const string sElement_settings_dpi_switcher_txt = "dpi_switcher_txt";
    private const string sElement_settings_led_on = "led_on";
	private const string sElement_settings_led_effect = "led_effect";
	private const string sElement_settings_led_speed = "led_speed";
    private const string sElement_settings_set_default_profile = "set_default_profile";  // This tells if the user wants to change the default profile or not.


    // For Attributes
    public const string sAttribute_length = "length";       // for Side Buttons.
    
    // Amount.
    private const int weldabexSideButtonsCount = 12;    // Used for both normal and easy shift.
    
    // Nodes for the Buttons.
    private const string sElement_sideButtons_button_prefix = "button_";
    private const string sElement_sideButtons_button_easy_prefix = "button_easy_"; // This will be added with the number 0 to 11.


    //
    // Top Buttons.
    //
    
    // Amount.
    private const int weldabexTopButtonsCount = 8;    // Used for both normal and easy shift.
    
    // Nodes for the Buttons.
    private const string sElement_topButtons_button_prefix = "button_";
    private const string sElement_topButtons_button_easy_prefix = "button_easy_";  // This will be added with the number 0 to 7.

    //
    // Custom Colors for the Color Picker.
    //
    public const int weldabexCustomColorCount = 12;  // The number of custom color settings.
    private const string sElement_custom_color_prefix = "color_custom_";  // This is where the color will be added. This is the node to get the custom color value.
    private const string sElement_color_ambient_preset_item = "color_ambient_preset_item";
	private const string sElement_color_event_preset_item  = "color_event_preset_item";
	private const string sElement_color_ambient_custom_item = "color_ambient_custom_item";
	private const string sElement_color_event_custom_item = "color_event_custom_item";
	private const string sElement_color_ambient_preset_or_custom = "color_ambient_preset_or_custom";
	private const string sElement_color_event_preset_or_custom = "color_event_preset_or_custom";
    private const string sElement_Effect_flow_fx = "effect_flow_fx";

    //
    // DPI Settings.
    //

    private const int weldabexDPISettingsCount = 5; // The number of dpi settings.
    private const string sElement_dpiValue_prefix = "dpi_value_";
    private const string sElement_dpiSettings_prefix = "dpi_setting_";
    private const string sElement_dpi_active = "dpi_active";


    #endregion    


    public WeldabexGeneral weldabexGeneral = new WeldabexGeneral();       
    public WeldabexSettingsGeneral weldabexSettingsGeneral = new WeldabexSettingsGeneral();

    /// <summary>
    /// The value in brackets is only the starting capacity; the list is empty until Awake adds the
    /// entries.
    /// </summary>
    public List<WeldabexSettingsSideButtons> listWeldabexSettingsSideButtons = new List<WeldabexSettingsSideButtons>(weldabexSideButtonsCount);  // The normal side buttons.
    public List<WeldabexSettingsSideButtonsEasyShift> listWeldabexSettingsSideButtonsEasyShift = new List<WeldabexSettingsSideButtonsEasyShift>(weldabexSideButtonsCount); // Easy Shift

    public List<WeldabexSettingsTopButtons> listWeldabexSettingsTopButtons = new List<WeldabexSettingsTopButtons>(weldabexTopButtonsCount); // The Top buttons.
    public List<WeldabexSettingsTopButtonsEasyShift> listWeldabexSettingsTopButtonsEasyShift = new List<WeldabexSettingsTopButtonsEasyShift>(weldabexTopButtonsCount); // Easy Shift.

    public List<WeldabexSettingsCustomColors> listWeldabexSettingsCustomColors = new List<WeldabexSettingsCustomColors>(weldabexCustomColorCount); // Color Picker.
    public WeldabexSettingsColorSettingsGeneral weldabexSettingsColorSettingsGeneral = new WeldabexSettingsColorSettingsGeneral();
    
    public uint uiElement_dpi_active_value { get; set; }  // Storage for what node is active.
    public List<WeldabexSettingsDPISettings> listWeldabexSettingsDPISettings = new List<WeldabexSettingsDPISettings>(weldabexDPISettingsCount); // Stores the DPI Settings.


    void Awake()
    {
        

        // Initialize all nodes.
        for (int i = 0; i < weldabexSideButtonsCount; i++)
        {
            // Entries must exist before parseWeldabexSettingsData runs, because the parser writes by
            // index and never adds entries.
            listWeldabexSettingsSideButtons.Add(new WeldabexSettingsSideButtons());
            listWeldabexSettingsSideButtonsEasyShift.Add(new WeldabexSettingsSideButtonsEasyShift());
        }

        for (int i = 0; i < weldabexTopButtonsCount; i++)
        {
            listWeldabexSettingsTopButtons.Add(new WeldabexSettingsTopButtons());
            listWeldabexSettingsTopButtonsEasyShift.Add(new WeldabexSettingsTopButtonsEasyShift());
        }

        // Initialize Custom Colors.
        for (int i = 0; i < weldabexCustomColorCount; i++)
        {
            listWeldabexSettingsCustomColors.Add(new WeldabexSettingsCustomColors());
            // Overrides the blue default, so any slot the XML leaves out reads as black.
            listWeldabexSettingsCustomColors[i].sColor = "000000";   // Use Blackish color to ensure that the colors in the XML file are  used and changed.
        }

        // Initialize DPI Settings.
        for (int i = 0; i < weldabexDPISettingsCount; i++)
        {
            listWeldabexSettingsDPISettings.Add(new WeldabexSettingsDPISettings());            
        }
    }

	// Update is called once per frame
	void Update ()
    {

	}


    /// <summary>
    /// Returns false only when the root, products or weldabex node is missing. Every other failure is
    /// logged, and true is returned with whatever was read.
    /// </summary>
    public bool parseWeldabexSettingsData(string xmlData)
    {
        bool bReturn = false;      // Function return success bool.
        float startTime = Time.realtimeSinceStartup;
       

        // Load XML File from buff.
        StringReader stringReader = new StringReader(xmlData);
        XmlReader reader = XmlReader.Create(stringReader);
          
        // Create XML Document and Load the XML from the XML Reader
        XmlDocument xmlFile = new XmlDocument();
        try
        {
            // A malformed document is only logged; the empty XmlDocument then has no root, so the
            // check below returns false.
            xmlFile.Load(reader);
        }
        catch (Exception ex)
        {
            if (Debug.isDebugBuild) Debug.LogWarning(ex.Message);
        }


        // Start Checking Nodes.
        // Root node is mandatory, quit if it's missing.
        XmlNode rootNode = xmlFile.SelectSingleNode(root);
        if (rootNode == null)
        {
            return false;
        }
       
        // Products node is mandatory, quit if it's missing.
        XmlNode productsNode = rootNode.SelectSingleNode(node_product);
        if (productsNode == null)
        {
            return false;
        }

        // Weldabex node is mandatory, quit if it's missing.
        XmlNode weldabexNode = productsNode.SelectSingleNode(node_weldabex);
        if (weldabexNode == null)
        {
            return false;
        }

        XmlNode weldabexNodeGeneral = weldabexNode.SelectSingleNode(node_general);
        XmlNode weldabexNodeSettings = weldabexNode.SelectSingleNode(node_settings);

        #region "Parse General"
        // One try covers the whole block, so the first missing node or bad number stops every
        // assignment after it, and earlier assignments are kept.
        try
        {
            if (weldabexNodeGeneral != null)
            {
                weldabexGeneral.b_weldabex_connected = int.Parse(weldabexNodeGeneral.SelectSingleNode(sElement_general_weldabex_connected).InnerText) == 0 ? false : true;
            }

            // NOTE: The settings under General are deprecated. It won't be used anymore.
            if (weldabexNodeSettings != null)
            {
                weldabexSettingsGeneral.ui_current_profile = uint.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_current_profile).InnerText);
                
                // This is to check if the particular node exists. Old Weldabex SDK does not have this node.
                XmlNode profileCountNode = weldabexNodeSettings.SelectSingleNode(sElement_settings_profile_count);
                // The node may be absent; ui_profile_count then keeps its previous value.
                if(profileCountNode != null)
                {
                    weldabexSettingsGeneral.ui_profile_count = uint.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_profile_count).InnerText);
                }

                // Unlike profile_count, this node and the ones below are required; a missing one
                // throws inside the try.
                weldabexSettingsGeneral.ui_default_profile = uint.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_default_profile).InnerText);
                weldabexSettingsGeneral.s_current_profile_name = weldabexNodeSettings.SelectSingleNode(sElement_settings_current_profile_name).InnerText;
                weldabexSettingsGeneral.b_autoswitch = int.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_autoswitch).InnerText) == 0 ? false : true;
                weldabexSettingsGeneral.ui_dpi_switcher_count = uint.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_dpi_switcher_count).InnerText);
                weldabexSettingsGeneral.ui_dpi_switcher_id = uint.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_dpi_switcher_id).InnerText);
                weldabexSettingsGeneral.s_dpi_switcher_txt = weldabexNodeSettings.SelectSingleNode(sElement_settings_dpi_switcher_txt).InnerText;
                weldabexSettingsGeneral.b_led_on = uint.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_led_on).InnerText) == 0 ? false : true;
                weldabexSettingsGeneral.ui_led_effect = uint.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_led_effect).InnerText);
                weldabexSettingsGeneral.ui_led_speed = uint.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_led_speed).InnerText);
                weldabexSettingsGeneral.b_set_default_profile = uint.Parse(weldabexNodeSettings.SelectSingleNode(sElement_settings_set_default_profile).InnerText) == 0 ? false : true;
            }
        }
        catch (Exception ex)
        {
            if (Debug.isDebugBuild) Debug.LogWarning(ex.Message);
        }
        #endregion


        #region "Parse Side Buttons"
        XmlNode weldabexNodeSideButtons = weldabexNode.SelectSingleNode(node_sideButtons);
        
        if(weldabexNodeSideButtons != null)
        {
            try
            {
                for (int i = 0; i < weldabexSideButtonsCount; i++)
                {
                    XmlNode tempNode = weldabexNodeSideButtons.SelectSingleNode(sElement_sideButtons_button_prefix + i);

                    // Check if node exists.
                    if(tempNode != null)
                    {
                        // SelectSingleNode already matched this exact name, so this check only
                        // confirms it.
                        if(tempNode.Name.CompareTo(sElement_sideButtons_button_prefix + i) == 0)
                        {
                            listWeldabexSettingsSideButtons[i].sideButtonName = tempNode.InnerText;
                            // A button node with no "length" attribute throws here and ends the
                            // rest of both side-button loops.
                            listWeldabexSettingsSideButtons[i].sideButtonLength = int.Parse(tempNode.Attributes[sAttribute_length].Value);
                        }
                    }
                }
            
                // Easy Shift buttons use names like "button_easy_0"; these never match the
                // "button_" + i lookups above.
                for (int i = 0; i < weldabexSideButtonsCount; i++)
                {
                    XmlNode tempNode = weldabexNodeSideButtons.SelectSingleNode(sElement_sideButtons_button_easy_prefix + i);

                    // Sanity Check for the correct node.
                    if (tempNode != null)
                    {
                        if (tempNode.Name.CompareTo(sElement_sideButtons_button_easy_prefix + i) == 0)
                        {
                            listWeldabexSettingsSideButtonsEasyShift[i].sideButtonName = tempNode.InnerText;
                            listWeldabexSettingsSideButtonsEasyShift[i].sideButtonLength = int.Parse(tempNode.Attributes[sAttribute_length].Value);
                        }
                    }
                }                
            }   
            catch(Exception ex)
            {
                if (Debug.isDebugBuild) Debug.LogWarning(ex.Message);
            }
        }
        #endregion
      
        #region "Parse Top Buttons"

        XmlNode weldabexNodeTopButtons = weldabexNode.SelectSingleNode(node_topButtons);
        if(weldabexNodeTopButtons != null)
        {
            try
            {
                for (int i = 0; i < weldabexTopButtonsCount; i++)
                {
                    XmlNode tempNode = weldabexNodeTopButtons.SelectSingleNode(sElement_topButtons_button_prefix + i);

                    // Sanity Check for  the node  and name.
                    if(tempNode != null)
                    {
                        if (tempNode.Name.CompareTo(sElement_topButtons_button_prefix + i) == 0)
                        {
                            listWeldabexSettingsTopButtons[i].topButtonName = tempNode.InnerText;
                        }
                    }
                }
                
                for (int i = 0; i < weldabexTopButtonsCount; i++)
                {
                    XmlNode tempNode = weldabexNodeTopButtons.SelectSingleNode(sElement_topButtons_button_easy_prefix + i);

                    // Sanity Check for the correct node.
                    if (tempNode != null)
                    {
                        if (tempNode.Name.CompareTo(sElement_topButtons_button_easy_prefix + i) == 0)
                        {
                            listWeldabexSettingsTopButtonsEasyShift[i].topButtonName = tempNode.InnerText;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug.isDebugBuild) Debug.LogWarning(ex.Message);
            }
        }
        #endregion
        
        #region "Parse DPI Settings"
        // Get the DPI main node.
        XmlNode weldabexNodeDPI = weldabexNode.SelectSingleNode(node_dpi);
        if(weldabexNodeDPI != null)
        {
            try
            {
                // Get DPI Settings.
                for (int i = 0; i < weldabexDPISettingsCount; i++)
                {
                    // Get DPI Value.
                    XmlNode tempNode = weldabexNodeDPI.SelectSingleNode(sElement_dpiValue_prefix + i);
                    if(tempNode != null)
                    {
                        if (tempNode.Name.CompareTo(sElement_dpiValue_prefix + i) == 0)
                        {
                            // The setting is read only when its value node exists; otherwise it
                            // keeps its previous value (true by default).
                            listWeldabexSettingsDPISettings[i].dpiValue = uint.Parse(tempNode.InnerText);
                            
                            // Also get the associated DPI Settings.
                            XmlNode dpiSettingNode = weldabexNodeDPI.SelectSingleNode(sElement_dpiSettings_prefix + i);
                            if(dpiSettingNode != null)
                            {
                                if (dpiSettingNode.Name.CompareTo(sElement_dpiSettings_prefix + i) == 0)
                                {
                                    listWeldabexSettingsDPISettings[i].dpiSetting = uint.Parse(dpiSettingNode.InnerText) == 0 ? false : true;
                                }
                            }
                        }
                    }                    
                }

                // Get which DPI Node is currently active.
                XmlNode dpiActiveNode = weldabexNodeDPI.SelectSingleNode(sElement_dpi_active);
                if(dpiActiveNode != null)
                {
                    // No range check against the five DPI slots is made here.
                    uiElement_dpi_active_value = uint.Parse(dpiActiveNode.InnerText);
                }
            }
            catch (Exception ex)
            {
                if(Debug.isDebugBuild) Debug.LogWarning(ex.Message);
            }           
        }

        #endregion

        #region "Parse Color Picker"
        // Get the Color Picker Main Node.
        XmlNode weldabexNodeColorPicker = weldabexNode.SelectSingleNode(node_colorPicker);
        if(weldabexNodeColorPicker != null)
        {
            try
            {
                // Get the color settings.
                XmlNode tempCP = weldabexNodeColorPicker.SelectSingleNode(sElement_color_ambient_custom_item);
                if(tempCP != null)
                {
                    weldabexSettingsColorSettingsGeneral.ui_color_amient_custom_item = uint.Parse(tempCP.InnerText);
                }

                tempCP = weldabexNodeColorPicker.SelectSingleNode(sElement_color_ambient_preset_item);
                if(tempCP != null)
                {
                    weldabexSettingsColorSettingsGeneral.ui_color_amient_preset_item = uint.Parse(tempCP.InnerText);
                }

                tempCP = weldabexNodeColorPicker.SelectSingleNode(sElement_color_event_custom_item);
                if(tempCP != null)
                {
                    weldabexSettingsColorSettingsGeneral.ui_color_event_custom_item = uint.Parse(tempCP.InnerText);
                }

                tempCP = weldabexNodeColorPicker.SelectSingleNode(sElement_color_event_preset_item);
                if(tempCP != null)
                {
                    weldabexSettingsColorSettingsGeneral.ui_color_event_preset_item = uint.Parse(tempCP.InnerText);
                }

                tempCP = weldabexNodeColorPicker.SelectSingleNode(sElement_color_ambient_preset_or_custom);
                if(tempCP != null)
                {
                    weldabexSettingsColorSettingsGeneral.b_color_ambient_preset_or_custom = uint.Parse(tempCP.InnerText) == 0 ? false : true;
                }

                tempCP = weldabexNodeColorPicker.SelectSingleNode(sElement_color_event_preset_or_custom);
                if(tempCP != null)
                {
                    weldabexSettingsColorSettingsGeneral.b_color_event_preset_or_custom = uint.Parse(tempCP.InnerText) == 0 ? false : true;
                }

                // Get the Custom color values.
                for (int i = 0; i < weldabexCustomColorCount; i++)
                {
                    XmlNode tempNode = weldabexNodeColorPicker.SelectSingleNode(sElement_custom_color_prefix + i);  // Get the color string code.
                    
                    // Sanity Check for the node and node name.
                    if(tempNode != null)
                    {
                        if (tempNode.Name.CompareTo(sElement_custom_color_prefix + i) == 0) 
                        {
                            // Only the hex string is stored. Callers build the Color through
                            // getColor; cColor is not updated here.
                            listWeldabexSettingsCustomColors[i].sColor = tempNode.InnerText;
                        }
                    }
                }
                
                // Get Effect Type.
                XmlNode effectNode = weldabexNodeColorPicker.SelectSingleNode(sElement_Effect_flow_fx);
                if(effectNode != null)
                {
                    weldabexSettingsColorSettingsGeneral.ui_effect_flow_fx = uint.Parse(effectNode.InnerText);
                }
            }
            catch (Exception ex)
            {
                if (Debug.isDebugBuild) Debug.LogWarning(ex.Message); 
            }
        }
        #endregion
        

        float endTime = Time.realtimeSinceStartup;

        
        // Reached even when sections failed and only logged a warning.
        bReturn = true;



        if (Debug.isDebugBuild) Debug.Log("Used Time for parsing: " + (endTime - startTime).ToString("f6") + "sec");

        return bReturn;
    }

}
