/*
 * Moves a Slider up for two seconds, then down for the next two, over and over, by flipping two
 * opposite flags whenever the timer passes interval.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingBar : MonoBehaviour
{

    private float startTime, timer;

    private Slider slider;

    private bool
        plus = true,
        minus = false;

    private float interval = 2.0f;

    // Use this for initialization
    void Start()
    {
        plus = true;
        minus = false;
        startTime = Time.time;
        slider = gameObject.GetComponent<Slider>();
    }

    void Update()
    {
        // timer Count
        timer = Time.time - startTime;

        if (timer > interval)
        {
            plus = !plus;
            minus = !minus;
            startTime = Time.time;
        }

        if (plus && !minus)
        {
            // Lerp with t = deltaTime yields minValue + (maxValue - minValue) * deltaTime, so a
            // 0..100 slider at 0.02 s per frame gains 2 per frame.
            slider.value += Mathf.Lerp(slider.minValue, slider.maxValue, Time.deltaTime);

            // The snap points are fixed at 100 and 0 rather than taken from the slider's range.
            if (slider.value > 99.0f)
            {
                slider.value = 100.0f;
            }
        }
        else if (!plus && minus)
        {
            slider.value -= Mathf.Lerp(slider.minValue, slider.maxValue, Time.deltaTime);

            if (slider.value < 1.0f)
            {
                slider.value = 0.0f;
            }
        }
    }
}
