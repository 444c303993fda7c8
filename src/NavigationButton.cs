/*
 * Shows two optional transforms, a marker and a background, while the button has its pressed
 * design, and hides them in its default design and at start.
 */
using UnityEngine;

public class NavigationButton : StandardButton
{
    public Transform activeMarker;
    public Transform activeBackground;

    /// <summary>
    /// Both are switched off before base.Start runs; either one may be left unassigned and is then
    /// skipped.
    /// </summary>
    public override void Start()
    {
        if(activeMarker != null)
            NGUITools.SetActive(activeMarker.gameObject, false);
        if(activeBackground != null)
            NGUITools.SetActive(activeBackground.gameObject, false);
        base.Start();
    }

    protected override void setPressDesign()
    {
        if (activeMarker != null)
            NGUITools.SetActive(activeMarker.gameObject, true);
        if (activeBackground != null)
            NGUITools.SetActive(activeBackground.gameObject, true);
        base.setPressDesign();
    }

    protected override void setDefaultDesign()
    {
        if (activeMarker != null)
            NGUITools.SetActive(activeMarker.gameObject, false);
        if (activeBackground != null)
            NGUITools.SetActive(activeBackground.gameObject, false);
        base.setDefaultDesign();
    }
}
