/*
 * Popup with no behavior beyond StandardPopUp's show and hide.
 */
using UnityEngine;

public class PopUp_ManageHosts : StandardPopUp
{
	public PopUp_ManageHosts()
	{
	}
}
