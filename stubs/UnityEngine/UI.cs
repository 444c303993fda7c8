// Stands in for Unity's uGUI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): the components keep their values, Button.onClick calls its listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>Listeners added at run time; a copy made by Instantiate starts without them, as in Unity.</summary>
	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray())
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;

		/// <summary>Nothing is drawn, so the fade ends at once: the colour's alpha becomes the target.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			Color c = color;
			c.a = alpha;
			color = c;
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic { }

	[RequireComponent(typeof(RectTransform))]
	public class Slider : UIBehaviour
	{
		float min = 0f, max = 1f, current;

		public float minValue { get { return min; } set { min = value; this.value = current; } }
		public float maxValue { get { return max; } set { max = value; this.value = current; } }
		/// <summary>Kept between minValue and maxValue.</summary>
		public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
	}

	public class Toggle : UIBehaviour
	{
		public bool isOn { get; set; }
	}

	public class Button : UIBehaviour
	{
		public UnityEvent onClick { get; set; } = new UnityEvent();
	}

	/// <summary>Calls Handle every frame, where the real one rescales the canvas.</summary>
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		protected virtual void Update() { Handle(); }
		protected virtual void Handle() { }
	}
}
