// Stand-in for the Unity engine's objects, components and services, written from the game's calls:
// Unity itself can't be had here. A plain stand-in that lets the scripts run: objects, components,
// tags and the hierarchy behave as in Unity (a destroyed object equals null); rendering calls keep
// their values for the host to read; PlayerPrefs live in the file that PLAYERPREFS_FILE names, or
// in memory when it is unset. The engine loop is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static GameObject Instantiate(GameObject original) => Engine.Clone(original);
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void Destroy(Object obj) => Engine.doomed.Add(obj);
		public static T FindObjectOfType<T>() where T : Component =>
			Engine.components.OfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		internal bool inScene;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		/// <summary>RectTransform among the types makes this a UI object.</summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Engine.objects.Add(this);
			inScene = true;
			Attach(transform);
			foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			// Unity also calls OnDisable on the tree's enabled behaviours when it is deactivated;
			// this stub calls nothing on SetActive(false).
			if (value && activeInHierarchy) Engine.WakeTree(this);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			if (inScene) Engine.components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (Engine.running && inScene && activeInHierarchy) Engine.Wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Unity also accepts a path such as "Parent/Child"; this stub matches only a whole name,
		/// so a name with a slash finds nothing.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// Unity throws for a tag that is not defined in its tag list; this stub returns an empty
		/// array.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public bool CompareTag(string tag) => owner.tag == tag;
		public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Unity calls OnEnable or OnDisable when enabled changes. Here it is a plain field, read
		/// only when the engine wakes or runs a component.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get => parentTransform; set => SetParent(value); }

		/// <summary>Keeps the world pose, as Unity does.</summary>
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}
		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Transform GetChild(int index) => children[index];
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public void Translate(Vector3 translation) => position += rotation * translation;
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// Unity's anchoredPosition is measured from the anchors within the parent; this stub
			// uses the local x and y, as if every anchor sat at the parent's pivot.
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	/// <summary>Plain physics: a sphere of this radius; see Engine.Physics.</summary>
	public class Collider : Component
	{
		public float radius = 1;
		public bool isTrigger;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
	}

	/// <summary>Moves its object straight toward the destination at its speed.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float remainingDistance;
		Vector3 destination;
		bool hasDestination;

		public void SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			remainingDistance = Vector3.Distance(transform.position, target);
		}

		void Update()
		{
			if (!hasDestination) return;
			Vector3 way = destination - transform.position;
			float step = Math.Min(speed * Time.deltaTime, way.magnitude);
			transform.position += way.normalized * step;
			remainingDistance = Vector3.Distance(transform.position, destination);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Animator : Behaviour { }

	public class Material : Object
	{
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string property, Color color) => colors[property] = color;
	}

	public class Sprite : Object { }

	public class Texture2D : Object { }

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) { }
	}

	public class SerializeField : Attribute { }

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		/// <summary>Lines drawn this frame (Debug.DrawLine and Gizmos.DrawLine).</summary>
		public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void DrawLine(Vector3 from, Vector3 to, Color color) => lines.Add((from, to, color));
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) => Debug.lines.Add((from, to, color));
	}

	public enum KeyCode { Alpha0 = 48 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Screen
	{
		// Unity's default, SleepTimeout.SystemSetting.
		public static int sleepTimeout = -2;
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color fogColor;
	}

	public static class Application
	{
		/// <summary>
		/// Unity loads the level itself; this stub only records the index, and the host decides
		/// whether to rebuild.
		/// </summary>
		public static void LoadLevel(int index) => Engine.requestedScene = index;
	}

	public static class PlayerPrefs
	{
		static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		static readonly Dictionary<string, object> values = Read();

		// One line a key: "i" or "f", the key and the value, separated by tabs.
		static Dictionary<string, object> Read()
		{
			var read = new Dictionary<string, object>();
			if (file == null || !File.Exists(file)) return read;
			// Lines without exactly three tab-separated parts are skipped.
			foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				read[p[1]] = p[0] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
			return read;
		}

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "i\t" : "f\t") + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}
	}
}
