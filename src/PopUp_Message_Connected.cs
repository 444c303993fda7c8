/*
 * Popup with no behavior beyond StandardPopUp's show and hide.
 */
using UnityEngine;

public class PopUp_Message_Connected : StandardPopUp
{
	public PopUp_Message_Connected()
	{
	}
}
