// Stand-in for the Unity engine and its AI, SceneManagement, UI and Events modules: a plain model of the members that the scripts and the example call, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;

		// A destroyed object compares equal to null, as the engine's do.
		public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => this == o as Object;
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string tag = "";
		public Transform transform;
		internal List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeSelf { get; private set; } = true;
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// No Awake or OnEnable is sent here, unlike Unity, which calls them inside AddComponent;
		/// in this stub Start comes on the next Step.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Calls a message method by name, private ones too, as the engine does.
		internal void Send(string message, params object[] args) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		readonly List<string> invoking = new List<string>();
		public void Invoke(string methodName, float time)
		{
			invoking.Add(methodName);
			StartCoroutine(Call(methodName, time));
		}
		public bool IsInvoking(string methodName) => invoking.Contains(methodName);
		IEnumerator Call(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			invoking.Remove(methodName);
			Send(methodName);
		}
		/// <summary>
		/// Returns nothing, unlike Unity's Coroutine. The routine also keeps running when its
		/// object is deactivated, where Unity stops it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = Vector3.forward;

		// Turns a local direction by the way the transform faces (about the y axis).
		public Vector3 TransformDirection(Vector3 direction) =>
			new Vector3(forward.z, 0, -forward.x) * direction.x + new Vector3(0, direction.y, 0) + forward * direction.z;

		// Moves straight toward target by at most step, facing the way it goes; returns the distance left.
		internal float MoveTo(Vector3 target, float step)
		{
			Vector3 way = target - position;
			float left = way.magnitude;
			if (left > 0)
			{
				forward = way.normalized;
				position += forward * Math.Min(step, left);
			}
			return Math.Max(0, left - step);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public Vector3 normalized => this * (1 / magnitude);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	}

	public struct Color
	{
		/// <summary>
		/// A default Color, not Unity's green of (0, 1, 0, 1).
		/// </summary>
		public static Color green => new Color();
	}

	public struct Rect
	{
		/// <summary>
		/// Ignores all four arguments, unlike Unity's Rect, which keeps them.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	// Kept in memory only; they last as long as the program.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new();

		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>
		/// Draws nothing, where Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public enum KeyCode
	{
		UpArrow
	}

	public static class Input
	{
		// The keys the example presses; a press lasts one frame.
		public static HashSet<KeyCode> down = new();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class GUI
	{
		// What OnGUI drew this frame.
		public static string drawn = "";

		/// <summary>
		/// Appends the text to drawn instead of drawing it.
		/// </summary>
		public static void Box(Rect position, string text) => drawn += text;
		public static void Label(Rect position, string text) => drawn += text;
	}

	// A sphere around its transform.
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Collision
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// Changes velocity at once and ignores mass, unlike Unity's default force mode, which
		/// scales the push by mass over the physics step.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float fade = 1 - Vector3.Distance(transform.position, explosionPosition) / explosionRadius;
			if (fade > 0)
			{
				velocity += (transform.position - explosionPosition + new Vector3(0, upwardsModifier, 0)).normalized * (explosionForce * fade);
			}
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (Collider c in Engine.Colliders())
			{
				Vector3 to = c.transform.position - origin;
				float along = Vector3.Dot(to, direction.normalized);
				float enter = along - (float)Math.Sqrt(c.radius * c.radius - Vector3.Dot(to, to) + along * along);
				if (to.magnitude > c.radius && enter >= 0 && enter <= hitInfo.distance)
				{
					hitInfo = new RaycastHit { transform = c.transform, distance = enter };
				}
			}
			return hitInfo.transform != null;
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Engine.Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
	}

	public class Animator : Behaviour
	{
		public string state = "";

		/// <summary>
		/// Only stores the name; Unity would start that state's animation.
		/// </summary>
		public void Play(string stateName) => state = stateName;
	}

	public class Animation : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	// The engine's frame and scene loading, as the example drives them; not a type of the engine's own.
	public static class Engine
	{
		public static List<GameObject> objects = new();
		public static Dictionary<int, Action> builders = new();
		public static int scene = -1;
		internal static int? load;
		internal static double time;
		static List<(IEnumerator steps, double due)> routines = new();
		static HashSet<(Collider, Collider)> overlaps = new();

		internal static IEnumerable<Collider> Colliders() => Live<Collider>();
		static List<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
		static List<MonoBehaviour> Scripts() => Live<MonoBehaviour>().Where(b => b.enabled).ToList();

		// Runs a coroutine to its next yield; it goes on when the wait is over, in scaled time.
		internal static void Run(IEnumerator steps)
		{
			if (steps.MoveNext())
			{
				routines.Add((steps, time + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}

		static void Send(Collider to, string message, object arg)
		{
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>())
			{
				b.Send(message, arg);
			}
		}

		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Scripts().Where(b => !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			Scripts().ForEach(b => b.Send("Update"));
			var due = routines.Where(r => r.due <= time + 1e-4).ToList();
			routines.RemoveAll(due.Contains);
			due.ForEach(r => Run(r.steps));
			foreach (NavMeshAgent agent in Live<NavMeshAgent>().Where(a => a.enabled))
			{
				agent.transform.MoveTo(agent.destination, agent.speed * Time.deltaTime);
			}
			List<Collider> live = Live<Collider>();
			HashSet<(Collider, Collider)> now = live.SelectMany((a, i) => live.Skip(i + 1)
				.Where(b => Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius).Select(b => (a, b))).ToHashSet();
			foreach ((Collider a, Collider b) in now.Except(overlaps))
			{
				bool trigger = a.isTrigger || b.isTrigger;
				Send(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision());
				Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision());
			}
			foreach ((Collider a, Collider b) in overlaps.Except(now).Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
			{
				Send(a, "OnTriggerExit", b);
				Send(b, "OnTriggerExit", a);
			}
			overlaps = now;
			GUI.drawn = "";
			Scripts().ForEach(b => b.Send("OnGUI"));
			Input.down.Clear();
			if (load != null)
			{
				Load();
			}
		}

		// Destroys every object of the scene, with its pending Invokes and coroutines, and builds the scene asked for.
		public static void Load()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			routines.Clear();
			overlaps.Clear();
			scene = load.Value;
			load = null;
			builders[scene]();
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float speed;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Takes effect at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityStandardAssets.Characters.FirstPerson
{
}
