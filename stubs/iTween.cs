// Stand-in for iTween: moves, scales or rotates an object in a straight line towards the axes a
// tween names, on scaled time, then sends its "oncomplete" message. Every easing is linear.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Launch adds one component per tween; its Update waits out the delay, fixes the endpoints on its
/// first running frame, then moves a share each frame until done.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBounce, easeOutElastic, easeInOutQuad }
	public enum LoopType { pingPong }

	string kind;
	Hashtable args;
	Vector3 from, to;
	float waited, clock, time = -1f;

	/// <summary>Argument names match whatever their case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "position", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotation", args);

	/// <summary>A new tween of the same kind replaces the running one, unless its arguments are the very same.</summary>
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween running = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind);
		if (running != null) {
			if (running.args.Count == args.Count && args.Keys.Cast<object>().All(key => Equals(running.args[key], args[key]))) {
				return;
			}
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Number(string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0f;

	Vector3 Value
	{
		get => kind == "position" ? transform.position : kind == "scale" ? transform.localScale : transform.rotation.eulerAngles;
		set {
			if (kind == "position") transform.position = value;
			else if (kind == "scale") transform.localScale = value;
			else transform.rotation = Quaternion.Euler(value.x, value.y, value.z);
		}
	}

	void Update()
	{
		if ((waited += Time.deltaTime) < Number("delay")) {
			return;
		}
		if (time < 0) {
			from = to = Value;
			if (args.ContainsKey("x")) to.x = Number("x");
			if (args.ContainsKey("y")) to.y = Number("y");
			if (args.ContainsKey("z")) to.z = Number("z");
			float distance = (float)Math.Sqrt(Math.Pow(to.x - from.x, 2) + Math.Pow(to.y - from.y, 2) + Math.Pow(to.z - from.z, 2));
			// Without time or speed this divides by zero, so the tween stays put or ends at once;
			// iTween defaults to one second.
			time = args.ContainsKey("time") ? Number("time") : distance / Number("speed");
		} else {
			clock += Time.deltaTime;
		}
		float share = time > 0 ? Math.Min(clock / time, 1f) : 1f;
		Value = new Vector3(from.x + (to.x - from.x) * share, from.y + (to.y - from.y) * share, from.z + (to.z - from.z) * share);
		if (share < 1f) {
			return;
		}
		if (args.ContainsKey("looptype")) {
			(from, to) = (to, from);
			clock = 0f;
			return;
		}
		Destroy(this);
		if (args["oncomplete"] is string message) {
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
		}
	}
}
