// Stand-in for the Unity engine, not Unity itself: only the members the game's scripts call, with the
// behaviour those calls need. The host (example/ and tests/) builds a scene's objects with GameObject and
// AddComponent, plays frames with PlayerLoop.Frame and sends physics contacts with SendMessage.
// Sounds, animations, scene loads and the store pages are not played or shown: they say what was asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// False when null or destroyed, as the scripts' `if (obj)` expects.
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				GameObject.scene.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			}
			else if (obj is Component c) c.gameObject.components.Remove(c);
			// Destruction is immediate here, while Unity waits until the end of the current frame.
			obj.destroyed = true;
		}

		public static void Destroy(Object obj, float t) => PlayerLoop.Run(obj, DestroyAfter(obj, t));

		static IEnumerator DestroyAfter(Object obj, float t)
		{
			yield return new WaitForSeconds(t);
			Destroy(obj);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.components.Clear();
			foreach (Component c in original.components)
			{
				// This is a shallow member copy, so references to the original's components are
				// kept. Unity remaps them to the clone and runs Awake during Instantiate; here
				// Awake waits for the next Frame.
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour b) b.awoken = b.started = false;
				copy.components.Add(clone);
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(original.activeSelf);
			return copy;
		}

		public static Object FindObjectOfType(Type type) =>
			GameObject.Active().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws for a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string tag) => this.tag == tag;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Only this object is searched here, while Unity also searches its children.
		/// </summary>
		public T GetComponentInChildren<T>() => GetComponent<T>();

		// Null UnityEvent fields are filled in, as Unity's serializer does for a scene's components.
		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next Frame here, while Unity calls it during AddComponent on an
			// active object.
			T component = new T { gameObject = this };
			foreach (FieldInfo field in typeof(T).GetFields())
				if (field.FieldType == typeof(UnityEvent) && field.GetValue(component) == null)
					field.SetValue(component, new UnityEvent());
			components.Add(component);
			return component;
		}

		// Calls the named method, private or not, on each component that has it.
		public void SendMessage(string methodName, object value)
		{
			// A method name that no component has is skipped silently here, while Unity's default
			// SendMessage logs an error when nothing receives it.
			foreach (Component c in components.ToList()) c.Call(methodName, value);
		}

		internal static IEnumerable<GameObject> Active() => scene.Where(g => g.activeSelf).ToList();
		public static GameObject Find(string name) => Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal void Call(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Console.WriteLine(message);
		/// <summary>
		/// The coroutine stops only when its owner is destroyed here, while Unity also stops it
		/// when the GameObject is deactivated.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(this, routine);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			PlayerLoop.Run(this, Repeat(methodName, time, repeatRate));

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Call(methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	// The host's part of the engine: one call plays one frame.
	public static class PlayerLoop
	{
		internal static List<(Object owner, IEnumerator routine, float due)> routines = new List<(Object, IEnumerator, float)>();

		// Runs a coroutine to its first yield; it stops when its owner is destroyed.
		internal static void Run(Object owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		// Awake, Start and Update on the active objects' MonoBehaviours, then the coroutines, repeated
		// invokes and timed Destroys that fall due.
		public static void Frame(float seconds)
		{
			// Only Awake, Start and Update are called here, never OnEnable, FixedUpdate or
			// LateUpdate as in Unity.
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (b && !b.awoken) { b.awoken = true; b.Call("Awake"); }
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.enabled && !b.started) { b.started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.enabled && b.started) b.Call("Update");
			foreach (var r in routines.ToList())
			{
				if (r.owner && Time.time < r.due) continue;
				routines.Remove(r);
				if (r.owner) Run(r.owner, r.routine);
			}
		}

		static List<MonoBehaviour> Behaviours() => GameObject.Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localPosition { get => position; set => position = value; }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void Translate(Vector3 translation) => position += rotation * translation;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// v + w t + u x t, with u the vector part and t = 2 u x v.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public static class Mathf
	{
		public static float Floor(float f) => MathF.Floor(f);
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// Both ends included.
		public static float Range(float min, float max) => min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);
		// The maximum excluded.
		public static int Range(int min, int max) => random.Next(min, max);

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.x * v.x + v.y * v.y + v.z * v.z > 1);
				return v;
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Only ints are kept here, in memory. Unity also stores floats and strings and saves them
		/// to disk.
		/// </summary>
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	// The stand-in world is flat ground at height 0.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			float down = -direction.y / MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			hitInfo = new RaycastHit { point = origin + direction * (origin.y / -direction.y) };
			return origin.y >= 0 && down > 0 && origin.y / down <= maxDistance;
		}
	}

	public enum ForceMode { Force, Impulse }

	// A body of mass 1: a force changes its velocity over one physics step, an impulse at once.
	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		/// <summary>
		/// Velocity is never applied to position and gravity never acts, as no physics step runs
		/// here.
		/// </summary>
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic) velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
		}

		// Nothing spins in the stand-in world.
		public void AddRelativeTorque(float x, float y, float z) { }
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) => Console.WriteLine($"{gameObject.name} plays {animation}");
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public void Stop() => Console.WriteLine($"{gameObject.name} stops");
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) =>
			Console.WriteLine($"sound {clip.name} at volume {volume:0.##}");
	}

	public class AudioClip : Object { }
	public class Material : Object { }
	public class Sprite : Object { }
	public class ScriptableObject : Object { }

	public class SkinnedMeshRenderer : Component
	{
		public Material material;
	}

	public static class Resources
	{
		// An asset stays loaded until the next scene loads, so the scripts of one scene share it.
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!loaded.ContainsKey(path) && File.Exists(file))
				loaded[path] = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), systemTypeInstance, new JsonSerializerOptions { IncludeFields = true });
			return loaded.GetValueOrDefault(path);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
		public static void Quit() => Console.WriteLine("Application.Quit");
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		// The keys the host holds down.
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class HideInInspector : Attribute { }
	public class TextAreaAttribute : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public float fillAmount = 1; public Sprite sprite; }
	public class Slider : Behaviour { public float value; }
	public class Button : Behaviour { }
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

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		static readonly string[] build = { "MainMenu", "LevelSelection", "GamePlay" };
		static Scene active;

		public static Scene GetActiveScene() => active;
		public static void LoadScene(int sceneBuildIndex) => LoadScene(build[sceneBuildIndex]);

		// Empties the scene; the host then builds the new one's objects.
		public static void LoadScene(string sceneName)
		{
			// The load happens at once here, while Unity completes LoadScene in the next frame.
			GameObject.scene.ToList().ForEach(Object.Destroy);
			PlayerLoop.routines.Clear();
			Resources.loaded.Clear();
			active = new Scene { name = sceneName, buildIndex = Array.IndexOf(build, sceneName) };
			Console.WriteLine("scene loaded: " + sceneName);
		}
	}
}

// GameStart names this namespace only.
namespace UnityEngine.Advertisements { }
