// The engine host's part for this game: it builds each scene in code from the objects that the
// scripts' fields name, runs the frames, and plays a player's commands read from standard input.
using System;
using System.Linq;
using UnityEngine;

public static partial class Host
{
	const string Help = "Commands: call NAME [N], wait S, aim TAG, set KEY N, show";

	public static void Main()
	{
		Console.WriteLine(Help);
		Start();
		for (string line; (line = Console.ReadLine()) != null; ) Do(line);
	}

	/// <summary>A new run: nothing stored. "MainMenu" opens at the first command that isn't a set, so a saved game can be set first.</summary>
	public static void Start()
	{
		Engine.Reset();
		Engine.scenes["MainMenu"] = MainMenuScene;
	}

	public static void Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] != "set" && Engine.scene == null) Engine.Load("MainMenu");
		try
		{
			switch (words[0])
			{
				case "call":
					if (!Engine.Call(words[1], words.Skip(2).Select(n => (object)int.Parse(n)).ToArray())) Console.WriteLine("No script here has " + words[1]);
					Engine.Frame();
					break;
				case "wait":
					for (int frames = (int)Math.Round(float.Parse(words[1]) / Engine.frameTime); frames > 0; frames--) Engine.Frame();
					break;
				case "set":
					PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine(Help);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine(Help);
		}
	}

	static void Show()
	{
		Console.WriteLine("scene " + Engine.scene + ", timeScale " + Time.timeScale + ", quality " + QualitySettings.GetQualityLevel());
		Console.WriteLine("stored: " + string.Join(" ", PlayerPrefs.ints.Select(p => p.Key + "=" + p.Value)));
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
			Console.WriteLine("  " + o.name + (o.tag == "Untagged" ? "" : " [" + o.tag + "]") + string.Concat(o.components.Select(State)));
	}

	static string State(Component c) => c switch
	{
		AudioSource a => ", audio " + (a.enabled ? "on" : "off"),
		Animator a => ", animator " + (a.enabled ? "on" : "off"),
		Animation a => a.played == null ? "" : ", played " + a.played,
		UnityEngine.UI.Image i => i.color.Equals(Color.red) ? ", red" : ", white",
		UnityEngine.UI.Text t => ", text \"" + t.text + "\"",
		_ => ""
	};

	static GameObject Make(string name, bool active = true, GameObject parent = null)
	{
		var o = new GameObject(name);
		o.SetActive(active);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static GameObject Sound(string name, bool on = true)
	{
		var o = Make(name);
		o.AddComponent<AudioSource>().enabled = on;
		return o;
	}

	/// <summary>Mains shown, modes and SettingDialouge hidden, as a menu scene starts.</summary>
	static void MainMenuScene()
	{
		var menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.SettingDialouge = Make("SettingDialouge", false);
		menu.highquality = Make("highquality", false);
		menu.Mediumquality = Make("Mediumquality", false);
		menu.lowquality = Make("lowquality", false);
		menu.on = Make("on");
		menu.off = Make("off");
		menu.audiosource = Sound("audiosource");
		menu.Mains = Make("Mains");
		menu.modes = Make("modes", false);
		menu.PrivacyDialogue = Make("PrivacyDialogue", false);
	}
}
