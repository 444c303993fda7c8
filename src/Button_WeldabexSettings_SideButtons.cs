/*
 * A settings button that adds no behaviour of its own; Start and Update only defer to the base.
 */
using UnityEngine;

public class Button_WeldabexSettings_SideButtons : SwarmSettingsButton {

	public Button_WeldabexSettings_SideButtons() : base() {
	}

	public override void Start () {
		base.Start ();
	}
	
	public override void Update () {
		base.Update ();
	}
}
