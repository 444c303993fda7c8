// Stand-in for the NGUI kit: TweenAlpha and SpringPanel, run on the frame loop.
using UnityEngine;

/// <summary>Changes the alpha of the UIWidget (or else UIPanel) on its object from its current value to a target.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;

	float mElapsed;

	public float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p.alpha : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.alpha = value; return; }
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) p.alpha = value;
		}
	}

	/// <summary>Starts (or restarts) the fade on go; a duration of 0 sets the alpha at once.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = go.GetComponent<TweenAlpha>();
		if (tw == null) tw = go.AddComponent<TweenAlpha>();
		tw.from = tw.value;
		tw.to = alpha;
		tw.duration = duration;
		tw.mElapsed = 0f;
		if (duration <= 0f)
		{
			tw.value = alpha;
			tw.enabled = false;
		}
		else
		{
			tw.enabled = true;
		}
		return tw;
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		float factor = mElapsed >= duration ? 1f : mElapsed / duration;
		value = Mathf.Lerp(from, to, factor);
		if (factor >= 1f) enabled = false;
	}
}

/// <summary>Springs its object's local position to a target, faster with a higher strength.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 p = transform.localPosition;
		float t = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 next = new Vector3(Mathf.Lerp(p.x, target.x, t), Mathf.Lerp(p.y, target.y, t), Mathf.Lerp(p.z, target.z, t));
		float dx = next.x - target.x, dy = next.y - target.y, dz = next.z - target.z;
		if (dx * dx + dy * dy + dz * dz < 0.01f)
		{
			next = target;
			enabled = false;
		}
		transform.localPosition = next;
	}
}
