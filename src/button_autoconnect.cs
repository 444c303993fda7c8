/*
 * Keeps an auto-connect toggle in sync with stored settings and passes user changes to the action
 * layer, which then has them saved to XML.
 */
using UnityEngine;
using UnityEngine.UI;
using TouchScript.Actions;
using TouchScript;
using TouchScript.Behaviors;
using TouchScript.Layers;
using TouchScript.Gestures;
using TouchScript.Pointers;
using TouchScript.Hit;

public class button_autoconnect : StandardButton
{
	public override void Awake()
	{
		if (UnityEngine.Object.FindObjectOfType<GlobalSettings>() != null)
		{
			// A first-run mark of 0 switches auto-connect on once and records the mark. With mark
			// 1, the toggle mirrors the server list's saved flag. Any other case leaves the toggle
			// as it is.
			if (UnityEngine.Object.FindObjectOfType<GlobalSettings>().getFirstMarkAutoconnect() == 0)
			{
				UnityEngine.Object.FindObjectOfType<GlobalSettings>().markFirstMarkAutoconnect();
				this.GetComponent<UIToggle>().Set(true);
			}
			else if (UnityEngine.Object.FindObjectOfType<GlobalSettings>().getFirstMarkAutoconnect() == 1 && NETWORK_GLOBALS.serverList != null)
			{
				this.GetComponent<UIToggle>().Set(NETWORK_GLOBALS.serverList.autoConnect);
			}
		}
		base.Awake();
	}
	
	public void toggledButtonTo(bool value)
	{
		SW_Actions actions = UnityEngine.Object.FindObjectOfType<SW_Actions>();
		if (actions != null)
		{
			if (UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.Log("AUTOCONNECT TOGGLE IN ACTIONS: " + value);
			}
			actions.setAutoConnectValue(value);
			SW_XML_Maker.saveDataXML();
		}
		else if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("No actions found");
		}
	}
}
