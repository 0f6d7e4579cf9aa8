// Stand-in for the Unity engine (UnityEngine): the player loop (host-driven), Time and object life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, real, fixedNow;
		internal static float delta;
		internal static bool inFixed;

		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return (float)now; } }
		/// <summary>
		/// This advances only by frameLength on each Player.Frame, not by wall-clock time as
		/// Unity's does.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			now = real = fixedNow = delta = 0f;
			inFixed = false;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}

	/// <summary>Host member: drives the engine's player loop.</summary>
	public static class Player
	{
		sealed class Messages
		{
			public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy;
		}

		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> pendingWake = new List<MonoBehaviour>();
		static readonly List<Object> deferred = new List<Object>();
		static int building, frameIndex;
		static bool inFrame;

		/// <summary>Unscaled length of one Frame() in seconds.</summary>
		public static float frameLength = 1f / 60f;

		/// <summary>Scene objects (roots and children) in creation order.</summary>
		public static IReadOnlyList<GameObject> sceneObjects { get { return objects; } }

		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0)
				return;
			while (pendingWake.Count > 0)
			{
				MonoBehaviour[] list = pendingWake.ToArray();
				pendingWake.Clear();
				foreach (MonoBehaviour mb in list)
				{
					mb.pending = false;
					Wake(mb);
				}
			}
		}

		public static void LoadScene(string name, Action build)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.persistent)
					DestroyNow(go);
			Application.loadedLevelName = name;
			Build(build);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		public static void Frame()
		{
			inFrame = true;
			frameIndex++;
			try
			{
				Time.real += frameLength;
				Time.delta = frameLength * Time.timeScale;
				Time.now += Time.delta;
				RunStarts();
				Time.inFixed = true;
				try
				{
					while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
					{
						Time.fixedNow += Time.fixedDeltaTime;
						foreach (MonoBehaviour mb in behaviours.ToArray())
							if (mb.started && Runs(mb))
								Call(mb, Msg(mb).FixedUpdate);
					}
				}
				finally { Time.inFixed = false; }
				RunStarts();
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.started && Runs(mb))
						Call(mb, Msg(mb).Update);
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.done || co.stepFrame == frameIndex || co.owner.destroyed || !co.owner.go.activeInHierarchy)
						continue;
					if (co.waitFor != null ? !co.waitFor.done : Time.now + 1e-6 < co.resumeAt)
						continue;
					Step(co);
				}
				coroutines.RemoveAll(c => c.done);
				for (int i = 0; i < deferred.Count; i++)
					DestroyNow(deferred[i]);
				deferred.Clear();
			}
			finally { inFrame = false; }
			Input.EndFrame();
		}

		public static void Reset()
		{
			inFrame = false;
			building = 0;
			try
			{
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null)
						DestroyNow(go);
			}
			finally
			{
				objects.Clear();
				behaviours.Clear();
				coroutines.Clear();
				pendingWake.Clear();
				deferred.Clear();
				Time.Reset();
				Input.Reset();
				Application.Reset();
				Screen.Reset();
			}
		}

		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && !mb.go.isAsset && mb.go.activeInHierarchy;

		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.started || !Runs(mb))
						continue;
					mb.started = again = true;
					if (Call(mb, Msg(mb).Start) is IEnumerator routine)
						mb.StartCoroutine(routine);
				}
			}
		}

		static object Call(MonoBehaviour mb, MethodInfo m) => m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);

		static Messages Msg(MonoBehaviour mb)
		{
			Type t = mb.GetType();
			if (!messageCache.TryGetValue(t, out Messages m))
			{
				m = new Messages
				{
					Awake = FindMethod(t, "Awake", 0),
					OnEnable = FindMethod(t, "OnEnable", 0),
					Start = FindMethod(t, "Start", 0),
					Update = FindMethod(t, "Update", 0),
					FixedUpdate = FindMethod(t, "FixedUpdate", 0),
					OnDisable = FindMethod(t, "OnDisable", 0),
					OnDestroy = FindMethod(t, "OnDestroy", 0),
				};
				messageCache[t] = m;
			}
			return m;
		}

		/// <summary>Instance method of any access level with that name and parameter count, on the script's class or its bases.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			var key = (type, name, parameterCount);
			if (methodCache.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Declared))
					if (m.Name == name && m.GetParameters().Length == parameterCount && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
			methodCache[key] = found;
			return found;
		}

		// ---- life cycle ----

		internal static void WakeOrQueue(MonoBehaviour mb)
		{
			if (building == 0)
				Wake(mb);
			else if (!mb.pending)
			{
				mb.pending = true;
				pendingWake.Add(mb);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.go.isAsset || !mb.go.activeInHierarchy)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, Msg(mb).Awake);
			}
			if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.enabledCalled = true;
				Call(mb, Msg(mb).OnEnable);
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.enabledCalled)
				return;
			mb.enabledCalled = false;
			Call(mb, Msg(mb).OnDisable);
		}

		/// <summary>go just became active in hierarchy: wake its scripts and those of its active children.</summary>
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
					WakeOrQueue(mb);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeSelf)
					Activate(child.go);
		}

		/// <summary>go just became inactive in hierarchy.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					mb.StopAllCoroutines();
					Disable(mb);
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeSelf)
					Deactivate(child.go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.go == null || mb.go.isAsset)
				return;
			if (!mb.enabled)
				Disable(mb);
			else if (mb.awoken && mb.go.activeInHierarchy)
				WakeOrQueue(mb);
		}

		internal static void SetAsset(GameObject go, bool asset)
		{
			if (go.isAsset != asset)
			{
				go.isAsset = asset;
				if (asset)
					objects.Remove(go);
				else
					objects.Add(go);
			}
			foreach (Transform child in go.transform.children)
				SetAsset(child.go, asset);
		}

		// ---- coroutines ----

		internal static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext())
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
					{
						co.done = true;
						co.owner.coroutines.Remove(co);
					}
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.stepFrame = frameIndex;
				co.waitFor = yielded as Coroutine;
				// Every yield other than a nested IEnumerator, a Coroutine or WaitForSeconds
				// resumes in the next frame's coroutine pass. That includes null,
				// WaitForFixedUpdate and WaitForEndOfFrame. Unity resumes WaitForFixedUpdate after
				// the physics step and WaitForEndOfFrame after rendering.
				co.resumeAt = yielded is WaitForSeconds w ? Time.now + w.seconds : 0;
				return;
			}
		}

		// ---- destroy ----

		internal static void Destroy(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			if (inFrame)
				deferred.Add(obj);
			else
				DestroyNow(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed)
							EndScript(mb);
				Transform parent = go.transform.parentT;
				if (parent != null)
					parent.children.Remove(go.transform);
				go.transform.parentT = null;
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					objects.Remove(g);
					foreach (Component c in g.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour mb)
							behaviours.Remove(mb);
					}
				}
			}
			else if (obj is Component comp)
			{
				// Destroying a Transform is silently ignored here. Unity logs an error and also
				// keeps the Transform.
				if (comp is Transform)
					return;
				if (comp is MonoBehaviour mb)
				{
					EndScript(mb);
					behaviours.Remove(mb);
				}
				comp.go.components.Remove(comp);
				comp.destroyed = true;
			}
			else
				obj.destroyed = true;
		}

		static void EndScript(MonoBehaviour mb)
		{
			mb.StopAllCoroutines();
			Disable(mb);
			if (mb.awoken)
				Call(mb, Msg(mb).OnDestroy);
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.go, tree);
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.go;
			// Only GameObjects and Components can be cloned here. Unity's Instantiate also copies
			// other Objects such as ScriptableObjects.
			if (source == null)
				throw new ArgumentException("Instantiate supports GameObject and Component only: " + original.GetType().Name);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject copy = CloneTree(source, null, map, sources);
			copy.name = source.name + "(Clone)";
			// Only Object references, arrays of Objects and Lists of Objects are remapped to the
			// clones. Every other field value, including instances of plain serializable classes,
			// is shared by reference. Unity's serializer makes a separate copy of such instances.
			foreach (Component c in sources)
				foreach (FieldInfo f in SerializedFields(c.GetType()))
					f.SetValue(map[c], Remap(f.GetValue(c), map));
			copy.transform.localPosition = place ? position : source.transform.position;
			copy.transform.localRotation = place ? rotation : source.transform.rotation;
			if (copy.activeSelf)
				Activate(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, GameObject parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.active = source.active;
			Transform st = source.transform, t = go.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[source] = go;
			map[st] = t;
			if (parent != null)
			{
				t.parentT = parent.transform;
				parent.transform.children.Add(t);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = go;
				go.components.Add(nc);
				if (nc is MonoBehaviour mb)
					behaviours.Add(mb);
				map[c] = nc;
				sources.Add(c);
			}
			foreach (Transform child in st.children)
				CloneTree(child.go, go, map, sources);
			return go;
		}

		/// <summary>Unity's rule: public fields and [SerializeField] fields, not readonly, not [NonSerialized].</summary>
		static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] fields))
				return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : value;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++)
					result.SetValue(Remap(result.GetValue(i), map), i);
				return result;
			}
			Type type = value?.GetType();
			if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)
				&& typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0]))
			{
				IList result = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					result.Add(Remap(item, map));
				return result;
			}
			return value;
		}
	}
}
