/*
 * Maps a toggle onto full-screen mode, and forces the toggle off in both Awake and Start.
 */
using UnityEngine;

public class button_statusbarhidden : StandardButton
{
	private static int newStatusBarValue;
	
	public void toggle()
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("TOGGLED");
		}
	}
	
	public override void Start()
	{
		base.transform.GetComponent<UIToggle>().value = false;
		base.Start();
	}
	
	public override void Awake()
	{
		base.transform.GetComponent<UIToggle>().value = false;
		base.Awake();
	}
	
	public void toggledButtonTo(bool value)
	{
		// The mapping is inverted: a checked toggle turns full screen off, and an unchecked one
		// turns it on.
		Screen.fullScreen = !value;
	}
	
	public static void Show()
	{
	}
	
	public static void Hide()
	{
	}
	
	private static void setStatusBarValue(int value)
	{
	}
	
	private static void setStatusBarValueInThread()
	{
	}
}
