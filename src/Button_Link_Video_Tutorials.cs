/*
 * Button that opens a fixed video tutorial channel page in the browser, then runs the base press
 * handling.
 */
using UnityEngine;

public class Button_Link_Video_Tutorials : StandardButton
{
	
	protected override void DoOnPressInternal ()
	{

		Application.OpenURL ("https://www.youtube.com/user/examplestudios");
		base.DoOnPressInternal ();
	}
}
