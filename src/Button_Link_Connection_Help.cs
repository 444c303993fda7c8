/*
 * Button whose press does nothing beyond the shared StandardButton press handling.
 */
using UnityEngine;

public class Button_Link_Connection_Help : StandardButton
{

	protected override void DoOnPressInternal ()
	{
		base.DoOnPressInternal ();
	}
}
