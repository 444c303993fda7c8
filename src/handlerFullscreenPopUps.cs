using UnityEngine;

using System.Xml.Serialization;


/// <summary>
/// Something like a central controller for handling of fullscreen popups (popups that are over the complete screen, have their own darkend background and shadow (for example, the remove profile popups, region indicators, etc.).
/// </summary>

public class handlerFullscreenPopUps : MonoBehaviour {

    /// <summary>
    /// Runs in Awake so every child popup starts hidden before any Start can show one.
    /// </summary>
    void Awake() {
        foreach (Transform child in this.transform) {
            NGUITools.SetActive(child.gameObject, false);
        }
    }
}
