/*
 * Checks a typed host address and, when it parses, pings it, closes the open pop-ups and starts a
 * TCP connection to it through the network manager singleton. A parse failure only writes an error
 * text into the optional label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopUp_AddHostManually : StandardPopUp
{
    public UILabel ipField;
    private Boolean isValid;
    private System.Net.IPAddress ipAddress;

    public void sendInput(string input)
    {
        
        try
        {
            ipAddress = System.Net.IPAddress.Parse(input);
            SwarmApp_NetworkManager.instance.doPing(input);
            isValid = true;
            if (Debug.isDebugBuild)
                Debug.Log("Sending this: " + ipAddress);
        }
        catch (Exception)
        {
            // Any exception in the try, including one from doPing after a good parse, lands here
            // and is reported as an invalid address.
            isValid = false;
            if(ipField != null)
                ipField.text = "Not a valid IP-Address.";
        }
     
        if (isValid)
        {
            // Closes the pop-ups in both orientations before the connection starts; on the start
            // screen, which has no ManagerWeldabexSettings, this pop-up.
            if (FindObjectOfType<ManagerWeldabexSettings>() != null)
            {
                FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.hideAll();
                FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.hideAll();
            }
            else
            {
                hide();
            }
            if(ipAddress != null)
                SwarmApp_NetworkManager.instance.startTCPConnection(ipAddress);

        }

    }
}
