// Stand-in for the Unity engine's object model (UnityEngine.Object, Component, Behaviour,
// MonoBehaviour, GameObject, Transform): only the members the game's scripts call. The lifecycle,
// scheduling and scene bookkeeping live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }

		// As in Unity, a destroyed object compares equal to null and tests false.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Returns the bare name, whereas Unity's ToString also gives the type name in parentheses
		/// after the object's name.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner == null) base.name = value; else owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		// A placeholder made by a lookup of an object no scene built: it gains any engine or NGUI
		// component asked of it.
		internal bool blank;
		// A prefab view or engine-internal object: outside every scene, its scripts never run.
		internal bool template;
		internal View view;
		readonly Transform ownTransform;

		/// <summary>
		/// A plain field that accepts any string, whereas in Unity tag is a property and setting a
		/// tag not defined in the project raises an error.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool isTemplate)
		{
			this.name = name;
			template = isTemplate;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			if (!isTemplate) Engine.AddRoot(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get { return activeFlag && !template && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { Engine.SetActive(this, value); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			if (blank && !destroyed && Engine.IsStandIn(type)) return AddComponent(type);
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed) found.Add(t);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
		}

		public void SendMessage(string methodName, object value = null) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, options); }

		public static GameObject Find(string name) { return Engine.Find(name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.FindWithTag(tag); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = Vector3.one;

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.TransformPoint(local); }
			set { local = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = local + localRot * Vector3.Scale(scale, point);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			p = Quaternion.Inverse(localRot) * (p - local);
			return new Vector3(scale.x == 0 ? 0 : p.x / scale.x, scale.y == 0 ? 0 : p.y / scale.y, scale.z == 0 ? 0 : p.z / scale.z);
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			Quaternion worldRot = rotation;
			Engine.Reparent(this, newParent);
			// Only world position and rotation are restored. localScale is left as it was, so
			// under a scaled parent the world scale changes. Unity, with worldPositionStays, also
			// adjusts localScale to keep the world scale.
			if (worldPositionStays)
			{
				position = world;
				rotation = worldRot;
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }

		// Unity 4's FindChild: a path of child names below this transform. A missing part is a
		// placeholder made on the spot (see Engine.Find).
		public Transform FindChild(string name) { return Engine.FindChild(this, name); }

		/// <summary>
		/// Walks a copy of the child list taken when enumeration starts, so children added, removed
		/// or reparented inside a foreach do not change the loop. Unity's enumerator reads children
		/// by index as it goes, so there removing a child during the loop skips the next one and
		/// appended children are also visited.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class ScriptableObject : Object { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
