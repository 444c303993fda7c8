/*
 * Shows time since startup as a zero-padded hours:minutes:seconds label, rebuilt every frame from
 * the real-time clock; from 100 hours on it shows a fixed message instead.
 */
using UnityEngine;

public class uptime : MonoBehaviour {
	
	float ftime;
	int iseconds, iminutes, ihours;
	string sseconds = string.Empty;
	string sminutes = string.Empty;
	string shours = string.Empty;

	// Use this for initialization
	void Start ()
	{
		// Start shows only whole seconds modulo 60 with a "sec" suffix; the first Update replaces
		// it.
		ftime = (int)Time.realtimeSinceStartup;
		gameObject.GetComponent<UnityEngine.UI.Text>().text = "Uptime: " + ftime%60 + "sec";
	}
	
	// Update is called once per frame
	void Update () 
	{
		ftime = Time.realtimeSinceStartup;
		// Example: 3725.4 seconds gives 1 hour, 2 minutes and 5 seconds, shown as 01:02:05.
		iseconds = (int)ftime % 60;
		iminutes = (int)(ftime / 60) % 60;
		ihours = (int)(ftime / 3600);
		
		if (iseconds < 10)
		{
			sseconds = "0" + iseconds;
		}
		
		else
		{
			sseconds = iseconds.ToString();
		}
		
		if (iminutes < 10)
		{
			sminutes = "0" + iminutes;
		}
		
		else
		{
			sminutes = iminutes.ToString();
		}
		
		if (ihours < 10)
		{
			shours = "0" + ihours;
		}
		
		else
		{
			shours = ihours.ToString();
		}
		
		if (ihours < 100)
		{	
		gameObject.GetComponent<UnityEngine.UI.Text>().text = "Uptime: " + shours + ":" + sminutes + ":" + sseconds;
		}
		
		else
		{
			gameObject.GetComponent<UnityEngine.UI.Text>().text = "Uptime: Too long.";
		}
		
	}
}
