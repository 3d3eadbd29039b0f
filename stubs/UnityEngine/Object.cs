// Stand-in for the Unity engine (not the engine itself): objects, game objects, components and
// transforms, with only the members that the project's code uses. The hierarchy, the lookups and
// the destroy/instantiate rules follow the engine's; see Engine.cs for the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; } = string.Empty;

		// A destroyed object converts to false and compares equal to null, as in the engine.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool aLive = a, bLive = b; return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj, float t = 0f) { if (obj) Engine.destroyQueue.Add((obj, Time.time + t)); }

		// Deep-copies a game object (or a component's game object) with its children and components.
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Object clone in map.Values.ToList())
				foreach (FieldInfo field in Engine.Fields(clone.GetType()))
					if (field.GetValue(clone) is Object target && map.TryGetValue(target, out Object mapped))
						field.SetValue(clone, mapped);
			// Awake is called here on every MonoBehaviour in the copy, including those on inactive
			// objects; Unity waits until an inactive object is first activated.
			foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>(true)) Engine.Call(b, "Awake");
			return original is GameObject ? copy as T : map[original] as T;
		}
	}

	public class GameObject : Object
	{
		bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public RectTransform transform { get; private set; }

		public GameObject(string name = "New Game Object") : this(name, true) { }
		GameObject(string name, bool inScene)
		{
			this.name = name;
			// Every game object gets a RectTransform in this stub; in Unity only UI objects have
			// one, and the others have a plain Transform.
			transform = (RectTransform)Attach(new RectTransform());
			if (inScene) Engine.roots.Add(this);
		}

		internal Component Attach(Component c) { c.gameObject = this; components.Add(c); return c; }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Attach(new T());
			// Awake runs even when the object is inactive; Unity defers it until the object is
			// activated.
			if (c is MonoBehaviour b) Engine.Call(b, "Awake");
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		// Depth first, this object first; inactive objects are left out unless asked for.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Engine.Walk(this, includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T found) return found;
			return default(T);
		}

		// Active objects only, the latest made first. "a/b" finds an object named a with a child named b.
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.roots.AsEnumerable().Reverse().SelectMany(r => Engine.Walk(r, false)).Where(o => o.name == path[0]))
			{
				GameObject current = g;
				for (int i = 1; current != null && i < path.Length; i++)
					current = current.transform.children.Select(c => c.gameObject).FirstOrDefault(c => c.activeSelf && c.name == path[i]);
				if (current != null) return current;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.SceneObjects(false).Where(o => o.tag == tag).ToArray(); }

		internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, parent == null) { active = source.active, tag = source.tag };
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component clone = c.Clone();
				copy.Attach(clone);
				map[c] = clone;
				if (clone is RectTransform t) { copy.transform = t; t.parentTransform = null; t.children = new List<Transform>(); }
			}
			map[source] = copy;
			if (parent != null) copy.transform.SetParent(parent);
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public RectTransform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		// A copy for Instantiate; a component with its own lists or events renews them here.
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 euler;
		public Vector3 position;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void SetParent(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this); else Engine.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this); else Engine.roots.Add(gameObject);
		}
		public int GetSiblingIndex() { return parentTransform != null ? parentTransform.children.IndexOf(this) : Engine.roots.IndexOf(gameObject); }
		public void SetSiblingIndex(int index)
		{
			if (parentTransform == null) { Engine.roots.Remove(gameObject); Engine.roots.Insert(Math.Min(Math.Max(index, 0), Engine.roots.Count), gameObject); return; }
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(Math.Min(Math.Max(index, 0), parentTransform.children.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		// Angles are kept in [0, 360) as the engine reports them.
		public Vector3 eulerAngles { get { return euler; } set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); } }
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
		public void Rotate(Vector3 eulers) { eulerAngles = euler + eulers; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 30);
		public Vector2 offsetMax;
		/// <summary>
		/// The rect always starts at 0, 0 and ignores anchors and pivot; Unity's rect is offset by
		/// the pivot, for example -50, -15 at the default centre pivot.
		/// </summary>
		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
	}
}
