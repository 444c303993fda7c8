/*
 * Settings button that adds nothing to SwarmSettingsButton; Start and Update only call the base.
 */
using UnityEngine;

using System.Xml.Serialization;


public class Button_WeldabexSettings_DPISettings : SwarmSettingsButton {

    public override void Start() {
        
        
        base.Start();
    }

    public override void Update() {

        base.Update();
    }
}
