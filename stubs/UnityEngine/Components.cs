// Stand-in for the Unity engine (UnityEngine): components, coroutines and simple assets.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }

		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (this is MonoBehaviour mb)
					Player.EnabledChanged(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled, pending;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = this;
			co.stack.Push(routine);
			coroutines.Add(co);
			Player.coroutines.Add(co);
			Player.Step(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var m = Player.FindMethod(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, System.Reflection.BindingFlags.DoNotWrapExceptions, null, null, null));
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines)
				co.done = true;
			coroutines.Clear();
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal double resumeAt;
		internal int stepFrame;
		internal Coroutine waitFor;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// The world position here is the parent's world position plus localPosition as stored, and
		/// the setter undoes that sum; Unity instead runs localPosition through the parent's
		/// rotation and scale, so the two differ under a turned or scaled parent.
		/// </summary>
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (value == parentT)
					return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				bool wasActive = go.activeInHierarchy;
				if (parentT != null)
					parentT.children.Remove(this);
				parentT = value;
				if (value != null)
					value.children.Add(this);
				position = pos;
				rotation = rot;
				if (value != null && value.go.isAsset != go.isAsset)
					Player.SetAsset(go, value.go.isAsset);
				bool nowActive = go.activeInHierarchy;
				if (!go.isAsset && wasActive != nowActive)
				{
					if (nowActive)
						Player.Activate(go);
					else
						Player.Deactivate(go);
				}
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Only a direct child whose name matches exactly is found; Unity's also takes a path with
		/// '/' to reach deeper children.
		/// </summary>
		public Transform FindChild(string name) => children.Find(child => child.go.name == name);
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		/// <summary>
		/// Read only here; Unity's can also be set.
		/// </summary>
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
	}

	public class Renderer : Component
	{
		[SerializeField] Material mat = new Material();
		bool ownMaterial;

		[field: SerializeField] public bool enabled { get; set; } = true;
		/// <summary>Host member: the object's own size, before its rotation.</summary>
		[field: SerializeField] public Vector3 boundsSize { get; set; }

		/// <summary>As the engine's: a box in world axes, so it turns with the object.</summary>
		public Bounds bounds
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 x = r * new Vector3(boundsSize.x, 0, 0), y = r * new Vector3(0, boundsSize.y, 0), z = r * new Vector3(0, 0, boundsSize.z);
				return new Bounds(transform.position, new Vector3(Span(x.x, y.x, z.x), Span(x.y, y.y, z.y), Span(x.z, y.z, z.z)));
			}
		}

		/// <summary>Rounded to 1/1000 so that quarter turns give the plain sizes.</summary>
		static float Span(float a, float b, float c) => (float)Math.Round(Math.Abs(a) + Math.Abs(b) + Math.Abs(c), 3);

		/// <summary>As the engine's: the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial)
					mat = new Material(mat);
				ownMaterial = true;
				return mat;
			}
			set { mat = value; ownMaterial = true; }
		}
		public Material sharedMaterial { get { return mat; } set { mat = value; } }
	}

	public class Rigidbody : Component
	{
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Collider : Component
	{
		[field: SerializeField] public bool enabled { get; set; } = true;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Unlike Unity, which gives the first enabled camera tagged MainCamera, this looks only at
		/// the object FindGameObjectWithTag returns and does not check that its camera is enabled.
		/// </summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public class ParticleSystem : Component
	{
		[field: SerializeField] public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		[field: SerializeField] public float volume { get; set; } = 1f;
		[field: SerializeField] public bool mute { get; set; }
		[field: SerializeField] public float pitch { get; set; } = 1f;
		[field: SerializeField] public bool loop { get; set; }
		/// <summary>
		/// Stays true until Stop is called, whereas Unity's turns false once a clip that does not
		/// loop reaches its end.
		/// </summary>
		[field: SerializeField] public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader, made on first request and shared after that; Unity gives null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader s))
				shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; colors = new Dictionary<string, Color>(source.colors); name = source.name; }

		public Shader shader { get; set; }

		public void SetColor(string name, Color color) { colors[name] = color; }

		/// <summary>A color never set reads as white.</summary>
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
}
