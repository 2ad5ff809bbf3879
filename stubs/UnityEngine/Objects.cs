// Stand-in for the Unity engine (4.x API): objects, components and the script lifecycle, with only
// the members that the game's scripts, the example and the tests use. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object counts as false, as in the engine.
		public static implicit operator bool (Object o) => (object)o != null && !o.destroyed;

		// At once, not at the frame's end: OnDisable and OnDestroy, then the object is gone.
		public static void Destroy (Object o)
		{
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform child in g.transform.children.ToArray())
					Destroy(child.gameObject);
				foreach (Component c in g.components.ToArray())
					Destroy(c);
				g.transform.parent = null;
				GameObject.all.Remove(g);
			}
			MonoBehaviour m = o as MonoBehaviour;
			if (m != null && m.awoken && !m.destroyed)
			{
				if (m.enabled && m.gameObject.activeInHierarchy)
					m.Call("OnDisable");
				m.Call("OnDestroy");
			}
			Component component = o as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				Engine.scripts.Remove(m);
			}
			o.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get; private set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Unlike Unity, which throws for a tag that is not defined, an unknown tag simply gives
		/// null in this stub.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Activate(!was);
		}

		void Activate (bool on)
		{
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
				m.Activate(on);
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active)
					child.gameObject.Activate(on);
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			Transform t = c as Transform;
			if (t != null)
			{
				// A RectTransform takes the place of the plain Transform, as in the engine.
				if (transform != null)
				{
					t.up = transform.up;
					if (t.up != null)
						t.up.children[t.up.children.IndexOf(transform)] = t;
					foreach (Transform child in transform.children)
						child.up = t;
					t.children.AddRange(transform.children);
					components.Remove(transform);
				}
				transform = t;
			}
			components.Add(c);
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null)
			{
				Engine.scripts.Add(m);
				if (activeInHierarchy)
					m.Activate(true);
			}
			return c;
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T> () => components.OfType<T>().ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && m.awoken && gameObject.activeInHierarchy)
					m.Call(on ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal bool running => !destroyed && enabled && gameObject.activeInHierarchy;

		public static void print (object message) => Console.WriteLine(message);

		public void Invoke (string methodName, float time) => Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));

		// The routine runs to its first yield now; the engine's frame takes it on.
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.routines.Add(Tuple.Create(this, routine));
		}

		// The engine calls a script's magic methods by name, private ones too.
		internal void Call (string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// Awake when the object first becomes active; OnEnable and OnDisable while enabled.
		internal void Activate (bool on)
		{
			if (on && !awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (awoken && enabled)
				Call(on ? "OnEnable" : "OnDisable");
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// These fields are independent here; unlike the engine, setting localPosition or parent
		/// leaves position unchanged.
		/// </summary>
		public Vector3 position, localPosition, localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		/// <summary>
		/// Only direct children are matched by exact name, so a path such as a/b finds nothing,
		/// unlike the engine, which walks down the path.
		/// </summary>
		public Transform FindChild (string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		public IEnumerator GetEnumerator () => children.ToArray().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
