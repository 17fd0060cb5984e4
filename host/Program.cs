// The start: plays the engine's part. It loads the menu, then reads typed commands, one a line,
// and runs frames of a fixed step until its input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public const float Step = 0.02f;

	static void Main()
	{
		Boot();
		string line;
		while (!SceneManager.quitting && (line = Console.ReadLine()) != null) {
			Do(line);
		}
	}

	public static void Boot()
	{
		Scenes.Register();
		SceneManager.Boot("menu");
		SceneManager.Frame(Step);
	}

	public static void Do(string line)
	{
		Console.WriteLine("> " + line);
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0]) {
		case "send":
			// The object's name may hold spaces: the handler, and a number after it, come last.
			int? number = int.TryParse(words.Last(), out int n) ? n : null;
			string[] target = words.Skip(1).Take(words.Length - (number.HasValue ? 3 : 2)).ToArray();
			string handler = words[words.Length - (number.HasValue ? 2 : 1)];
			Deliver(string.Join(" ", target), o => o.SendMessage(handler, number));
			break;
		case "key":
			SceneManager.Frame(Step, () => Input.heldKey = Enum.Parse<KeyCode>(rest));
			break;
		case "wait":
			for (int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Step); frames > 0 && !SceneManager.quitting; frames--) {
				SceneManager.Frame(Step);
			}
			break;
		case "trigger":
			Deliver(rest, o => Bike().SendMessage("OnTriggerEnter", o.GetComponent<Collider>()));
			break;
		case "collide":
			Deliver(rest, o => Bike().SendMessage("OnCollisionEnter", new Collision(o)));
			break;
		case "look":
			GameObject seen = GameObject.Find(rest);
			Console.WriteLine(seen == null ? "no active object " + rest : Describe(seen));
			break;
		case "status":
			Console.WriteLine("scene " + SceneManager.sceneName + ", timeScale " + Time.timeScale + ", audio paused " + AudioListener.pause
				+ ", Level " + PlayerPrefs.GetInt("Level") + ", levelConditions " + PlayerPrefs.GetInt("levelConditions"));
			break;
		default:
			Console.WriteLine("commands: send OBJECT HANDLER [NUMBER], key Escape, wait SECONDS, trigger OBJECT, collide OBJECT, look OBJECT, status");
			break;
		}
	}

	static GameObject Bike() => GameObject.Find("Police Motorbike");

	/// <summary>Hands the named active object to the event in the next frame, after Start and before Update.</summary>
	static void Deliver(string name, Action<GameObject> input)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) {
			Console.WriteLine("no active object " + name);
		} else {
			SceneManager.Frame(Step, () => input(target));
		}
	}

	static string Describe(GameObject o)
	{
		Transform t = o.transform;
		string text = o.name + ": active, position " + t.position + ", rotation " + t.rotation.eulerAngles + ", scale " + t.localScale;
		Color? colour = o.GetComponent<Image>()?.color ?? o.GetComponent<tk2dSprite>()?.color;
		if (colour.HasValue) text += ", colour " + colour;
		if (o.GetComponent<tk2dTextMesh>() != null) text += ", text " + o.GetComponent<tk2dTextMesh>().text;
		if (o.GetComponent<Rigidbody>() != null) text += ", kinematic " + o.GetComponent<Rigidbody>().isKinematic;
		return text;
	}
}
