/*
 * Drives the hosted game from standard input, one command a line. Start resets the host, registers
 * the scene builders and loads Menu at once. Run hands each line's first word to a handler inside
 * UnityHost.Guard, so a bad or unknown command only logs an error, and then advances one frame.
 * Main stops when input ends or Application.Quit sets UnityHost.quit.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the game as Android with the Menu scene, and plays one typed command a line, each
/// followed by one frame.
/// </summary>
public static class Game
{
	public static void Main()
	{
		Start();
		string line;
		while (!UnityHost.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Start()
	{
		UnityHost.Reset();
		Scenes.Register();
		// Must come after Reset, which puts the platform back to LinuxPlayer.
		Application.platform = RuntimePlatform.Android;
		UnityHost.LoadScene("Menu");
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line runs no frame; the split drops repeated spaces, so "wait  2" still has two
		// words.
		if (words.Length == 0) return;
		UnityHost.Guard(() =>
		{
			switch (words[0])
			{
				// Extra words become boxed ints, so "click M 3" calls a method M(int) and "click
				// M" calls a parameterless M.
				case "click": Click(words[1], words.Skip(2).Select(int.Parse).Cast<object>().ToArray()); break;
				case "key": UnityHost.Press(Enum.Parse<KeyCode>(words[1], true)); break;
				case "touch": Touch(Find(words[1])); break;
				case "shoot": Shoot(Find(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
				case "send": Find(words[1]).SendMessage(words[2]); break;
				// Runs round(seconds × 60) frames before the one frame that every command gets, so
				// "wait 1" makes 61 frames.
				case "wait": UnityHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				default: throw new ArgumentException("commands: click METHOD [N], key KEY, touch NAME, shoot NAME DAMAGE, send NAME METHOD, wait SECONDS, show");
			}
		});
		// Runs even when the command threw; a key pressed above counts in this frame and is
		// cleared within it.
		UnityHost.Frame();
	}

	/// <summary>A UI button: the public method of that name on the first active, enabled behaviour that has it.</summary>
	static void Click(string method, object[] arguments)
	{
		var types = arguments.Select(a => a.GetType()).ToArray();
		// Searches only behaviours on objects active in hierarchy, in creation order, for a public
		// method with exactly these parameter types.
		foreach (var behaviour in GameObject.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled))
		{
			var m = behaviour.GetType().GetMethod(method, types);
			if (m == null) continue;
			m.Invoke(behaviour, arguments);
			return;
		}
		throw new ArgumentException("no button calls " + method);
	}

	/// <summary>The player and the object enter each other's trigger.</summary>
	static void Touch(GameObject other)
	{
		var player = Find("Player");
		// The other object's scripts get the player's collider first; a missing collider is passed
		// as null.
		other.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		player.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
	}

	/// <summary>A weapon hit, as the shooter kit deals it.</summary>
	static void Shoot(GameObject target, float damage)
	{
		var blast = target.GetComponent<Blast>();
		var blast2 = target.GetComponent<Blast2>();
		var health = target.GetComponent<CoverShooter.CharacterHealth>();
		// Blast wins over Blast2, and both win over plain health: a target with only
		// CharacterHealth at 100, shot for 30, is left at 70.
		if (blast != null) blast.GetDamage(damage, target);
		else if (blast2 != null) blast2.GetDamage(damage, target);
		else if (health != null) health.Health -= damage;
		else throw new ArgumentException(target.name + " takes no damage");
	}

	static GameObject Find(string name)
	{
		var found = UnityHost.Find(name);
		if (found == null) throw new ArgumentException("no active object " + name);
		return found;
	}

	static void Show()
	{
		Console.WriteLine("scene " + UnityHost.sceneName);
		foreach (var root in UnityHost.objects.Where(o => o.transform.parent == null)) Show(root, "  ");
		Console.WriteLine("prefs " + string.Join(" ", UnityHost.prefs.Select(p => p.Key + "=" + p.Value)));
	}

	static void Show(GameObject shown, string indent)
	{
		// An inactive object is skipped along with all its children.
		if (!shown.activeSelf) return;
		var text = shown.GetComponent<Text>();
		var renderer = shown.GetComponent<Renderer>();
		var texture = renderer != null && renderer.materials != null ? renderer.materials[0].mainTexture : null;
		Console.WriteLine(indent + shown.name + (text != null ? " \"" + text.text + "\"" : "") + (texture != null ? " texture " + texture.name : ""));
		for (int i = 0; i < shown.transform.childCount; i++) Show(shown.transform.GetChild(i).gameObject, indent + "  ");
	}
}
