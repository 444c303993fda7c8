/*
 * List entry for one known server. A press opens the manage-hosts popups in both the landscape and
 * portrait handlers and marks this serverID as the server to connect to. Every second a Timer
 * compares serverID with the server currently connected to. It then colors the Name and IP labels
 * with the activated or deactivated color.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;

public class button_connection_server : ConnectionButton {

    public string serverID { get; set; }
    private const float timeout = 1f;

    private Timer myTimer;
    public Color textColorDeactivated;
    public Color textColorActivated;


    public override void Start() {
        myTimer = ScriptableObject.CreateInstance("Timer") as Timer;
        // timedFunction runs only through the timerUpdate call in Update.
        myTimer.init(timeout, this.gameObject, "timedFunction");

        // Gives the base class's scrollView the UIScrollView found two levels up.
        this.GetComponent<button_connection_server>().scrollView = this.transform.parent.parent.GetComponent<global::UIScrollView>();

        base.Start();
    }

    public override void Update() {
        myTimer.timerUpdate();

        base.Update();
    }

    void timedFunction() {
        if (SwarmApp_NetworkManager.instance != null) {
            if (SwarmApp_NetworkManager.instance.getCurrentServerConnectedTo() != null) {

                // If either ID is null or empty, the state is left as it is; only the absence of
                // any connection forces the entry inactive.
                if (SwarmApp_NetworkManager.instance.getCurrentServerConnectedTo().serverID != null
                    && SwarmApp_NetworkManager.instance.getCurrentServerConnectedTo().serverID.Length > 0
                    && serverID != null && serverID.Length > 0) {

                    // Equal IDs make this entry active, and any other ID makes it inactive.
                    if (SwarmApp_NetworkManager.instance.getCurrentServerConnectedTo().serverID.CompareTo(serverID) == 0) {
                        SetActive();
                    }
                    else {
                        SetInactive();
                    }
                }


            }
            else {
                SetInactive();
            }
        }
    }


    protected override void DoOnPressInternal() {
        // Both orientation handlers are called on every press.
        FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerLandscape.show_PopUp_ManageHosts();
        FindObjectOfType<ManagerWeldabexSettings>().PopUpHandlerPortrait.show_PopUp_ManageHosts();

        SwarmApp_NetworkManager.instance.setCurrentServerRequestedToConnect(serverID);

        base.DoOnPressInternal();
    }

    

    protected override void setAdditionalActiveDesign() {
        this.Name.color = textColorActivated;
        this.IP.color = textColorActivated;

        base.setAdditionalActiveDesign();
    }

    protected override void setAdditionalInactiveDesign() {
        this.Name.color = textColorDeactivated;
        this.IP.color = textColorDeactivated;

        base.setAdditionalInactiveDesign();
    }

}
