using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps one toggle active among its children and can mirror the choice to a container with another
/// orientation.
/// </summary>
public class Container_Weldabex_Toggle_Buttons : MonoBehaviour
{
	public Container_Weldabex_Toggle_Buttons buttonContainerToggleDifferentOrientation;
	public Button_Weldabex_Toggle startButton;
	public UILabel popUpLabel;
	public List <WeldabexSettingsTopButtons> topButtons;
	public List <WeldabexSettingsTopButtonsEasyShift> topButtonsEasyShift;
	public bool isStandard = true;


	/// <summary>
	/// Static, so every container instance shares one selected index.
	/// </summary>
	public static int selectedButton = 0;

	void Awake ()
	{
		// Activating the start button in Awake sets the initial state before any Start runs.
		if ((bool)startButton) {
			startButton.SetActive ();
			if(popUpLabel != null)
			{
				popUpLabel.text = startButton.transform.parent.GetComponent <UILabel>().text;
			}
		}
	}

	void Update ()
	{
	}

	public void doThisOnClick (Transform tb)
	{
		// cnt counts direct children, so selectedButton is the child index of the clicked one.
		int cnt = 0;
		foreach (Transform g in transform) {
			
			
			// Each child needs a "Toggle_Button" child, or FindChild returns null and this throws.
			if ((tb != g))
				g.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().SetInactive ();
			else
				
			{	
				g.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().SetActive ();
				selectedButton = cnt;
				if (buttonContainerToggleDifferentOrientation) {
					
					buttonContainerToggleDifferentOrientation.setToggleButtonActive (g.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().getButtonID ());
				}
			}
			
			cnt += 1;
		}
	}

	public void setToggleButtonActive (string id)
	{
		int cnt = 0;
		// Walks two levels deep, so the index counts grandchildren across all groups.
		foreach (Transform gg in transform) {
			foreach (Transform g in gg) {
				// Ids are compared ordinally; every button matching id is activated.
				if (g.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().getButtonID ().CompareTo (id) != 0)
					g.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().SetInactive ();
				else {
					selectedButton = cnt;
					g.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().SetActive ();
				}
				cnt += 1;
			}
		}
	}
	
	/// <summary>
	/// Relabels children from topButtons by child index; the list needs at least as many entries as
	/// labelled children.
	/// </summary>
	public void OnClickStandard ()
	{
		isStandard = true;
		int cnt = 0;
		foreach (Transform g in transform)
		{
			UILabel text = null;
			text = g.GetComponent<UILabel>();
			if (text != null && topButtons != null)	
			{
				text.text = topButtons[cnt].topButtonName;
				if(selectedButton == cnt)
				{
					popUpLabel.text = topButtons[cnt].topButtonName;
				}
			}
			
			cnt +=1;
		}
	}

	/// <summary>
	/// Checks topButtons for null but reads topButtonsEasyShift, which needs as many entries as
	/// labelled children.
	/// </summary>
	public void OnClickEasyShift ()
	{
		isStandard = false;
		int cnt = 0;
		foreach (Transform g in transform)
		{
			UILabel text = null;
			text = g.GetComponent<UILabel>();
			if (text != null && topButtons != null)	
			{
				text.text = topButtonsEasyShift[cnt].topButtonName;
				if(selectedButton == cnt)
				{
					popUpLabel.text = topButtonsEasyShift[cnt].topButtonName;
				}
			}
			
			cnt +=1;
		}
	}
}
