/*
 * Lets a toggle pin the screen orientation. While locked, each frame writes back the orientation
 * already in effect, and while unlocked it restores auto-rotation.
 */
using UnityEngine;

public class button_lockRotation : StandardButton
{
	private bool screenRotationLocked;
	
	private ScreenOrientation currentOrientation = ScreenOrientation.AutoRotation;
	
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
	
	/// <summary>
	/// The toggle is forced off in both Awake and Start, so the screen starts unlocked.
	/// </summary>
	public override void Awake()
	{
		base.transform.GetComponent<UIToggle>().value = false;
		base.Awake();
	}
	
	public void toggledButtonTo(bool value)
	{
		screenRotationLocked = value;
		if (value)
		{
			screenRotationLocked = true;
		}
		else
		{
			screenRotationLocked = false;
		}
	}
	
	public override void Update()
	{
		if (screenRotationLocked)
		{
			currentOrientation = Screen.orientation;
			Screen.orientation = currentOrientation;
		}
		else
		{
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
		base.Update();
	}
}
