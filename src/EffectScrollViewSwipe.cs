/*
 * Springs a drag panel sideways to the tab picked by tabMarker and rewrites a profile label,
 * either from a local click or from an external call. The local path also tells a
 * Container_Toggle_Buttons two levels up about this transform and fades every WeldabexProfileLabel
 * out, then partly back in. The external path only scrolls and shows profileName.
 */
using System;
using System.Collections;
using UnityEngine;

public class EffectScrollViewSwipe : MonoBehaviour
{
    private Vector3 newPos;
    public UIScrollView dragPanel;
    public UIScrollView labelPanel;
    public UILabel label;
    public float tabMarker;
    /// <summary>
    /// Panel offset per tab: with tabMarker 2 and slideSize 1080, the panel springs to x = -2160.
    /// </summary>
    public float slideSize = 1080f;
    public float labelWidth = 1830f;
    public string profileName = "Profile Name";
    private ManagerWeldabexSettings weldabexSettings;
    private float fadeDuration = 2f;

    private void Start()
    {
        this.newPos = new Vector3(0.0f, 0.0f, 0.0f);
    }

    public void doThisOnClick()
    {
        this.effectBlend();
    }

    public void doThisOnClickExternal()
    {
        this.effectBlendExternal();
    }

    private void effectBlend()
    {
        this.StartCoroutine(this.blend());
        // Needs a grandparent transform. If no toggle container is found there, nothing is
        // notified.
        Container_Toggle_Buttons toggleButtons = this.transform.parent.parent.GetComponent<Container_Toggle_Buttons>();
        if (toggleButtons != null)
            toggleButtons.doThisOnClick(this.transform, false);
    }

    private void effectBlendExternal()
    {
        this.StartCoroutine(this.blendExternal());
    }

    private void effectSwipe()
    {
        this.newPos.Set(-(this.tabMarker * this.slideSize), 0.0f, 0.0f);
        SpringPanel.Begin(this.dragPanel.gameObject, this.newPos, 8f);
        if (SwarmApp_NetworkManager.instance != null)
        {
            // Status 1 shows the wait text with a one-based profile number, and any other status
            // shows not connected. With no manager instance, the label keeps its old text.
            if (SwarmApp_NetworkManager.instance.getConnectionStatus() == 1)
                this.label.text = "Profile " + (this.tabMarker + 1f) + ": Please wait...";
            else
                this.label.text = "Not connected.";
        }
        Container_Toggle_Buttons toggleButtons = this.transform.parent.parent.GetComponent<Container_Toggle_Buttons>();
        if (toggleButtons != null)
            toggleButtons.doThisOnClick(this.transform, false);
    }

    private void effectSwipeExternal()
    {
        this.newPos.Set(-(this.tabMarker * this.slideSize), 0.0f, 0.0f);
        SpringPanel.Begin(this.dragPanel.gameObject, this.newPos, 8f);
        this.label.text = "Profile " + (this.tabMarker + 1f) + ": " + this.profileName;
    }

    private IEnumerator blend()
    {
        this.effectSwipe();
        foreach (WeldabexProfileLabel weldabexProfileLabel in UnityEngine.Object.FindObjectsOfType<WeldabexProfileLabel>())
            TweenAlpha.Begin(weldabexProfileLabel.gameObject, 0.1f, 0.0f);
        // Labels fade to zero in 0.1 s, stay hidden for half of fadeDuration (1 s), then fade up
        // to 0.25 alpha over the other half.
        yield return new WaitForSeconds(this.fadeDuration / 2f);
        foreach (WeldabexProfileLabel weldabexProfileLabel in UnityEngine.Object.FindObjectsOfType<WeldabexProfileLabel>())
            TweenAlpha.Begin(weldabexProfileLabel.gameObject, this.fadeDuration / 2f, 0.25f);
    }

    private IEnumerator blendExternal()
    {
        this.effectSwipeExternal();
        yield return new WaitForSeconds(this.fadeDuration / 2f);
    }
}
