/*
 * Popup whose Start and Update only defer to StandardPopUp.
 */
using UnityEngine;

public class PopUp_SwitchHost : StandardPopUp
{
	public PopUp_SwitchHost()
	{
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
	}
}
