using UnityEngine;

/// <summary>
/// Opens the product help page through Application.OpenURL, then runs the base press.
/// </summary>
public class button_webHelp : StandardButton {

    protected override void DoOnPressInternal() {
        Application.OpenURL("http://www.vendor.example/Products/Gaming-Software/Swarm/");
        base.DoOnPressInternal();
    }
}
