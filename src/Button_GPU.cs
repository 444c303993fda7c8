using UnityEngine;
using System.Collections.Generic;

public class Button_GPU : MonoBehaviour {

	const float interval = 2f;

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
		
		// Samples every 2 s.
		if (timer > interval)
		{
			// random gpu temperature in degrees
			int gpuTemp = (int)Random.Range(85f,95f);

			// set gpu temperature as string to the text "text/percent_text"
			text.GetComponent<UnityEngine.UI.Text>().text = gpuTemp + "°C";

			// set startTime to now -> reset the timer
			startTime = Time.time;

			// slider[slider.Count-1] => last slider in the list
			int lastIndex = slider.Count-1;
			
			// moves the values in the slider 1 slider to the left. first value is discarded. 
			for(int i = 0; i < slider.Count-1; i++)
			{
				// Shifts the history left, which drops the oldest value at index 0.
				slider[i].GetComponent<UnityEngine.UI.Slider>().value = slider[i+1].GetComponent<UnityEngine.UI.Slider>().value;
			}
			slider[lastIndex].GetComponent<UnityEngine.UI.Slider>().value = gpuTemp;
		}
	}
}
