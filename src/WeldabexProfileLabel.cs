using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Label that shows a waiting text until profile data arrives.
/// </summary>
public class WeldabexProfileLabel : MonoBehaviour
{
    private ManagerWeldabexSettings weldabexSettings;
    private UILabel thisLabel;
    private WeldabexSettings_Setter weldabexSettingsSetter;

    // Use this for initialization
    // (in Awake, so the placeholder comes before what a Start writes, e.g. the reset of ManagerWeldabexSettings)
    public void Awake()
    {
        weldabexSettings = FindObjectOfType(typeof(ManagerWeldabexSettings)) as ManagerWeldabexSettings;

        thisLabel = GetComponent<UILabel>();
        // Placeholder shown until something else writes the profile name through getLabel().
        thisLabel.text = "Please wait...";
        weldabexSettingsSetter = FindObjectOfType<WeldabexSettings_Setter>();
    }

    // Update is called once per frame
    public void Update()
    {

    }

    public UILabel getLabel()
    {
        return thisLabel;
    }

    public void doThisOnPressFromExtern()
    {
        return;
    }
}
