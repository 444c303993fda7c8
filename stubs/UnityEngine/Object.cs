// Stands in for Unity's UnityEngine.Object and ScriptableObject: null semantics, Destroy, DontDestroyOnLoad, Instantiate, FindObject(s)OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object exists) { return exists is not null && !exists.dead; }

		// As in Unity: a destroyed object equals null, although the C# reference is still there.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null, yNull = y is null;
			if (xNull && yNull) return true;
			if (yNull) return x.dead;
			if (xNull) return y.dead;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroyed at the end of the current frame (of the next one when called between frames).</summary>
		public static void Destroy(Object obj)
		{
			if (obj is not null && !obj.dead && !Engine.pendingDestroy.Contains(obj)) Engine.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go is not null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = Engine.FindAll(type, true);
			return found.Count > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		/// <summary>The array is created with the element type asked for, so "as T[]" works as in Unity.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Engine.FindAll(type, false);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>Finds the class by name in every loaded assembly.</summary>
		public static ScriptableObject CreateInstance(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in Engine.TypesOf(a))
					if ((t.Name == className || t.FullName == className) && typeof(ScriptableObject).IsAssignableFrom(t))
						return CreateInstance(t);
			Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name.");
			return null;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Call(so, "Awake");
			Engine.Call(so, "OnEnable");
			return so;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type[] types;
		/// <summary>
		/// Takes any number of types here, whereas Unity's RequireComponent has constructors for
		/// one, two or three types only.
		/// </summary>
		public RequireComponent(params Type[] requiredComponents) { types = requiredComponents; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is ignored here; in Unity it sets where the script appears in the editor's
		/// Add Component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}
}
