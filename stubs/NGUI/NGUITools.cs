// Stand-in for the NGUI kit: NGUITools helpers and EventDelegate.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Helpers for objects.</summary>
public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>A copy of prefab under parent, with the prefab's local position and the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Vector3 local = prefab.transform.localPosition;
			go.transform.SetParent(parent.transform);
			go.transform.localPosition = local;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Nothing is drawn here.</summary>
	public static void ImmediatelyCreateDrawCalls(GameObject root)
	{
	}
}

/// <summary>A callback in a list such as UIToggle.onChange or UIButton.onClick.</summary>
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null) list[i].Execute();
		}
	}
}
