/*
 * Makes a UI Image pulse by fading its alpha toward upperAlpha or lowerAlpha and reversing
 * direction every interval seconds. Start picks the first direction from the image's current
 * alpha, and Update flips the two opposite flags each time the timer runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class effect_breathing_alphaChannel : MonoBehaviour
{

    // Timer
    private float startTime, timer;

    // alpha bounds
    public float
        upperAlpha = 1.0f,
            lowerAlpha = 0.0f;

    public float interval;
    private float duration;

    // current state of the alpha fading
    bool alphaPlus = false, alphaMinus = false;

    public Image breathingImage;
    // Use this for initialization
    void Start()
    {
        startTime = Time.time;

        if (breathingImage == null) return;

        if (breathingImage.color.a > 0)
        {
            // An alpha above 0 and below 0.5 starts by fading up; an alpha of 0.5 or more, or
            // exactly 0, starts by fading down.
            if (breathingImage.color.a < 0.5f)
            {
                alphaPlus = true;
                alphaMinus = false;
            }
            else
            {
                alphaPlus = false;
                alphaMinus = true;
            }
        }
        else
        {
            alphaPlus = false;
            alphaMinus = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (breathingImage == null) return;

        timer = Time.time - startTime;
        // Each fade lasts a quarter of the interval, so with interval 2 the image reaches its
        // target 0.5 s into each 2 s phase.
        duration = interval / 4;

        if (timer > interval)
        {
            alphaPlus = !alphaPlus;
            alphaMinus = !alphaMinus;
            startTime = Time.time;
        }

        if (alphaPlus && !alphaMinus)
        {
            breathingImage.CrossFadeAlpha(upperAlpha, duration, true);
        }
        else if (!alphaPlus && alphaMinus)
        {
            breathingImage.CrossFadeAlpha(lowerAlpha, duration, true);
        }
    }
}
