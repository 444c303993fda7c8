/*
 * Colors its UISprite with activeColor or inactiveColor, and Awake applies whatever state is set
 * in isActivated.
 */
using UnityEngine;

using System.Xml.Serialization;


public class weldabex_topview_marker : MonoBehaviour {

    private UISprite thisSprite;
    public Color activeColor;
    public Color inactiveColor;
    public bool isActivated;

    void Awake() {
        thisSprite = this.transform.GetComponent<UISprite>();
        // Applies the inactive color first and then the chosen state; a UISprite must be on this
        // object.
        thisSprite.color = inactiveColor;
        if (isActivated == true) {
            SetActive();
        }
        else {
            SetInactive();
        }
    }

    void Update() {

    }


    public void SetActive() {
        isActivated = true;
        // Unity's boolean check on the component skips the color change if the sprite is missing
        // or destroyed.
        if (thisSprite) {
            thisSprite.color = activeColor;
        }
    }

    public void SetInactive() {
        isActivated = false;
        thisSprite.color = inactiveColor;
    }
}
