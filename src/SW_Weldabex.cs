/*
 * Turns each setting change into a text message and hands it to SW_NetworkManager.sendData. The
 * manager is found on the first send and cached. When no manager is found the message is dropped
 * without error, and the next send searches again. For example,
 * sendWeldabexSettingsGeneral_setLedSpeed(3) sends "SettingsGeneral_setLedSpeed|3", and
 * sendWeldabexDpiSteps_setActivedDpiSelector2(true) sends "DpiSteps_setActivedDpiSelector2|1".
 */
using UnityEngine;

/// <summary>
/// Sends each setting change to the connected server as "COMMAND|VALUE" (the method name without
/// "sendWeldabex", bool as 1/0) through SW_NetworkManager.
/// </summary>
public class SW_Weldabex : MonoBehaviour {
	/// <summary>
	/// Cached once found, so FindObjectOfType runs again only while no manager has been found.
	/// </summary>
	private SW_NetworkManager networkManager;

	private void send(string command, int value){
		// FindObjectOfType searches every loaded object, so each send made while no manager exists
		// repeats that search.
		if(networkManager == null){
			networkManager = FindObjectOfType<SW_NetworkManager>();
		}
		if(networkManager != null){
			networkManager.sendData(command + "|" + value);
		}
	}

	/// <summary>
	/// Sends true as 1 and false as 0 through the int overload.
	/// </summary>
	private void send(string command, bool value){
		send(command, value ? 1 : 0);
	}

	/// <summary>
	/// Every public method forwards its argument unchanged. The command string is fixed per method,
	/// and values are never checked or clamped here.
	/// </summary>
	public void sendWeldabexSettingsGeneral_setActiveProfile(int v){
		send("SettingsGeneral_setActiveProfile", v);
	}

	public void sendWeldabexSettingsGeneral_setAutoSwitch(bool v){
		send("SettingsGeneral_setAutoSwitch", v);
	}

	public void sendWeldabexSettingsGeneral_setLedOn(bool v){
		send("SettingsGeneral_setLedOn", v);
	}

	public void sendWeldabexSettingsGeneral_setLedEffect(int v){
		send("SettingsGeneral_setLedEffect", v);
	}

	public void sendWeldabexSettingsGeneral_setLedSpeed(int v){
		send("SettingsGeneral_setLedSpeed", v);
	}

	public void sendWeldabexSettingsGeneral_setDefaultProfile(bool v){
		send("SettingsGeneral_setDefaultProfile", v);
	}

	public void sendWeldabexSettingsGeneral_setChangeDPI(int v){
		send("SettingsGeneral_setChangeDPI", v);
	}

	public void sendWeldabexSettingsColor_setFlowFx(int v){
		send("SettingsColor_setFlowFx", v);
	}

	public void sendWeldabexSettingsColor_setAmbientPresetColor(int v){
		send("SettingsColor_setAmbientPresetColor", v);
	}

	public void sendWeldabexSettingsColor_setAmbientCustomColor(int v){
		send("SettingsColor_setAmbientCustomColor", v);
	}

	public void sendWeldabexSettingsColor_setEventPresetColor(int v){
		send("SettingsColor_setEventPresetColor", v);
	}

	public void sendWeldabexSettingsColor_setEventCustomColor(int v){
		send("SettingsColor_setEventCustomColor", v);
	}

	/// <summary>
	/// The selector number, 1 to 5, is part of the command name; the argument is that selector's
	/// value.
	/// </summary>
	public void sendWeldabexDpiSteps_setDPIValueSelector1(int v){
		send("DpiSteps_setDPIValueSelector1", v);
	}

	public void sendWeldabexDpiSteps_setDPIValueSelector2(int v){
		send("DpiSteps_setDPIValueSelector2", v);
	}

	public void sendWeldabexDpiSteps_setDPIValueSelector3(int v){
		send("DpiSteps_setDPIValueSelector3", v);
	}

	public void sendWeldabexDpiSteps_setDPIValueSelector4(int v){
		send("DpiSteps_setDPIValueSelector4", v);
	}

	public void sendWeldabexDpiSteps_setDPIValueSelector5(int v){
		send("DpiSteps_setDPIValueSelector5", v);
	}

	/// <summary>
	/// Marks selector 1 as on or off, sent as 1 or 0.
	/// </summary>
	public void sendWeldabexDpiSteps_setActivedDpiSelector1(bool v){
		send("DpiSteps_setActivedDpiSelector1", v);
	}

	public void sendWeldabexDpiSteps_setActivedDpiSelector2(bool v){
		send("DpiSteps_setActivedDpiSelector2", v);
	}

	public void sendWeldabexDpiSteps_setActivedDpiSelector3(bool v){
		send("DpiSteps_setActivedDpiSelector3", v);
	}

	public void sendWeldabexDpiSteps_setActivedDpiSelector4(bool v){
		send("DpiSteps_setActivedDpiSelector4", v);
	}

	public void sendWeldabexDpiSteps_setActivedDpiSelector5(bool v){
		send("DpiSteps_setActivedDpiSelector5", v);
	}
}
