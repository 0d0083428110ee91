/*
 * Runs the game from the console. Start resets Engine, registers a builder for each scene name,
 * loads Scene_Title and runs one frame. After that, Run turns each input line into an action
 * followed by some frames. Touch commands find an active object by name, take its UIEventTrigger,
 * execute one chosen handler list and then advance one frame. Show prints every active object with
 * the same NAME#n numbering that Find accepts, so a printed name can be typed back. The dragged
 * set is the only state kept from one command to the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The start: registers the four scenes, loads Scene_Title and runs frames on typed commands (see
/// the README). Every figure shown comes from the game's scripts.
/// </summary>
public static class Host
{
	/// <summary>
	/// Holds the triggers dragged since their last press, so that the next release also fires their
	/// onDragEnd.
	/// </summary>
	private static readonly HashSet<UIEventTrigger> dragged = new HashSet<UIEventTrigger>();

	public static void Main()
	{
		Start();
		string line;
		// The loop stops at end of input or on quit, and PlayerPrefs are saved in either case.
		while ((line = Console.ReadLine()) != null && Run(line)) { }
		PlayerPrefs.Save();
	}

	/// <summary>A fresh engine with the scenes registered and Scene_Title loaded.</summary>
	public static void Start()
	{
		Engine.Reset();
		dragged.Clear();
		// Every start assumes a reachable network and ads that finish; the network and ad commands
		// change these values.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Advertisement.result = ShowResult.Finished;
		Engine.sceneBuilders["Scene_Title"] = TitleScene.Create;
		Engine.sceneBuilders["Scene_Main"] = MainScene.Create;
		Engine.sceneBuilders["Scene_Avatar"] = AvatarScene.Create;
		Engine.sceneBuilders["Scene_Result"] = ResultScene.Create;
		Engine.LoadScene("Scene_Title");
		// One frame runs so that the title scene's Start methods have run before the first
		// command.
		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	/// <summary>Runs one command; false on quit.</summary>
	public static bool Run(string line)
	{
		// The line splits into at most two parts, the command and the rest, so an argument may
		// contain spaces.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click": Fire(arg, t => t.onClick); break;
			case "press": Fire(arg, t => { dragged.Remove(t); return t.onPress; }); break;
			case "drag": Fire(arg, t => { dragged.Add(t); return t.onDrag; }); break;
			case "release":
				// A release after a drag runs onRelease and then onDragEnd; a release with no drag
				// runs only onRelease.
				Fire(arg, t => dragged.Remove(t) ? t.onRelease.Concat(t.onDragEnd).ToList() : t.onRelease);
				break;
			case "tap": Input.Tap(); Frames(2); break;
			// Seconds are turned into frames at 60 a second and rounded, so "wait 0.5" runs 30
			// frames.
			case "wait": Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameStep)); break;
			case "pause":
			case "resume":
				foreach (GameObject go in Engine.sceneObjects) go.SendMessage("OnApplicationPause", words[0] == "pause");
				Frames(1);
				break;
			case "scene": Engine.LoadScene(arg); Frames(1); break;
			case "show": Show(); break;
			case "network":
				Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "ad": Advertisement.result = Enum.Parse<ShowResult>(arg, true); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
		return true;
	}

	/// <summary>An active object by name; NAME#2 is the third of that name.</summary>
	public static GameObject Find(string name)
	{
		string[] parts = name.Split('#');
		// "Lock#2" skips two matches and returns the third. A name with no # gives the first
		// match, no match gives null, and an index that is not a number makes int.Parse throw.
		int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
		return Engine.sceneObjects.Where(go => go.activeInHierarchy && go.name == parts[0]).Skip(index).FirstOrDefault();
	}

	private static void Fire(string name, Func<UIEventTrigger, List<EventDelegate>> handlers)
	{
		UIEventTrigger trigger = Find(name)?.GetComponent<UIEventTrigger>();
		if (trigger == null)
		{
			Console.WriteLine("no active button: " + name);
			return;
		}
		EventDelegate.Execute(handlers(trigger));
		Frames(1);
	}

	/// <summary>The active objects, one a line, with their texts, sprites, positions and sounds playing.</summary>
	public static void Show()
	{
		Dictionary<string, int> seen = new Dictionary<string, int>();
		foreach (GameObject go in Engine.sceneObjects)
		{
			if (!go.activeInHierarchy) continue;
			// The first object of a name gets 0 and prints with no suffix, and the second prints
			// as #1, matching the index Find takes.
			seen[go.name] = seen.TryGetValue(go.name, out int n) ? n + 1 : 0;
			string line = go.name + (seen[go.name] > 0 ? "#" + seen[go.name] : "") + " at " + go.transform.position;
			Vector3 scale = go.transform.localScale;
			// Scale is printed only when x or y differs from 1.
			if (scale.x != 1f || scale.y != 1f) line += " scale " + scale;
			if (go.GetComponent<Text>() is Text text) line += " text \"" + text.text.Replace("\n", "\\n") + "\"";
			if (go.GetComponent<UILabel>() is UILabel label) line += " label \"" + label.text.Replace("\n", "\\n") + "\"";
			if (go.GetComponent<Image>() is Image image)
			{
				line += " image " + image.sprite?.name;
				if (image.color.a < 1f) line += " alpha " + image.color.a.ToString("0.00");
			}
			if (go.GetComponent<RectTransform>() is RectTransform rect) line += " size " + rect.sizeDelta;
			if (go.GetComponent<UISprite>() is UISprite sprite && sprite.enabled) line += " sprite " + sprite.spriteName + " " + sprite.width + "x" + sprite.height;
			if (go.GetComponent<SpriteRenderer>() is SpriteRenderer renderer) line += " sprite " + renderer.sprite?.name;
			if (go.GetComponent<Camera>() is Camera cam) line += " camera size " + cam.orthographicSize.ToString("0.##") + " rect " + cam.rect;
			if (go.GetComponent<AudioSource>() is AudioSource source && source.isPlaying) line += " playing " + source.clip.name;
			Console.WriteLine(line);
		}
	}
}
