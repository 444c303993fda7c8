/*
 * Animates a label by appending zero to three dots, one more each second over a four-second cycle,
 * to a base text that is captured at Start or set through setStartText.
 */
using UnityEngine;

public class connectingText : MonoBehaviour {

	private float startTime = 0.0f;
	private float timer = 0.0f;
	private float interval = 4.0f;

	private string startText = System.String.Empty;

	// Use this for initialization
	void Start ()
    {
	    startTime = Time.time;
		startText = this.gameObject.GetComponent<UnityEngine.UI.Text>().text;
	}
	
	// Update is called once per frame
	void Update ()
    {
		timer = Time.time - startTime;
		string dots = string.Empty;
	
		// Once timer passes the interval, the cycle restarts; that frame's timer, e.g. 4.02, still
		// maps through % 4 to 0.02, so no dots are shown.
		if (timer > interval)
		{
			startTime = Time.time;
		}

		if (timer % 4.0f < 1.0f)
		{
			dots = string.Empty;
		}
		else if (timer % 4.0f >= 1.0f && timer % 4.0f < 2.0f) 
		{
			dots = ".";
		}
		else if (timer % 4.0f >= 2.0f && timer % 4.0f < 3.0f) 
		{
			dots = "..";
		}
		else if (timer % 4.0f >= 3.0f && timer % 4.0f < 4.0f)
		{
			dots = "...";
		}
		
		this.gameObject.GetComponent<UnityEngine.UI.Text>().text = startText + dots;

	}

	public void setStartText(string input)
	{
		startText = input;
	}
}
