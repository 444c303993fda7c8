// Stands in for Unity's GameObject: components, active state, messages, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool active = true;

		public Transform transform { get; private set; }
		/// <summary>
		/// Any int is kept here, unlike Unity, which accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.HierarchyActivationChanged(this);
		}

		// Used by Instantiate before the copy is awake.
		internal void SetActiveQuiet(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) { return AddComponent(componentType, true); }

		internal Component AddComponent(Type type, bool addRequired)
		{
			if (type == typeof(Transform)) return transform;
			if (type == typeof(RectTransform)) return UseRectTransform();
			if (addRequired)
				foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
					foreach (Type t in req.types)
						if (t != null && GetComponent(t) is null) AddComponent(t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.Added(mb);
			return c;
		}

		// Swaps the plain Transform for a RectTransform in place, as Unity does when a UI component asks for one.
		RectTransform UseRectTransform()
		{
			if (transform is RectTransform have) return have;
			Transform old = transform;
			RectTransform rt = new RectTransform();
			rt.gameObject = this;
			rt.CopyFrom(old);
			components[0] = rt;
			transform = rt;
			old.dead = true;
			return rt;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the public or private method of that name on every MonoBehaviour of an active object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && Engine.Message(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		/// <summary>SendMessage to this object and every active descendant.</summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in Engine.Subtree(this))
				if (go.activeInHierarchy && Engine.Message(go, methodName, parameter)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active object by name, or by path: "a/b" or "/a/b" start at a root named a.</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				string first = cut < 0 ? path : path.Substring(0, cut);
				foreach (GameObject root in Engine.Roots())
				{
					if (root.name != first || !root.activeInHierarchy) continue;
					Transform t = cut < 0 ? root.transform : root.transform.Find(path.Substring(cut + 1));
					if (t is not null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.objects)
				if (!go.dead && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
