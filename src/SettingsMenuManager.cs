/*
 * Keeps one menu open: ShowMenu closes the previous menu, if set, before opening the given one,
 * and Start opens the assigned menu.
 */
using UnityEngine;

public class SettingsMenuManager : MonoBehaviour {

	public SettingsMenu currentMenu;
    
	void Start ()
	{
		ShowMenu(currentMenu);
	}

	// Update is called once per frame
	void Update () 
	{
	}
    
	
	public void ShowMenu(SettingsMenu menu)
	{
		if (this.currentMenu != null)
			this.currentMenu.isOpen = false;
                this.currentMenu = menu;
                this.currentMenu.isOpen = true;
	}
}
