// Stands in for Unity's Transform and RectTransform: the hierarchy (children in order, Find by name or path) and positions as plain values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() { }

		/// <summary>World position = parent's position + localPosition (no rotation or scale).</summary>
		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public Transform root { get { Transform t = this; while (t.parentTransform is not null) t = t.parentTransform; return t; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentTransform)) return;
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Engine.HierarchyActivationChanged(gameObject);
		}

		public void Translate(float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }

		/// <summary>A direct child by name (active or not), or a path "a/b/c" below this transform.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		// Index-based like Unity's: children added or removed during a foreach shift the walk.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}

		internal void CopyFrom(Transform old)
		{
			localPosition = old.localPosition; localRotation = old.localRotation; localScale = old.localScale;
			parentTransform = old.parentTransform;
			if (parentTransform is not null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			foreach (Transform c in old.children) { c.parentTransform = this; children.Add(c); }
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }

		internal RectTransform() { }
	}
}
