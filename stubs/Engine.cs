// Stand-in for the engine's player loop, part of the UnityEngine stand-in and not Unity's API: the
// example drives it. It keeps the running level's objects, runs a frame of the scripts' messages,
// loads levels through the example's builder and holds the input set for the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>A frame's length in seconds, before timeScale.</summary>
		public const float frame = 0.02f;
		/// <summary>The running level's objects, children included, in the order they were made.</summary>
		public static readonly List<GameObject> objects = new List<GameObject> ();
		/// <summary>The last frame's GUI draws, a line each.</summary>
		public static readonly List<string> draws = new List<string> ();
		public static bool quit;

		// Input for the next frame, set by the example; the touch counts from the bottom left.
		public static string key;
		public static bool mouseDown, mouseUp;
		public static Vector2? click, touch;
		public static float tilt;
		public static string[] hit;

		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public double at;
			public float rate;
		}

		internal static readonly List<Call> invokes = new List<Call> ();
		/// <summary>Scaled time since the engine started.</summary>
		internal static double clock;
		internal static int levelToLoad = -1;
		internal static System.Random random;
		static Action<int> build;

		/// <summary>A fresh engine with empty PlayerPrefs, running level 0 as builder makes it.</summary>
		public static void Reset (Action<int> builder)
		{
			objects.Clear ();
			invokes.Clear ();
			PlayerPrefs.ints.Clear ();
			clock = 0;
			Time.timeScale = 1f;
			quit = false;
			tilt = 0;
			random = new System.Random (0);
			build = builder;
			Load (0);
		}

		/// <summary>Takes an object, with its children, out of the running level to serve as a prefab.</summary>
		public static GameObject Prefab (GameObject o)
		{
			objects.Remove (o);
			foreach (Transform child in o.transform.children)
				Prefab (child.gameObject);
			return o;
		}

		public static void Frame ()
		{
			Time.deltaTime = frame * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour s in Scripts ())
				if (!s.started && Runs (s)) {
					s.started = true;
					Send (s, "Start");
				}
			if (Time.timeScale > 0) {
				Send ("FixedUpdate");
				foreach (GameObject o in objects.ToList ()) {
					Rigidbody body = o.GetComponent<Rigidbody> ();
					if (body != null && o.activeInHierarchy)
						o.transform.position += body.velocity * Time.deltaTime;
				}
				if (hit != null && Named (hit [0]) is GameObject a && Named (hit [1]) is GameObject b) {
					Meet (a, b.GetComponent<Collider> ());
					Meet (b, a.GetComponent<Collider> ());
				}
			}
			Send ("Update");
			foreach (Call c in invokes.Where (c => c.at <= clock + 1e-4).ToList ()) {
				if (!invokes.Contains (c))
					continue;
				if (c.rate < 0)
					invokes.Remove (c);
				else
					c.at += c.rate;
				Send (c.target, c.method);
			}
			Send ("LateUpdate");
			// As the engine's GUI does, a click is an event pass of its own before the repaint.
			if (click != null)
				Send ("OnGUI");
			draws.Clear ();
			click = null;
			Send ("OnGUI");
			foreach (GameObject o in objects.Where (o => o.destroyAt <= clock + 1e-4).ToList ())
				Remove (o);
			if (levelToLoad >= 0)
				Load (levelToLoad);
			key = null;
			mouseDown = mouseUp = false;
			touch = null;
			hit = null;
		}

		internal static GameObject Copy (GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object> ();
			GameObject copy = CopyTree (original, null, map);
			// References that point inside the original point at the copy.
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue (c);
						if (value != null && map.TryGetValue (value, out object to))
							f.SetValue (c, to);
					}
			return copy;
		}

		static GameObject CopyTree (GameObject o, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (o.name) { tag = o.tag, active = o.active };
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.localPosition = o.transform.localPosition;
			copy.transform.eulerAngles = o.transform.eulerAngles;
			map [o] = copy;
			map [o.transform] = copy.transform;
			foreach (Component c in o.components.Where (c => !(c is Transform))) {
				Component n = c.Clone ();
				if (n is MonoBehaviour s)
					s.started = false;
				copy.components.Add (n);
				map [c] = n;
			}
			foreach (Transform child in o.transform.children)
				CopyTree (child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Awake for the scripts of the active objects made from index first on.</summary>
		internal static void Awake (int first)
		{
			foreach (MonoBehaviour s in Scripts ().Where (s => objects.IndexOf (s.gameObject) >= first))
				if (s.gameObject.activeInHierarchy)
					Send (s, "Awake");
		}

		static void Load (int level)
		{
			foreach (GameObject o in objects.Where (o => !Kept (o)).ToList ())
				Remove (o);
			levelToLoad = -1;
			Application.loadedLevel = level;
			int first = objects.Count;
			build (level);
			Awake (first);
		}

		static bool Kept (GameObject o)
		{
			return o.kept || (o.transform.parent != null && Kept (o.transform.parent.gameObject));
		}

		static void Remove (GameObject o)
		{
			o.destroyed = true;
			objects.Remove (o);
			invokes.RemoveAll (c => c.target.gameObject == o);
			foreach (Transform child in o.transform.children)
				Remove (child.gameObject);
		}

		static GameObject Named (string name)
		{
			return objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>Each script of o gets the trigger and the collision messages for other.</summary>
		static void Meet (GameObject o, Collider other)
		{
			if (other == null)
				return;
			foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour> ().ToList ()) {
				Send (s, "OnTriggerEnter", other);
				Send (s, "OnCollisionEnter", new Collision { collider = other });
			}
		}

		static List<MonoBehaviour> Scripts ()
		{
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static bool Runs (MonoBehaviour s)
		{
			return s.enabled && s.gameObject.activeInHierarchy;
		}

		/// <summary>The message to every running script that has begun.</summary>
		static void Send (string method)
		{
			foreach (MonoBehaviour s in Scripts ())
				if (s.started && Runs (s))
					Send (s, method);
		}

		/// <summary>Calls the method of that name, whatever its access, if the script has one.</summary>
		static void Send (MonoBehaviour s, string method, params object[] args)
		{
			MethodInfo m = s.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (s, args);
		}
	}
}
