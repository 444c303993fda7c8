using UnityEngine;

public class Button_RAM : MonoBehaviour {

	const float interval = 2f;

	public Transform text;
	public Transform free_ram;

	// Use this for initialization
	void Start () {

		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		timer = Time.time - startTime;

		if (timer > interval)
		{
			// random ram usage in percent
			int ramUsage = (int)Random.Range(20f,25f);

			// set ram usage in percent as string to the text "text/percent_text"
			text.GetComponent<UnityEngine.UI.Text>().text = ramUsage + "%";

			// set free ram so follow this  equation "100 - ramUsage"
			free_ram.GetComponent<UnityEngine.UI.Text>().text = (100 - ramUsage) + "% free ram";

			// set startTime to now -> reset the timer
			startTime = Time.time;
		}
	}

	float startTime;
	float timer;
}
