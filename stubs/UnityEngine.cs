// Stand-in for the Unity engine (not rebuilt): the members these scripts call, plus the host's part
// (Host: building and loading scenes, waking scripts, running frames, invokes and messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool dead;
		internal virtual bool Alive => !dead;
		public static implicit operator bool(Object o) => o is not null && o.Alive;
		public override string ToString() => name;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool Alive => !dead && gameObject.Alive;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal bool Call(string method, object value = null)
		{
			var m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			if (m == null) return false;
			m.Invoke(this, m.GetParameters().Select((p, i) => i == 0 && value != null ? Convert.ChangeType(value, p.ParameterType)
				: p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
			return true;
		}

		public void Invoke(string method, float seconds) => Host.invokes.Add((this, method, Time.time + seconds));
		public void CancelInvoke(string method) => Host.invokes.RemoveAll(i => i.target == this && i.method == method);
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.Objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Activation here only runs Awake through Host.Wake, and OnEnable and OnDisable are never
		/// called, unlike in Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value && activeInHierarchy) Host.Wake(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}
		internal void Remove(Component c) { components.Remove(c); c.dead = true; }

		/// <summary>
		/// Only an exact object name matches in this stub, whereas Unity's GameObject.Find also
		/// accepts a slash-separated hierarchy path.
		/// </summary>
		public static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SendMessage(string method, object value = null)
		{
			bool received = false;
			foreach (var s in GetComponents<MonoBehaviour>()) received |= s.Call(method, value);
			if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public Vector3 position
		{
			// World position here is just the parent's position plus the local position, ignoring
			// the parent's rotation and scale, which Unity applies.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public int childCount => children.Count;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			const float deg = 180 / MathF.PI;
			rotation.eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * deg, MathF.Atan2(d.x, d.z) * deg, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
	}

	public struct Quaternion { public Vector3 eulerAngles; }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color grey => new Color(0.5f, 0.5f, 0.5f);
		public static Color white => new Color(1, 1, 1);
		/// <summary>
		/// This stub does not clamp t, unlike Unity's Color.Lerp, which clamps it to the range 0 to
		/// 1.
		/// </summary>
		public static Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		public override string ToString() => FormattableString.Invariant($"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})");
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// This stub fixes the value at Android until it is set, while Unity reports the platform
		/// that is actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName;
		/// <summary>
		/// This stub only logs the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("Open URL " + url);
		public static void LoadLevel(string name) => Host.pending = name;
	}

	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();

		/// <summary>Host: names the file that Save writes and reads it back, as the engine does at start.</summary>
		public static void Load(string path)
		{
			file = path;
			if (!File.Exists(path)) return;
			foreach (var l in File.ReadAllLines(path).Select(l => l.Split('\t')))
				values[l[0]] = l[1] == "i" ? int.Parse(l[2]) : l[2];
		}

		public static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + (v.Value is int ? "\ti\t" : "\ts\t") + v.Value));
		}
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.GetValueOrDefault(property);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Animator : Component
	{
		public List<string> triggers = new List<string>();
		/// <summary>
		/// Triggers are only recorded in this list and drive no animation state, unlike Unity.
		/// </summary>
		public void SetTrigger(string trigger) => triggers.Add(trigger);
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool mute, isPlaying;
		/// <summary>
		/// No sound plays in this stub, and isPlaying stays true, whereas Unity clears it when the
		/// clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public static class RenderSettings { public static Material skybox = new Material { name = "Skybox" }; }

	/// <summary>The host's part: the loaded scene's objects, waking, the frame loop, invokes and scene loads.</summary>
	public static class Host
	{
		const float Step = 1 / 30f;
		public static Action<string> Loader;
		public static List<GameObject> Objects = new List<GameObject>();
		internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static string pending;

		/// <summary>Drops the old scene, has the loader build the new one, then wakes it.</summary>
		public static void Load(string scene)
		{
			foreach (var o in Objects) o.dead = true;
			Objects.Clear();
			invokes.Clear();
			pending = null;
			Application.loadedLevelName = scene;
			Loader(scene);
			foreach (var o in Objects.ToList()) if (o.activeInHierarchy) Wake(o);
		}

		internal static void Wake(GameObject o)
		{
			foreach (var s in o.GetComponents<MonoBehaviour>().Where(s => !s.awoken))
			{
				s.awoken = true;
				s.Call("Awake");
			}
			foreach (Transform child in o.transform) if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
		}

		/// <summary>Runs frames of fixed steps for that much time; game time advances by timeScale.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)MathF.Round(seconds / Step); n > 0; n--) Frame();
		}

		static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			bool Live(MonoBehaviour s) => s && s.gameObject.activeInHierarchy;
			foreach (var s in scripts) if (!s.started && Live(s)) { s.started = true; s.Call("Start"); }
			foreach (var s in scripts) if (s.started && Live(s)) s.Call("Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
				if (invokes.Remove(i)) i.target.Call(i.method);
			foreach (var s in scripts) if (s.started && Live(s)) s.Call("LateUpdate");
			if (pending != null) Load(pending);
		}
	}
}

namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.Advertisements { }
