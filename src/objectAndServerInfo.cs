/*
 * Holds one listed server's id, name and address on its button, and passes a click, with that
 * button object, on to the owning popup_serverlist.
 */
using UnityEngine;
using System.Net;

public class objectAndServerInfo : MonoBehaviour {

    // saves updated Informations
    public string serverID { get; set; }
    public string serverName { get; set; }
    public IPAddress serverIP { get; set; }
    public string serverIPasString { get; set; }
    public GameObject parentInfo { get; set; }

    public popup_serverlist popup;

    public void serverButtonClick()
    {
        popup.serverButtonClick(parentInfo);
    }
}
