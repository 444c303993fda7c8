using UnityEngine;
using System.Collections.Generic;

public class Button_CPU : MonoBehaviour {

	const float interval = 1.5f;

	public Transform text;
	public Transform panel;
	List<Transform> slider;

	// Use this for initialization
	void Start () {

		slider = new List<Transform>();

		startTime = Time.time;

		foreach(Transform child in panel )
		{
			slider.Add(child);
		}
	}

	// Update is called once per frame
	float startTime;
	float timer;

	void Update () {
		timer = Time.time - startTime;

		// Only runs after more than 1.5 s have passed since the last sample.
		if (timer > interval)
		{
			// random cpu usage in percent
			int cpuUsage = (int)Random.Range(0f,100f);

			// set cpu usage in percent as string to the text "text/percent_text"
			text.GetComponent<UnityEngine.UI.Text>().text = cpuUsage + "%";

			// set startTime to now -> reset the timer
			startTime = Time.time;

			// slider[slider.Count-1] => last slider in the list
			int lastIndex = slider.Count-1;
			// Assumes the panel has at least one child slider; each slider's range must cover 0 to
			// 100.
			
			// moves the values in the slider 1 slider to the left. first value is discarded. 
			for(int i = 0; i < slider.Count-1; i++)
			{
				// Copies each bar from its right-hand neighbour, which drops the value at index 0.
				slider[i].GetComponent<UnityEngine.UI.Slider>().value = slider[i+1].GetComponent<UnityEngine.UI.Slider>().value;
			}
			slider[lastIndex].GetComponent<UnityEngine.UI.Slider>().value = cpuUsage;
		}
	}
}
