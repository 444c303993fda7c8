/*
 * Reconnect button whose press adds nothing to the base class. Its "Icon" child is at full alpha
 * while pressed and half alpha otherwise.
 */
using UnityEngine;

using System.Xml.Serialization;

using System.Net.Sockets;

public class button_reconnect : StandardButton {

    protected override void DoOnPressInternal() {

        base.DoOnPressInternal();
    }

    protected override void setPressDesign() {
        this.transform.FindChild("Icon").GetComponent<UISprite>().alpha = 1f;
        base.setPressDesign();
    }

    protected override void setDefaultDesign() {
        this.transform.FindChild("Icon").GetComponent<UISprite>().alpha = 0.5f;
        base.setDefaultDesign();
    }

}
