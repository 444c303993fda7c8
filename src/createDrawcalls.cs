using UnityEngine;

using System.Xml.Serialization;


/// <summary>
/// As sometimes drawcalls are not associated to objects that just got visible (which results in mostly black squares instead of icons/sprites/whatever),
/// one might call this manually. Thus, this script has to be added to the affected object as a component!
/// </summary>


public class createDrawcalls : MonoBehaviour {

    private Renderer thisRenderer;
    private bool currentVisibility = true;


    void Start() {

        thisRenderer = gameObject.GetComponent<MeshRenderer>();
    }

    void FixedUpdate() {
        // Refreshes only on the transition from invisible to visible, not on every visible step.
        if (thisRenderer != null && currentVisibility == false) {
            if (thisRenderer.isVisible == true) {
                refreshDrawcalls();
            }
        }
        if (thisRenderer != null) {
            // Remembered after the check so the next step compares against this step's visibility.
            currentVisibility = thisRenderer.isVisible;
        }
        
    }

    public void refreshDrawcalls() {
        NGUITools.ImmediatelyCreateDrawCalls(this.gameObject);
    }
}
