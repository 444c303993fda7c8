/*
 * Button that opens a fixed support form page in the system browser, then runs the base press
 * handling.
 */
using UnityEngine;

public class Button_Link_Support_Website : StandardButton
{
	
	protected override void DoOnPressInternal ()
	{
		Application.OpenURL ("http://www.vendor.example/de-en/Support/Support-Form/");
		base.DoOnPressInternal ();
	}
}
