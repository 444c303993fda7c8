/*
 * Restyles a checkbox by showing either its activeFrame or its normalFrame child and tinting the
 * Background sprite with activeColor or normalColor. Start finds those children under a "Checkbox"
 * child and matches the look to the UIToggle's starting value; toggledButtonTo then follows later
 * changes.
 */
using UnityEngine;

public class behaviorSettingToggle : MonoBehaviour
{
	private Transform activeFrame;
	private Transform normalFrame;
	private Transform background;
	
	private UISprite backgroundSprite;	
	
	public Color normalColor;
	public Color activeColor;
	
	// Use this for initialization
	void Start ()
	{
		// Requires a "Checkbox" child; any of its three children may be missing, and each styling
		// step skips the missing ones.
		activeFrame = transform.FindChild("Checkbox").FindChild("activeFrame");
		normalFrame = transform.FindChild("Checkbox").FindChild("normalFrame");
		background = transform.FindChild("Checkbox").FindChild("Background");
		
		if(activeFrame != null)
			NGUITools.SetActive(activeFrame.gameObject, false);
		
		if(normalFrame != null)
			NGUITools.SetActive(normalFrame.gameObject, true);
		
		if(background != null)
			backgroundSprite = background.GetComponent<UISprite>();
		
		// set to default
		if (transform.GetComponent<UIToggle>().value)
		{
			setChecked();
		}
		else
		{
			setUnchecked();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void toggledButtonTo(bool value)
	{
		if(value)
		{
			setChecked();
		}
		else
		{
			setUnchecked();
		}
	}
	
	/// <summary>
	/// Before Start runs, the cached references are null, so this changes nothing.
	/// </summary>
	public void setChecked()
	{
		if(activeFrame !=null)
			NGUITools.SetActive(activeFrame.gameObject, true);
		
		if(normalFrame !=null)
			NGUITools.SetActive(normalFrame.gameObject, false);
		
		if(backgroundSprite != null)
			backgroundSprite.color = activeColor;
	}
	
	public void setUnchecked()
	{
		if(activeFrame !=null)
			NGUITools.SetActive(activeFrame.gameObject, false);
		
		if(normalFrame !=null)
			NGUITools.SetActive(normalFrame.gameObject, true);
		
		if(backgroundSprite != null)
			backgroundSprite.color = normalColor;
	}
}
