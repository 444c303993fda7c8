/*
 * Reads and writes first-start flags in PlayerPrefs. Each getter returns the stored int, which
 * PlayerPrefs gives as 0 for a key never set, and each mark method stores 1 and saves at once.
 */
using UnityEngine;

public class GlobalSettings : MonoBehaviour
{
	private const string firstAppStartEver = "FIRST_START_EVER";
	private const string firstWeldabexSettingsStartEver = "FIRST_START_WELDABEX_SETTINGS";
	private const string firstMarkAutoConnect = "FIRST_MARK_AUTOCONNECT";

	public int getFirstStartApp ()
	{
		return  PlayerPrefs.GetInt (firstAppStartEver);
		
	}

	public void markFirstStartApp ()
	{
		PlayerPrefs.SetInt (firstAppStartEver, 1);
		// Save writes the preferences out immediately instead of waiting for the application to
		// quit.
		PlayerPrefs.Save ();
	}

	public int getFirstMarkAutoconnect ()
	{
		return  PlayerPrefs.GetInt (firstMarkAutoConnect);
		
	}
	
	public void markFirstMarkAutoconnect ()
	{
		PlayerPrefs.SetInt (firstMarkAutoConnect, 1);
		PlayerPrefs.Save ();
	
		
	}

}
