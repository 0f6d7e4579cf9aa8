// Stand-in for the Unity engine (UnityEngine): Object and GameObject.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		public static Object Instantiate(Object original) => Player.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Player.Instantiate(original, true, position, rotation);
		/// <summary>
		/// Outside Player.Frame this destroys the object at once. Inside a frame it waits until the
		/// frame's end. Unity always delays Destroy until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) { Player.Destroy(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.go;
			if (IsNull(go))
				return;
			while (go.transform.parent != null)
				go = go.transform.parent.go;
			go.persistent = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal bool isAsset, persistent, active = true;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform trans;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			if (!asset)
				Player.objects.Add(this);
		}

		/// <summary>Host member: creates an asset (prefab) object that is not part of the scene.</summary>
		public static GameObject CreatePrefab(string name) => new GameObject(name, true);

		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return trans; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (trans.parent == null || trans.parent.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (isAsset || destroyed || was == now)
				return;
			if (now)
				Player.Activate(this);
			else
				Player.Deactivate(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type, true));

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Player.behaviours.Add(mb);
				if (!isAsset && activeInHierarchy)
					Player.WakeOrQueue(mb);
			}
			return c;
		}

		public void SendMessage(string methodName) { Send(methodName, false, null); }
		public void SendMessage(string methodName, object value) { Send(methodName, true, value); }

		void Send(string methodName, bool hasValue, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb))
					continue;
				MethodInfo m = null;
				if (hasValue)
					m = Player.FindMethod(mb.GetType(), methodName, 1);
				if (m != null)
					m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, new object[] { value }, null);
				else if ((m = Player.FindMethod(mb.GetType(), methodName, 0)) != null)
					m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
				received |= m != null;
			}
			if (!received)
				Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only an exact name match is found here. Unity also reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Player.objects.Find(go => !go.destroyed && go.name == name && go.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Player.objects.Find(go => !go.destroyed && go.tag == tag && go.activeInHierarchy);
	}
}
