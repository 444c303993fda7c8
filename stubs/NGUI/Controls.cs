// Stand-in for the NGUI kit: UIToggle, UIProgressBar/UISlider, UIButtonColor/UIButton, UICamera.Notify.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A check box. Before Start, value/Set only store startsActive; Start applies it and fires onChange
/// once. Afterwards every change of the value fires onChange with UIToggle.current set. A click switches it.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { Set(value); }
	}

	void Start()
	{
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	public void Set(bool state)
	{
		if (!mStarted)
		{
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;
		mIsActive = state;

		UIToggle previous = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = previous; }
	}
}

/// <summary>A bar with a value from 0 to 1; each change fires onChange with UIProgressBar.current set.</summary>
public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (mValue == v) return;
			mValue = v;

			UIProgressBar previous = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = previous; }
		}
	}
}

/// <summary>A progress bar the user can drag.</summary>
public class UISlider : UIProgressBar
{
}

/// <summary>Colours a button by its state; here the state is only kept.</summary>
public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	State mState = State.Normal;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	public void SetState(State state, bool instant)
	{
		mState = state;
	}
}

/// <summary>A button: a click runs onClick unless the button is disabled.</summary>
public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled && state != State.Disabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>The event camera. A touch reaches an object through Notify: OnPress(true), OnPress(false), OnClick.</summary>
public class UICamera : MonoBehaviour
{
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
