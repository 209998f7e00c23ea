// Stand-in for the UnityEngine engine: it is not Unity. It holds only the members that the game's
// scripts call, doing their work plainly in memory; Engine.cs runs the frames. Nothing is rendered:
// GUI calls are kept as text lines, and playing audio only writes a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal double destroyAt = double.MaxValue;

		/// <summary>True while the object is alive, as the engine's objects are.</summary>
		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		public override string ToString ()
		{
			return name;
		}

		/// <summary>The object goes at the end of the frame in which t seconds have passed.</summary>
		public static void Destroy (Object obj, float t = 0f)
		{
			obj.destroyAt = Math.Min (obj.destroyAt, Engine.clock + t);
		}

		/// <summary>
		/// Only a GameObject may be passed here, since a component fails the cast, while Unity
		/// keeps a component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}

		/// <summary>
		/// Only a GameObject is accepted; Unity also takes a component, cloning its object and
		/// returning the component.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			int first = Engine.objects.Count;
			GameObject copy = Engine.Copy ((GameObject)original);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake (first);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool kept;

		/// <summary>Makes an object in the running level.</summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable, and an object first made active later
		/// never gets Awake, which Unity would send then.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.Find (c => c is T) as T;
		}

		/// <summary>
		/// Unity sends Awake here at once; in this stub Awake comes only from Engine.Awake at level
		/// load or Instantiate.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, and null from
		/// FindGameObjectWithTag, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		internal Component Clone ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public AudioSource audio {
			get { return gameObject.GetComponent<AudioSource> (); }
		}

		public Rigidbody rigidbody {
			get { return gameObject.GetComponent<Rigidbody> (); }
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new Engine.Call { target = this, method = methodName, at = Engine.clock + time, rate = -1 });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Call { target = this, method = methodName, at = Engine.clock + time, rate = repeatRate });
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (c => c.target == this);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		/// <summary>The offset from the parent; a child's position follows its parent's.</summary>
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			// Keeps the local position, so the world position shifts with the new parent, where
			// Unity keeps the world position.
			set {
				parentTransform = value;
				value.children.Add (this);
			}
		}

		public Vector3 position {
			// A parent's rotation is not applied, unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler (eulerAngles.x, eulerAngles.y, eulerAngles.z); }
			set { eulerAngles = value.euler; }
		}

		/// <summary>In self space the step is turned by the object's yaw.</summary>
		public void Translate (Vector3 translation, Space relativeTo = Space.Self)
		{
			// Only the yaw turns the step, where Unity uses the full rotation.
			position += relativeTo == Space.World ? translation : Quaternion.Euler (0, eulerAngles.y, 0) * translation;
		}

		public void Rotate (Vector3 eulers)
		{
			eulerAngles += eulers;
		}

		public Transform FindChild (string name)
		{
			return children.Find (c => c.gameObject.name == name);
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>The engine moves the object by this each fixed step.</summary>
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;

		public void Play ()
		{
			Debug.Log ("sound " + clip.name + " plays");
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString ()
		{
			return "(" + Mathf.Text (x) + ", " + Mathf.Text (y) + ", " + Mathf.Text (z) + ")";
		}
	}

	/// <summary>A rotation kept as its Euler angles in degrees.</summary>
	public struct Quaternion
	{
		internal Vector3 euler;

		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { euler = new Vector3 (x, y, z) };
		}

		/// <summary>Turns v about z, then x, then y, as the engine's Euler angles do.</summary>
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			double z = q.euler.z * Math.PI / 180, x = q.euler.x * Math.PI / 180, y = q.euler.y * Math.PI / 180;
			Vector3 a = new Vector3 ((float)(v.x * Math.Cos (z) - v.y * Math.Sin (z)), (float)(v.x * Math.Sin (z) + v.y * Math.Cos (z)), v.z);
			Vector3 b = new Vector3 (a.x, (float)(a.y * Math.Cos (x) - a.z * Math.Sin (x)), (float)(a.y * Math.Sin (x) + a.z * Math.Cos (x)));
			return new Vector3 ((float)(b.x * Math.Cos (y) + b.z * Math.Sin (y)), b.y, (float)(b.z * Math.Cos (y) - b.x * Math.Sin (y)));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString ()
		{
			return "(" + Mathf.Text (x) + ", " + Mathf.Text (y) + ", " + Mathf.Text (width) + ", " + Mathf.Text (height) + ")";
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}

		/// <summary>Lerp along the shorter way round the circle.</summary>
		public static float LerpAngle (float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 540) % 360 - 180;
			return a + delta * Math.Clamp (t, 0f, 1f);
		}

		internal static string Text (float v)
		{
			return v.ToString ("0.##", CultureInfo.InvariantCulture);
		}
	}

	public static class Random
	{
		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range (int min, int max)
		{
			// Engine.Reset seeds this with 0, so each run gives the same numbers, where Unity
			// seeds differently at every start.
			return Engine.random.Next (min, max);
		}
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Reads what the example set in Engine for this frame.</summary>
	public static class Input
	{
		public static bool GetKeyDown (string name)
		{
			return Engine.key == name;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && Engine.mouseDown;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && Engine.mouseUp;
		}

		public static int touchCount {
			get { return Engine.touch == null ? 0 : 1; }
		}

		/// <summary>The touch's position counts from the bottom left.</summary>
		public static Touch GetTouch (int index)
		{
			// The index is ignored and the phase is always Began, unlike Unity, which reports each
			// touch's own phase.
			return new Touch { position = Engine.touch.Value, phase = TouchPhase.Began };
		}

		public static Vector3 acceleration {
			get { return new Vector3 (Engine.tilt, 0, 0); }
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480, where Unity reports the device's screen.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The level changes at the end of the frame.</summary>
		public static void LoadLevel (int index)
		{
			Engine.levelToLoad = index;
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
		}

		public static void Quit ()
		{
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and cleared by Engine.Reset, where Unity's PlayerPrefs last between
		/// runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			return ints.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static bool HasKey (string key)
		{
			return ints.ContainsKey (key);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	/// <summary>Keeps each draw as a line of text in Engine.draws.</summary>
	public static class GUI
	{
		public static GUISkin skin;

		public static void DrawTexture (Rect position, Texture image)
		{
			Engine.draws.Add ("texture " + image.name + " " + position);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Engine.draws.Add ("label " + text + " " + position);
		}

		/// <summary>True for a click that falls in the rect, once per click.</summary>
		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Engine.draws.Add ("button " + style.name + " " + position);
			if (Engine.click == null || !position.Contains (Engine.click.Value))
				return false;
			Engine.click = null;
			return true;
		}
	}
}
