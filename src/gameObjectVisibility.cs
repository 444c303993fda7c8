using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Logs visibility each frame and calls OnRendererInvisibleCallback whenever the attached Renderer
/// is not visible.
/// </summary>
public class gameObjectVisibility : MonoBehaviour
{
    public delegate void OnRendererInvisible();
    public OnRendererInvisible OnRendererInvisibleCallback;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(CheckForVisibility());
    }

    // Update is called once per frame
    void Update()
    {
        // Needs a Renderer on the same object; without one GetComponent returns null and this
        // throws every frame.
        if (this.GetComponent<Renderer>().isVisible)
        {
            if (Debug.isDebugBuild) Debug.Log("Visible");
        }
        else
        {
            if (Debug.isDebugBuild) Debug.Log("UnVisible");
        }
    }

    IEnumerator CheckForVisibility()
    {
        // Runs for the lifetime of the component, so the callback fires on every frame the object
        // stays invisible, not just once.
        while (true)
        {
            // Passes on every frame after LateUpdate() function is over.
            yield return new WaitForEndOfFrame();

            // If we are not visible, invoke the given callback if it is not null.
            if (OnRendererInvisibleCallback != null && !GetComponent<Renderer>().isVisible)
                OnRendererInvisibleCallback();
        }
    }
}
