/*
 * Button that opens a fixed privacy policy page in the system browser, then runs the base press
 * handling.
 */
using UnityEngine;

public class Button_Link_Privacy_Policy : StandardButton
{
	
	protected override void DoOnPressInternal ()
	{
		Application.OpenURL ("http://www.vendor.example/de-en/Home/Privacy-Policy/");
		base.DoOnPressInternal ();
	}
}
