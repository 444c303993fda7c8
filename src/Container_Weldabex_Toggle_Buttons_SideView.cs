/*
 * Empty component: its Start and Update hooks do nothing.
 */
using UnityEngine;

public class Container_Weldabex_Toggle_Buttons_SideView : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
}
