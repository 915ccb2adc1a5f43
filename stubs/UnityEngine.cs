// A plain stand-in for the Unity engine, which cannot run here: only what src/ and the start call,
// and the frames that Unity's player loop runs (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { UpArrow, DownArrow, Return, Space }

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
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
	}

	public struct Color { }

	public class SerializeField : Attribute { }

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public static class Input
	{
		public static HashSet<KeyCode> held = new HashSet<KeyCode> (); //set by the start before each frame
		internal static HashSet<KeyCode> last = new HashSet<KeyCode> (); //held in the frame before

		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => held.Contains (key) && !last.Contains (key);
		public static bool GetKeyUp (KeyCode key) => !held.Contains (key) && last.Contains (key);
	}

	public class Transform
	{
		/// <summary>
		/// A field here, so a caller can set one coordinate in place; in Unity localPosition is a
		/// property that returns a copy, so such an assignment does not compile.
		/// </summary>
		public Vector3 localPosition;
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform = new Transform ();
		public List<Component> components;

		/// <summary>
		/// Takes ready-made component instances and ties each to this object; Unity's constructor
		/// takes component types and creates the components itself.
		/// </summary>
		public GameObject (string name, params Component[] components)
		{
			this.name = name;
			this.components = components.ToList ();
			foreach (Component c in components)
				c.gameObject = this;
			Engine.scene.Add (this);
		}

		public static GameObject Find (string name) => Engine.scene.Find (o => o.activeSelf && o.name == name);

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) => activeSelf = value;
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		/// <summary>
		/// Returns nothing here, where Unity's StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Engine.Run (routine);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	// A box around its object's position.
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2 (1f, 1f);
	}

	public class Animator : Component
	{
		private Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) => bools [name] = value;
		public bool GetBool (string name) => bools.GetValueOrDefault (name);
	}

	public class AudioClip
	{
		public string name;
	}

	// Plays nothing; keeps the clips so the screen can list them.
	public class AudioSource : Component
	{
		public List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip) => played.Add (clip);
	}

	// The player loop: Start, Update, the bodies and their triggers, then the coroutines.
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject> ();
		private static float time; //game time, in seconds
		private static List<(IEnumerator steps, float wake)> routines = new List<(IEnumerator, float)> ();
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		// Empties the scene, as loading another does.
		public static void Load ()
		{
			scene.Clear ();
			routines.Clear ();
			touching.Clear ();
			Input.held.Clear ();
			Input.last.Clear ();
		}

		public static void Frame (float step)
		{
			time += step;
			foreach (MonoBehaviour b in Live ().Where (b => !b.started).ToList ()) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (MonoBehaviour b in Live ())
				Send (b, "Update");

			foreach (GameObject o in scene.Where (o => o.activeSelf && o.GetComponent<Rigidbody2D> () != null)) {
				Vector2 velocity = o.GetComponent<Rigidbody2D> ().velocity;
				o.transform.localPosition.x += velocity.x * step;
				o.transform.localPosition.y += velocity.y * step;
				Collider2D mine = o.GetComponent<Collider2D> ();
				foreach (Collider2D other in scene.Where (x => x != o && x.activeSelf).Select (x => x.GetComponent<Collider2D> ()).Where (c => c != null)) {
					Vector3 a = o.transform.localPosition, b = other.transform.localPosition;
					// Only the other object's scripts get OnTriggerEnter2D, and nothing ever sends
					// OnTriggerExit2D; Unity sends trigger messages to both objects and sends exit
					// messages too.
					if (Math.Abs (a.x - b.x) * 2 >= mine.size.x + other.size.x || Math.Abs (a.y - b.y) * 2 >= mine.size.y + other.size.y)
						touching.Remove ((mine, other));
					else if (touching.Add ((mine, other))) //entering
						foreach (MonoBehaviour script in other.gameObject.components.OfType<MonoBehaviour> ())
							Send (script, "OnTriggerEnter2D", mine);
				}
			}

			foreach (var routine in routines.Where (r => time > r.wake).ToList ()) {
				routines.Remove (routine);
				Run (routine.steps);
			}
			Input.last = new HashSet<KeyCode> (Input.held);
		}

		// Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds its seconds.
		internal static void Run (IEnumerator steps)
		{
			if (steps.MoveNext ())
				routines.Add ((steps, time + (steps.Current is WaitForSeconds wait ? wait.seconds : 0f)));
		}

		private static IEnumerable<MonoBehaviour> Live () => scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled && b.gameObject.activeSelf);

		// Calls a script's message by name, with its argument where it takes one.
		private static void Send (MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (script, method.GetParameters ().Length == 0 ? null : args);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
