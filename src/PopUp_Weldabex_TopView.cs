/*
 * Popup with no behavior beyond StandardPopUp's show and hide.
 */
using UnityEngine;

public class PopUp_Weldabex_TopView : StandardPopUp
{
	public PopUp_Weldabex_TopView()
	{
	}
}
