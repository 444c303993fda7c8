/*
 * Pulses the alpha of the UISprite on this object using NGUI TweenAlpha fades that alternate
 * between upperAlpha and lowerAlpha. Awake chooses the first direction from the sprite's current
 * alpha. Update starts a tween in the other direction each time duration seconds have passed since
 * the last start. Without a UISprite, nothing is tweened.
 */
using UnityEngine;


public class Behaviour_Breathing : MonoBehaviour {

    private float startTime;
    private float timer;

    /// <summary>
    /// Used both as the tween length and as the flip interval, so each fade ends as the next one
    /// starts.
    /// </summary>
    private float duration = 2.0f;
    public float upperAlpha = 1.0f;
    public float lowerAlpha = 0.0f;

    /// <summary>
    /// These two flags stay opposite to each other and together tell which target the next tween
    /// heads for.
    /// </summary>
    private bool alphaPlus;
    private bool alphaMinus;

    private UISprite breathingImage;


    void Awake() {
        breathingImage = this.GetComponent<UISprite>();
        startTime = Time.time;
        if (breathingImage == null) {
            return;
        }
        // An alpha above 0 and below 0.5 fades up, while 0 or anything at least 0.5 fades down.
        // For example, 0.3 heads to upperAlpha and 0.7 heads to lowerAlpha.
        if (breathingImage.color.a > 0) {
            if (breathingImage.color.a < 0.5f) {
                alphaPlus = true;
                alphaMinus = false;
                TweenAlpha.Begin(this.gameObject, duration, upperAlpha);
            }
            else {
                alphaPlus = false;
                alphaMinus = true;
                TweenAlpha.Begin(this.gameObject, duration, lowerAlpha);
            }
        }
        else {
            alphaPlus = false;
            alphaMinus = true;
            TweenAlpha.Begin(this.gameObject, duration, lowerAlpha);
        }
    }

    void Update() {
        if (breathingImage == null) {
            return;
        }

        timer = Time.time - startTime;

        if (timer > duration) {
            // Flipping both flags keeps them opposite, so exactly one of the branches below runs.
            alphaPlus = !alphaPlus;
            alphaMinus = !alphaMinus;
            startTime = Time.time;
            if (alphaPlus == true && alphaMinus == false) {
                TweenAlpha.Begin(this.gameObject, duration, upperAlpha);
            }
            else if (alphaPlus == false && alphaMinus == true) {
                TweenAlpha.Begin(this.gameObject, duration, lowerAlpha);
            }
            
        }
    }
}
