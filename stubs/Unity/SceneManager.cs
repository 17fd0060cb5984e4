// Stand-in for the Unity engine's scene loading and frame loop: scenes are registered by name and
// built by a method, and each frame calls the scripts' messages as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pending;
		public static string sceneName;
		public static bool quitting;

		public static void Register(string name, Action build) => scenes[name] = build;

		/// <summary>Starts the engine afresh: no objects, time running, and the first scene loaded.</summary>
		public static void Boot(string firstScene)
		{
			foreach (GameObject gameObject in objects.ToArray()) {
				Object.Destroy(gameObject);
			}
			coroutines.Clear();
			pending = null;
			quitting = false;
			Time.timeScale = 1f;
			AudioListener.pause = false;
			Load(firstScene);
		}

		static void Load(string name)
		{
			foreach (GameObject gameObject in objects.Where(o => !o.kept).ToArray()) {
				Object.Destroy(gameObject);
			}
			coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
			sceneName = name;
			scenes[name]();
		}

		/// <summary>
		/// One frame of the given length: Awake, Start, the frame's input, Update, coroutines, and
		/// last a scene that Application.LoadLevel asked for.
		/// </summary>
		public static void Frame(float step, Action input = null)
		{
			Time.deltaTime = step * Time.timeScale;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken)) {
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken && !b.started)) {
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			input?.Invoke();
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started)) {
				Send(behaviour, "Update");
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				GameObject owner = coroutine.owner.gameObject;
				if (owner.destroyed || owner.activeSelf && (coroutine.wait -= Time.deltaTime) <= 0 && !coroutine.Next()) {
					coroutines.Remove(coroutine);
				}
			}
			Input.heldKey = null;
			if (pending != null) {
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		/// <summary>The scripts on active objects, each checked again when its turn comes.</summary>
		static IEnumerable<MonoBehaviour> Behaviours() => objects.ToArray()
			.SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())
			.Where(b => !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeSelf);

		/// <summary>Calls a message by name, private methods included; an error is logged, as Unity does.</summary>
		internal static bool Send(MonoBehaviour behaviour, string methodName, object value = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName,
				BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return false;
			}
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length == 1 && value is IConvertible) {
				value = Convert.ChangeType(value, parameters[0].ParameterType);
			}
			try {
				method.Invoke(method.IsStatic ? null : behaviour, parameters.Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
			return true;
		}
	}
}
