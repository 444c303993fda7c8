/*
 * Button that overrides the press and Unity lifecycle hooks only to call the StandardButton
 * versions, so it behaves as a plain StandardButton.
 */
using UnityEngine;

public class Button_Weldabex_SideTopView : StandardButton
{

	protected override void DoOnPressInternal ()
	{
		base.DoOnPressInternal ();
	}

	public override void Update ()
	{

		base.Update ();
	}

	public override void Start ()
	{
	
		base.Start ();
	}

	public override void Awake ()
	{

		base.Awake ();
	}
}
