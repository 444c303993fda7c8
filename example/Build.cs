using UnityEngine;

/// <summary>Small helpers the scene builders share: a named object under a parent, with components.</summary>
static class Build {
	public static GameObject Obj(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>A tappable NGUI button: the class, a BoxCollider, an optional caption and an optional DoOnPress action.</summary>
	public static T Tap<T>(string name, GameObject parent, string caption, EventDelegate.Callback action) where T : StandardButton {
		T b = Add<T>(name, parent);
		b.gameObject.AddComponent<BoxCollider>();
		if (caption != null) b.gameObject.AddComponent<UILabel>().text = caption;
		if (action != null) EventDelegate.Add(b.DoOnPress, action);
		return b;
	}

	/// <summary>A SwarmSettingsButton with the children it looks up; caption goes to its ButtonLabel.</summary>
	public static T Setting<T>(string name, GameObject parent, short states, string caption = "") where T : SwarmSettingsButton {
		T b = Tap<T>(name, parent, null, null);
		b.toggleStates = states;
		Add<UISprite>("Icon_0", Obj("IconContainer", b.gameObject));
		Add<UILabel>("MainLabel", b.gameObject);
		Add<UILabel>("SubLabel", b.gameObject);
		Add<UILabel>("ButtonLabel", b.gameObject).text = caption;
		b.toggleIndicatorContainer = Add<UISprite>("Indicators", b.gameObject).transform;
		b.prefabToggleSprite = Add<UISprite>("IndicatorTemplate", b.gameObject).gameObject;
		b.prefabToggleSprite.SetActive(false);
		return b;
	}
}
