/*
 * Manages a group of Button_Weldabex_Toggle buttons; each direct child holds a Toggle_Button
 * child, and a click activates the clicked button and deactivates the rest. The chosen child index
 * goes into the static selectedButton, which every container instance shares. A linked container
 * for the other orientation receives the chosen button ID so it can select the matching toggle.
 * OnClickStandard and OnClickEasyShift rename the children's labels from the two name lists by
 * child index and copy the selected name into popUpLabel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Container_Weldabex_Toggle_Buttons : MonoBehaviour
{
	public Container_Weldabex_Toggle_Buttons buttonContainerToggleDifferentOrientation;
	public Button_Weldabex_Toggle startButton;
	public UILabel popUpLabel;
	public List <WeldabexSettingsTopButtons> topButtons;
	public List <WeldabexSettingsTopButtonsEasyShift> topButtonsEasyShift;
	public bool isStandard = true;


	/// <summary>
	/// Static, so a click in any container overwrites it for all of them; both label switchers
	/// index the name lists with it.
	/// </summary>
	public static int selectedButton = 0;

	void Awake ()
	{
		// The start button's label is copied without the dashes that a press adds.
		if (startButton) {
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

	public void doThisOnClick (Transform clickedChild)
	{
		// index counts direct children, so selectedButton is the child index of the clicked one.
		int index = 0;
		foreach (Transform child in transform) {
			
			
			if ((clickedChild != child))
				child.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().SetInactive ();
			else
				
			{	
				child.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().SetActive ();
				selectedButton = index;
				if (buttonContainerToggleDifferentOrientation) {
					
					buttonContainerToggleDifferentOrientation.setToggleButtonActive (child.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().getButtonID ());
				}
			}
			
			index += 1;
		}
	}

	/// <summary>
	/// Walks two levels, groups and then their children, and each child must hold a Toggle_Button.
	/// The index counts across all groups, so with two groups of three, the first child of the
	/// second group gets index 3.
	/// </summary>
	public void setToggleButtonActive (string id)
	{
		int index = 0;
		foreach (Transform buttonGroup in transform) {
			foreach (Transform child in buttonGroup) {
				if (child.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().getButtonID ().CompareTo (id) != 0)
					child.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().SetInactive ();
				else {
					selectedButton = index;
					child.FindChild ("Toggle_Button").GetComponent <Button_Weldabex_Toggle> ().SetActive ();
				}
				index += 1;
			}
		}
	}
	
	public void OnClickStandard ()
	{
		isStandard = true;
		int index = 0;
		foreach (Transform child in transform)
		{
			UILabel label = null;
			label = child.GetComponent<UILabel>();
			if (label != null && topButtons != null)	
			{
				// The index counts every child, labelled or not, so topButtons needs an entry for
				// each child position up to the last labelled one.
				label.text = topButtons[index].topButtonName;
				if(selectedButton == index)
				{
					popUpLabel.text = topButtons[index].topButtonName;
				}
			}
			
			index +=1;
		}
	}

	public void OnClickEasyShift ()
	{
		isStandard = false;
		int index = 0;
		foreach (Transform child in transform)
		{
			UILabel label = null;
			label = child.GetComponent<UILabel>();
			if (label != null && topButtons != null)	
			{
				label.text = topButtonsEasyShift[index].topButtonName;
				if(selectedButton == index)
				{
					popUpLabel.text = topButtonsEasyShift[index].topButtonName;
				}
			}
			
			index +=1;
		}
	}
}
