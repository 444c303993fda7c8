/*
 * A color swatch button in an NGUI picker. It finds its child sprites by name, reports presses to
 * the Container_Color_Picker two levels up, and shows an active marker while selected. The tint of
 * the child "Color" sprite decides the look: pure black (r, g and b all 0) shows the custom-color
 * background and hides the color and background children, and any other tint shows them again.
 * Awake caches the children before base.Awake, and Update re-checks the tint every frame.
 */
using UnityEngine;
using System;

[System.Serializable]

public class buttonPosition {
    public int positionX;
    public int positionY;
}

public class Button_Color_Picker : StandardButton {

    private Container_Color_Picker colorPickerContainer;
    public string buttonID;
    public buttonPosition position;
    private UISprite activeMarker;
    private Color customColor;
    private UISprite customColorBackground;
    private Transform childBackground;
    private Transform childCustomColor;
    
    public override void Awake() {
        // Expects the button to sit two levels below the container; otherwise the container stays
        // null and presses reach only the base class.
        colorPickerContainer = transform.parent.parent.GetComponent<Container_Color_Picker>();

        Transform childActiveMarker = null;
        childActiveMarker = this.transform.FindChild("ActiveMarker");
        if (childActiveMarker != null) {
            activeMarker = childActiveMarker.GetComponent<UISprite>();
            if (activeMarker != null) {
                // The marker starts hidden and is shown only through setAdditionalActiveDesign.
                activeMarker.gameObject.SetActive(false);
            }
        }

        Transform childCustomColorBackground = null;
        childCustomColorBackground = this.transform.FindChild("ColorCustomBackground");
        if (childCustomColorBackground != null) {
            customColorBackground = childCustomColorBackground.GetComponent<UISprite>();
            if (customColorBackground != null) {
                customColorBackground.gameObject.SetActive(false);
            }
        }


        childCustomColor = this.transform.FindChild("Color");
        if (childCustomColor != null) {
            UISprite SpriteCustomColor = null;
            SpriteCustomColor = childCustomColor.GetComponent<UISprite>();
            if (SpriteCustomColor != null) {
                customColor = SpriteCustomColor.color;
                // Black counts as no color set; alpha is not checked, so a transparent black also
                // disables the swatch.
                if (customColor.r == 0 && customColor.g == 0 && customColor.b == 0) {
                    setDisabled();
                }
            }
        }

        // Cached before base.Awake so that setDisabled and setEnabled can toggle it.
        childBackground = this.transform.FindChild("Background");



        base.Awake();
    }


    protected override void DoOnPressInternal() {
        if (colorPickerContainer != null) {
            // The container is told first, with this transform and true, and then the base press
            // logic runs.
            colorPickerContainer.doThisOnClick(this.transform, true);
        }
        
        base.DoOnPressInternal();
    }


    public override void Update() {
        if (childCustomColor != null) {
            UISprite SpriteCustomColor = null;
            // The tint is read every frame, so a color assigned later by other code switches the
            // swatch between its disabled and enabled look without any extra call.
            SpriteCustomColor = childCustomColor.GetComponent<UISprite>();
            if (SpriteCustomColor != null) {
                customColor = SpriteCustomColor.color;
                if (customColor.r == 0 && customColor.g == 0 && customColor.b == 0) {
                    setDisabled();
                }
                else {
                    setEnabled();
                }
            }
        }
        
        base.Update();
    }


    protected override void setAdditionalActiveDesign() {
        NGUITools.SetActive(this.activeMarker.gameObject, true);
        base.setAdditionalActiveDesign();
    }

    protected override void setAdditionalInactiveDesign() {
        NGUITools.SetActive(this.activeMarker.gameObject, false);
        base.setAdditionalInactiveDesign();
    }


    public string getButtonID() {
        return buttonID;
    }


    /// <summary>
    /// Shows the custom-color background and hides the color and background children; each part is
    /// skipped if it was not found.
    /// </summary>
    public void setDisabled() {
        if (customColorBackground != null) {
            customColorBackground.gameObject.SetActive(true);
        }
        if (childCustomColor != null) {
            childCustomColor.gameObject.SetActive(false);
        }
        if (childBackground != null) {
            childBackground.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Exact reverse of setDisabled.
    /// </summary>
    public void setEnabled() {
        if (customColorBackground != null) {
            customColorBackground.gameObject.SetActive(false);
        }
        if (childCustomColor != null) {
            childCustomColor.gameObject.SetActive(true);
        }
        
        if (childBackground != null) {
            childBackground.gameObject.SetActive(true);
        }
    }

}
