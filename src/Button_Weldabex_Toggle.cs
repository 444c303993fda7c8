/*
 * One toggle in a group run by Container_Weldabex_Toggle_Buttons. The button sits under a UILabel
 * parent, which in turn sits under a group object inside the container. A press asks the container
 * to deactivate the other toggles, copies the parent label into a PopUpLabel four levels up, and
 * activates this button. The active and inactive designs recolour the parent label and show or
 * hide the markers; setDisabled greys the label and shows deactivatedBackground.
 */
using UnityEngine;

public class Button_Weldabex_Toggle : StandardButton
{
	
	private Container_Weldabex_Toggle_Buttons toggleContainer;
	public Transform[] activeMarker;
	public Color activeColor;
	public Color normalColor;
	public Color disabledColor;
	/// <summary>
	/// Identifier that the container's setToggleButtonActive compares to mirror a selection into
	/// the container for the other orientation.
	/// </summary>
	public string buttonID;
	public buttonPosition position;
	public Transform deactivatedBackground;
	private bool isDisabled = false;
	
	public override void Awake ()
	{
		
		base.Awake ();
	}
	
	public override void Start ()
	{
		try {
		// The catch only logs, so a broken hierarchy leaves toggleContainer null and a later press
		// throws.
		toggleContainer = transform.parent.parent.GetComponent<Container_Weldabex_Toggle_Buttons> ();
		} catch (System.Exception e)
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log (e);
			}
		}
		// Markers start hidden; only the active design shows them.
		foreach (Transform marker in activeMarker) {
			if (marker) {
				marker.gameObject.SetActive(false);
			} 
		}
		base.Start ();
	}

	
	protected override void DoOnPressInternal ()
	{
			toggleContainer.doThisOnClick (transform.parent);

		// Wraps the parent label text in dashes, so "Top" becomes "- Top -", and writes the result
		// to the PopUpLabel found four parents up.
		transform.parent.parent.parent.parent.FindChild ("PopUpLabel").GetComponent <UILabel>().text = "- " + transform.parent.GetComponent <UILabel>().text + " -";
		
		SetActive ();
		
		base.DoOnPressInternal ();
	}	

	protected override void setAdditionalActiveDesign ()
	{
		UILabel label = null;
		label = transform.parent.GetComponent<UILabel> ();
		if (label)
		{
			label.color = activeColor;
		}
		
		foreach (Transform marker in activeMarker) {
			if (marker)
				marker.gameObject.SetActive(true);
		}
		
		base.setAdditionalActiveDesign ();
	}
	
	protected override void setAdditionalInactiveDesign ()
	{
		UILabel label = null;
		label = transform.parent.GetComponent<UILabel> ();
		
		if (label)
		{
			label.color = normalColor;
		}

		foreach (Transform marker in activeMarker) {
			if (marker)
				marker.gameObject.SetActive(false);
		}
		
		base.setAdditionalInactiveDesign ();
	}
	
	/// <summary>
	/// Greys the parent label and shows deactivatedBackground when one is assigned; this class has
	/// no method that undoes it.
	/// </summary>
	public void setDisabled()
	{
		isDisabled = true;
		UILabel label = null;
		label = transform.parent.GetComponent<UILabel> ();
		if (label)
		{
			label.color = disabledColor;
		}
		if (deactivatedBackground != null)
		{
			NGUITools.SetActive(deactivatedBackground.gameObject, true);
		}
	}
	
	public string getButtonID()
	{
		return buttonID;
	}
	
}
