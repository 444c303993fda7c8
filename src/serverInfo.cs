/*
 * Keeps an id and an owner object for a button and forwards its click to popup_serverlist.
 */
using UnityEngine;
using UnityEngine.UI;

public class serverInfo : MonoBehaviour {

    // saves updated Informations
    public string id { get; set;}
    public GameObject parentInfo { get; set; }

    public popup_serverlist popup;

    public void serverButtonClick()
    {
        popup.serverButtonClick(parentInfo);
    }
}
