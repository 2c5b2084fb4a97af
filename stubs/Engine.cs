// Stand-in for the Unity player loop, which the host (example/) drives: scene loading, frames with
// their messages, plain sphere physics, Instantiate's copies and Destroy. Unity itself can't be had
// here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static bool running;

		/// <summary>The scene that the code last asked for (Application.LoadLevel, SceneManager.LoadScene), or -1.</summary>
		public static int requestedScene = -1;
		/// <summary>Exceptions thrown by the scripts' messages; Unity logs them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Destroys the scene, lets build make the new one and wire its fields, then wakes it.</summary>
		public static void Load(Action build)
		{
			foreach (GameObject o in objects.ToList()) DestroyNow(o);
			touching.Clear();
			doomed.Clear();
			keys.Clear();
			requestedScene = -1;
			running = false;
			build();
			running = true;
			foreach (Component c in components.ToList())
				if (c.gameObject.activeInHierarchy) Wake(c);
		}

		/// <summary>Takes a host-made object out of the scene: a prefab to instantiate.</summary>
		public static GameObject Prefab(GameObject root)
		{
			foreach (GameObject o in Tree(root))
			{
				o.inScene = false;
				objects.Remove(o);
				components.RemoveAll(c => c.gameObject == o);
			}
			return root;
		}

		/// <summary>Holds the key down for the next frame.</summary>
		public static void PressKey(KeyCode key) => keys.Add(key);

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.frameCount++;
			Debug.lines.Clear();
			foreach (Component c in Live())
				if (!c.started && Runs(c)) { c.started = true; Call(c, "Start"); }
			Physics();
			// Unity calls OnDrawGizmos only in the editor, for drawing in the Scene view. This
			// stub calls it every frame after LateUpdate, so its Gizmos lines land in Debug.lines.
			foreach (string message in new[] { "Update", "LateUpdate", "OnDrawGizmos" })
				foreach (Component c in Live())
					if (Runs(c)) Call(c, message);
			foreach (Object o in doomed.ToList()) DestroyNow(o);
			doomed.Clear();
			keys.Clear();
		}

		static List<Component> Live() => components.ToList();
		static bool Runs(Component c) => !c.destroyed && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy;

		/// <summary>
		/// A Rigidbody's object gets OnTriggerEnter/Exit when its collider comes within or leaves a
		/// trigger's reach (the two radii), and OnCollisionEnter when it meets a solid collider.
		/// </summary>
		static void Physics()
		{
			touching.RemoveWhere(p => !Active(p.Item1) || !Active(p.Item2));
			foreach (Rigidbody body in components.OfType<Rigidbody>().Where(Active).ToList())
			{
				Collider mine = body.GetComponent<Collider>();
				if (mine == null) continue;
				foreach (Collider other in components.OfType<Collider>().Where(o => o.gameObject != body.gameObject).ToList())
				{
					if (!Active(other) || !Active(mine)) continue;
					// Unity tests the colliders' real shapes; here every collider is a sphere,
					// checked once a frame where it stands. A truck (radius 2) driven at 300 km/h
					// moves 8.3 m a frame and can cross a 6 m trigger with no message.
					bool near = Vector3.Distance(mine.transform.position, other.transform.position) <= mine.radius + other.radius;
					if (near && touching.Add((mine, other)))
					{
						// Only the Rigidbody's object gets the message here. Unity sends
						// OnTriggerEnter and OnCollisionEnter to the objects of both colliders.
						if (other.isTrigger) Send(body.gameObject, "OnTriggerEnter", other);
						else
						{
							Rigidbody hit = other.GetComponent<Rigidbody>();
							Send(body.gameObject, "OnCollisionEnter", new Collision { relativeVelocity = body.velocity - (hit == null ? Vector3.zero : hit.velocity) });
						}
					}
					else if (!near && touching.Remove((mine, other)) && other.isTrigger)
						Send(body.gameObject, "OnTriggerExit", other);
				}
			}
		}

		static bool Active(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

		static void Send(GameObject target, string message, object argument)
		{
			foreach (Component c in target.components.ToList()) Call(c, message, argument);
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
		}

		internal static void WakeTree(GameObject root)
		{
			if (!running || !root.inScene) return;
			foreach (GameObject o in Tree(root).Where(o => o.activeInHierarchy).ToList())
				foreach (Component c in o.components.ToList()) Wake(c);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static void Call(Component c, string message, params object[] arguments)
		{
			if (c.destroyed) return;
			if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m))
				methods[(c.GetType(), message)] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : arguments); }
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Console.Error.WriteLine(c.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		static IEnumerable<GameObject> Tree(GameObject root) =>
			new[] { root }.Concat(root.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

		static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				foreach (GameObject child in Tree(go).Reverse()) DestroyObject(child);
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (o is Component c && !c.destroyed)
			{
				// Unity calls OnDisable on an enabled behaviour before OnDestroy; this stub calls
				// only OnDestroy.
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
			}
		}

		static void DestroyObject(GameObject o)
		{
			foreach (Component c in o.components.ToList())
			{
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				components.Remove(c);
			}
			o.destroyed = true;
			objects.Remove(o);
		}

		/// <summary>
		/// Instantiate: copies the object with its children and components; references inside the
		/// copy point at the copy. Copies public and [SerializeField] fields, as Unity serializes.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in Serialized(t)) f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			if (copy.activeInHierarchy) WakeTree(copy);
			return copy;
		}

		static IEnumerable<FieldInfo> Serialized(Type t) =>
			t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));

		static GameObject CopyTree(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(parent == null ? o.name + "(Clone)" : o.name, o.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = o.tag;
			copy.activeSelf = o.activeSelf;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = o.transform.localPosition;
			copy.transform.localRotation = o.transform.localRotation;
			map[o] = copy;
			map[o.transform] = copy.transform;
			foreach (Component c in o.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in o.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			Type type = value?.GetType();
			if (value == null || value is string || type.IsPrimitive || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
			object fresh = type.IsValueType ? value : Activator.CreateInstance(type);
			foreach (FieldInfo f in Serialized(type)) f.SetValue(fresh, CopyValue(f.GetValue(value), map));
			return fresh;
		}
	}
}
