/*
 * Extends the canvas scaler so that, each time it handles scaling, it broadcasts every configured
 * message name to this object and its children, with no receiver required.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Layout/CanvasScaleBroadcaster"), ExecuteInEditMode, RequireComponent(typeof(Canvas))]
public class CanvasScaleBroadcast : CanvasScaler {
    [SerializeField] public string[] m_Messages = new string[] { "SetDirty" };

    protected override void Handle()
    {
        base.Handle();
        foreach (var message in m_Messages)
        {
            BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
