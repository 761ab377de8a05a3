// The engine host's part for this game: it builds each scene in code from the objects that the
// scripts' fields name, runs the frames, and plays a player's commands read from standard input.
using System;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Printed once at startup, again for any unknown command, and whenever a command's number or
	/// argument can't be read.
	/// </summary>
	const string Help = "Commands: call NAME [N], wait S, aim TAG, set KEY N, show";

	public static void Main()
	{
		Console.WriteLine(Help);
		Start();
		// Each line from standard input is played in turn until ReadLine returns null at end of
		// input.
		for (string line; (line = Console.ReadLine()) != null; ) Do(line);
	}

	/// <summary>A new run: nothing stored. "MainMenu" opens at the first command that isn't a set, so a saved game can be set first.</summary>
	public static void Start()
	{
		// Reset clears objects, pending Invokes, stored values, time scale and quality, so the
		// builders below are registered into a fresh run.
		Engine.Reset();
		Engine.scenes["MainMenu"] = MainMenuScene;
		// Selection takes a dynamic script so both selection scripts can share it. Here ten
		// buttons are built; the "LevelSelection 1" scene builds five for LevelSelection2, which
		// caps its unlocked count at 5.
		Engine.scenes["LevelSelection"] = () => Selection(Make("LevelSelection").AddComponent<LevelSelection>(), 10);
		Engine.scenes["GamePlay"] = () => GamePlay(false);
		Engine.scenes["LevelSelection 1"] = () => Selection(Make("LevelSelection2").AddComponent<LevelSelection2>(), 5);
		Engine.scenes["GamePlayHospital"] = () => GamePlay(true);
	}

	public static void Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// The menu opens lazily, so values stored by earlier set commands are already in
		// PlayerPrefs when its scripts' Start runs during Load.
		if (words[0] != "set" && Engine.scene == null) Engine.Load("MainMenu");
		try
		{
			switch (words[0])
			{
				case "call":
					// Every extra word is parsed as an int and boxed. Engine.Call matches a method
					// by name and argument count, so "call OnLevelSelect 3" reaches
					// OnLevelSelect(3). The frame that follows applies any scene load the call
					// requested.
					if (!Engine.Call(words[1], words.Skip(2).Select(n => (object)int.Parse(n)).ToArray())) Console.WriteLine("No script here has " + words[1]);
					Engine.Frame();
					break;
				case "wait":
					// Seconds become frames at frameTime 0.1: "wait 3" runs 30 frames, "wait 0.04"
					// runs none. Engine time grows by frameTime times timeScale, so with timeScale
					// 0 an Invoke never comes due.
					for (int frames = (int)Math.Round(float.Parse(words[1]) / Engine.frameTime); frames > 0; frames--) Engine.Frame();
					break;
				case "aim":
					Aim(words[1]);
					Engine.Frame();
					break;
				case "set":
					// A set runs no frame, so it only changes what later reads of PlayerPrefs see.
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
		// Objects under an inactive parent are skipped, and the tag is omitted when it is
		// "Untagged".
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
			Console.WriteLine("  " + o.name + (o.tag == "Untagged" ? "" : " [" + o.tag + "]") + string.Concat(o.components.Select(State)));
	}

	/// <summary>Turns the object that carries RayCast to face the nearest solid active object with the tag.</summary>
	static void Aim(string tag)
	{
		// The camera carrying RayCast is a child of the hidden Player, so aiming finds nothing
		// until Player is shown.
		var eye = Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<RayCast>() != null)?.transform;
		var target = eye == null ? null : Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag && o.GetComponent<Collider>() != null)
			.OrderBy(o => (o.transform.position - eye.position).magnitude).FirstOrDefault();
		if (target == null) Console.WriteLine("Nothing tagged " + tag + " to aim at");
		else eye.rotation = Quaternion.LookRotation(target.transform.position - eye.position);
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

	/// <summary>
	/// A hidden object still joins Engine.objects; it just counts as inactive, as do its children.
	/// </summary>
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

	/// <summary>Each level button with its lock as child 0, shown; Loading hidden.</summary>
	static void Selection(dynamic selection, int levels)
	{
		var buttons = new GameObject[levels];
		// Each button is stored before its lock is made as its child, so child 0 is the lock. For
		// example, Level1 sits at buttons[0] with lock1 under it.
		for (int n = 1; n <= levels; n++) Make("lock" + n, true, buttons[n - 1] = Make("Level" + n));
		selection.Level = buttons;
		selection.Loading = Make("Loading", false);
		selection.audiosource = Sound("audiosource");
	}

	/// <summary>
	/// GameManager with its levels, hidden, each holding its cutscene object as child 0 and, within 10
	/// units of the camera, what is played there; the Player, hidden, carries the camera with RayCast.
	/// </summary>
	static void GamePlay(bool hospital)
	{
		var game = Make("GameManager").AddComponent<GameManager>();
		game.Levels = new GameObject[hospital ? 5 : 10];
		for (int n = 1; n <= game.Levels.Length; n++)
		{
			var level = game.Levels[n - 1] = Make("Levels" + n, false);
			// The cutscene is created first so that it becomes child 0, which CutSceneCam reads
			// from level 1.
			Make("cutscene" + n, true, level);
			if (hospital)
			{
				Door(level, "finaldoor", "f");
				Solid("CompleteDoor", "CompleteDoor", level, 2);
				continue;
			}
			// Only levels 1 to 5 get doors, and the names are offset by one: level 3 gets
			// simpledoor2 and d2.
			if (n <= 5) Door(level, n == 1 ? "simpledoor" : "simpledoor" + (n - 1), n == 1 ? "d" : "d" + (n - 1));
			Solid("wall", "Untagged", level, 2);
			Solid("goal", "Complete", level, 3);
			// Level n holds n keys at places 4 through 3+n. For level 10 that is places 4 to 13.
			for (int k = 1; k <= n; k++) Solid("key" + k, "Key", level, 3 + k);
		}
		// This key has no level parent, so it stays active throughout the scene, on a circle of
		// radius 20 instead of 5.
		Solid("far key", "Key", null, 14.5f, 20);
		game.CutSceneCam = new[] { game.Levels[0].transform.GetChild(0).gameObject };
		game.Objective = Make("Objective", false);
		for (int n = 1; n <= 10; n++) Make("Objective" + n, false, game.Objective);
		game.keycount = Make("keycount");
		for (int n = 0; n <= 10; n++) Make("keycount" + n, false, game.keycount);
		game.HintImg = Make("HintImg", false);
		game.controlls = Make("controlls", false);
		game.Plusmark = Make("Plusmark", false);
		game.Player = Make("Player", false);
		var eye = Make("camera", true, game.Player).AddComponent<RayCast>();
		eye.crossair = Make("crossair").AddComponent<UnityEngine.UI.Image>();
		eye.Hand = Make("Hand", false);
		eye.keyscount = Make("keyscount").AddComponent<UnityEngine.UI.Text>();
		eye.dropn = Sound("dropn", false);
		eye.dropn.AddComponent<Animator>().enabled = false;
		// Each start point at (n,0,-n) looks along (-n,0,n), so it faces the origin, the centre of
		// the circle Solid uses.
		game.Level_start_point = new GameObject[4];
		for (int n = 1; n <= 4; n++)
		{
			var start = (game.Level_start_point[n - 1] = Make("Level_start_point" + n)).transform;
			start.position = new Vector3(n, 0, -n);
			start.rotation = Quaternion.LookRotation(new Vector3(-n, 0, n));
		}
		game.Pause_Dialouge_Box = Make("Pause_Dialouge_Box", false);
		game.Level_Complete_Dialogbox = Make("Level_Complete_Dialogbox", false);
		game.Level_Fail = Make("Level_Fail", false);
		game.audiosource = new[] { Sound("audiosource1"), Sound("audiosource2") };
		// The tag lets the game find this object with FindGameObjectWithTag; its audio starts off.
		Sound("dooraudio", false).tag = "dooraudio";
	}

	static void Door(GameObject level, string door, string leaf)
	{
		Solid(door, door, level, 0).AddComponent<Animation>();
		Solid(leaf, leaf, level, 1).AddComponent<Animation>();
	}

	/// <summary>A tagged object with a collider, at its place on a circle around the camera.</summary>
	static GameObject Solid(string name, string tag, GameObject level, float place, float distance = 5)
	{
		var o = Make(name, true, level);
		o.tag = tag;
		o.AddComponent<Collider>();
		// The place is scaled by 0.4 radians around the circle. Place 0 lands at (0,0,5), and
		// place 2 at about (3.59,0,3.48).
		o.transform.position = new Vector3(distance * MathF.Sin(place * 0.4f), 0, distance * MathF.Cos(place * 0.4f));
		return o;
	}
}
