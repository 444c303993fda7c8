using UnityEngine;

public class PopUp_Message_Disconnected : StandardPopUp
{
	public PopUp_Message_Disconnected()
	{
	}

    /// <summary>
    /// Resets all settings through ManagerWeldabexSettings before the popup becomes visible.
    /// </summary>
    public override void show()
    {
        FindObjectOfType<ManagerWeldabexSettings>().resetEverything();

        base.show();
    }
}
