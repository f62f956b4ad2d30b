using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state: one test at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and plays it with the example's own commands.</summary>
public abstract class Played : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Played()
	{
		Console.SetOut(output);
		Game.Start();
	}

	public void Dispose() { Console.SetOut(console); }

	/// <summary>The game started again from its Menu; PlayerPrefs stay, as they do on a device.</summary>
	protected void Relaunch()
	{
		output.GetStringBuilder().Clear();
		UnityHost.LoadScene("Menu");
	}

	/// <summary>What the game and the stand-ins printed so far.</summary>
	protected string Printed { get { return output.ToString(); } }

	protected static void Play(params string[] commands)
	{
		foreach (var command in commands) Game.Run(command);
	}

	protected static void ToShop() { Play("click PlayButton", "wait 1"); }

	protected static void ToLevel(int chapter, string select, int level)
	{
		Play("click PlayButton", "wait 1", "click next", "wait 1", "click SelectChapter " + chapter, "wait 1", "click " + select + " " + level, "wait 0.1");
	}

	protected static bool Shown(string name) { return UnityHost.Find(name) != null; }

	protected static T Get<T>(string name) { return UnityHost.Find(name).GetComponent<T>(); }
}
