using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays typed commands through the example host, as a player would, and reads the scene and what it printed.</summary>
public abstract class Play
{
	protected string printed;

	protected void Run(params string[] commands)
	{
		Host.Start();
		Then(commands);
	}

	protected void Then(params string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (var command in commands) Host.Do(command);
		printed = output.ToString();
	}

	/// <summary>From the menu's mode panel, a level of "house" or "hospital" unlocked, chosen, and 3 seconds later open.</summary>
	protected void Open(string mode, int level)
	{
		Run("set " + (mode == "house" ? "UnlockLevels " : "UnlockLevels2 ") + level, "call onPlay", "call " + mode, "call OnLevelSelect " + level);
		Then("wait 3");
	}

	protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
	protected static bool Shown(string name) => Find(name).activeInHierarchy;
	protected static bool AudioOn(string name) => Find(name).GetComponent<AudioSource>().enabled;
	protected static int Stored(string key) => PlayerPrefs.GetInt(key);
	protected int Count(string line) => printed.Split('\n').Count(l => l.TrimEnd() == line);
}
