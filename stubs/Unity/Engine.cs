// Stand-in for the Unity engine (UnityEngine), which can't be had here: plain objects, components
// and the engine services that the game's scripts call, with no rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static void Destroy(Object target)
		{
			// Takes effect at once: the object compares equal to null and leaves the scene
			// straight away, whereas Unity waits until the current frame's Update loop is over.
			target.destroyed = true;
			if (target is GameObject gameObject) {
				SceneManager.objects.Remove(gameObject);
				gameObject.components.ForEach(component => component.destroyed = true);
			} else if (target is Component component) {
				component.gameObject.components.Remove(component);
			}
		}

		/// <summary>
		/// Casts to GameObject, so passing a component throws here, whereas Unity keeps that
		/// component's whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		// As in Unity, a destroyed object compares equal to null.
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || IsNull(a) && IsNull(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// Only sets the flag, unlike Unity: no OnEnable or OnDisable is called, and the object's
		/// coroutines are merely skipped while it is inactive, where Unity would stop them.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				received |= SceneManager.Send(behaviour, methodName, value);
			}
			if (!received) {
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name => gameObject.name;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, body = routine };
			if (coroutine.Next()) {
				SceneManager.coroutines.Add(coroutine);
			}
		}

		public static void print(object message) => Debug.Log(message);
	}

	class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal float wait;

		internal bool Next()
		{
			bool more = body.MoveNext();
			wait = body.Current is WaitForSeconds delay ? delay.seconds : 0;
			return more;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Rotate(Vector3 eulers)
		{
			Vector3 angles = rotation.eulerAngles;
			rotation = Quaternion.Euler(angles.x + eulers.x, angles.y + eulers.y, angles.z + eulers.z);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		/// <summary>
		/// Keeps the angles as given, so a z of -5 reads back as -5, while Unity's eulerAngles
		/// returns them in the 0 to 360 range.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject gameObject) => this.gameObject = gameObject;
	}

	/// <summary>Kept in a file beside the program, so each program (the start, the tests) has its own.</summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void LoadLevel(string name) => SceneManager.pending = name;

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			SceneManager.quitting = true;
		}

		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>The key held during the current frame; the engine lets go of it when the frame ends.</summary>
		public static KeyCode? heldKey;
		public static bool GetKey(KeyCode key) => heldKey == key;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float Max(float a, float b) => Math.Max(a, b);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}
}
