/*
 * Connect button that starts a TCP connection to the server the network manager has marked as
 * requested, and goes inactive while connected. A Timer calls timedCheckConnection every
 * checkConnectionRefreshTime seconds: connection status 0 makes the button active, 1 makes it
 * inactive, and any other value leaves it unchanged. The inactive design dims the icon and label
 * and turns off the BoxCollider so presses cannot reach it.
 */
using UnityEngine;

using System.Xml.Serialization;

using System.Net.Sockets;

public class button_connect : StandardButton {

    private Timer checkConnectionTimer;
    public float checkConnectionRefreshTime = 0.5f;


    public override void Start() {
        // The Timer calls the named method on this game object; it only advances while Update
        // calls timerUpdate.
        checkConnectionTimer = ScriptableObject.CreateInstance("Timer") as Timer;
        checkConnectionTimer.init(checkConnectionRefreshTime, this.gameObject, "timedCheckConnection");
        base.Start();
    }

    void OnEnable() {
        // Applies the status as soon as the button is enabled instead of waiting for the first
        // timer tick; base.Update then refreshes the design.
        if (SwarmApp_NetworkManager.instance.getConnectionStatus() == 0) {
            base.isActivated = true;
        }
        else if (SwarmApp_NetworkManager.instance.getConnectionStatus() == 1) {
            base.isActivated = false;
        }

        base.Update();
    }
    

    protected override void DoOnPressInternal() {
        // Without a requested server nothing is started, but the base press still runs.
        if (SwarmApp_NetworkManager.instance != null && SwarmApp_NetworkManager.instance.getCurrentServerRequestedToConnect() != null) {
            SwarmApp_NetworkManager.instance.startTCPConnection(SwarmApp_NetworkManager.instance.getCurrentServerRequestedToConnect().serverID);
        }


        base.DoOnPressInternal();
    }

    /// <summary>
    /// The icon goes to full alpha while pressed and back to half alpha in setDefaultDesign.
    /// </summary>
    protected override void setPressDesign() {
        Transform childIcon = base.transform.FindChild("Icon");
        if (childIcon != null) {
            UISprite iconSprite = childIcon.GetComponent<UISprite>();
            if (iconSprite != null) {
                iconSprite.alpha = 1;
            }
        }
        base.setPressDesign();
    }

    protected override void setDefaultDesign() {
        Transform childIcon = base.transform.FindChild("Icon");
        if (childIcon != null) {
            UISprite iconSprite = childIcon.GetComponent<UISprite>();
            if (iconSprite != null) {
                iconSprite.alpha = 0.5f;
            }
        }
        base.setDefaultDesign();
    }

    public override void Update() {
        checkConnectionTimer.timerUpdate();
        base.Update();
    }


    void timedCheckConnection() {
        if (SwarmApp_NetworkManager.instance.getConnectionStatus() == 0) {
            base.isActivated = true;
        }
        else if (SwarmApp_NetworkManager.instance.getConnectionStatus() == 1) {
            base.isActivated = false;
        }
    }


    protected override void setAdditionalInactiveDesign() {
        // The children "Icon" and "Label" and a BoxCollider on this object are expected to exist;
        // these lookups are used without checks.
        this.transform.FindChild("Icon").GetComponent<UISprite>().alpha = 0.2f;
        this.transform.FindChild("Label").GetComponent<UILabel>().alpha = 0.2f;
        this.GetComponent<BoxCollider>().enabled = false;
        base.setAdditionalInactiveDesign();
    }

    protected override void setAdditionalActiveDesign() {
        this.GetComponent<BoxCollider>().enabled = true;
        this.transform.FindChild("Label").GetComponent<UILabel>().alpha = 1.0f;
        this.transform.FindChild("Icon").GetComponent<UISprite>().alpha = 1.0f;

        base.setAdditionalActiveDesign();
    }
}
