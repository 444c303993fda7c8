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
}
