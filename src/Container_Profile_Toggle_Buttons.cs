using UnityEngine;

public class Container_Profile_Toggle_Buttons : Container_Toggle_Buttons
{
	
	private ManagerWeldabexSettings weldabexSettings;
	
	public override void Start ()
	{
		// Looked up once in Start; null if no ManagerWeldabexSettings exists in the scene.
		weldabexSettings = FindObjectOfType (typeof(ManagerWeldabexSettings)) as ManagerWeldabexSettings;
		base.Start ();
	}
	
	public override void Update ()
	{
		
		base.Update ();
	}


}
