using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: what Unity's player does when the built game is launched.
public static class Program {
	public static int Main(string[] args){
		Game.Start(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save"));
		Commands commands = new Commands();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null){
			if (!commands.Run(line)){
				break;
			}
		}
		return 0;
	}
}

// Starts a fresh world the way the player does; the tests use it too.
public static class Game {
	public static void Start(string dataPath, string scene = "Intro"){
		Engine.Reset();
		Directory.CreateDirectory(dataPath);
		Application.persistentDataPath = dataPath;
		Settings.Apply();
		IntroScene.Register();
		MainScene.Register();
		Prefabs.RegisterAll();
		SceneManager.LoadScene(scene);
		// Builds the scene at the end of this frame and sends Awake/OnEnable; Start comes next frame.
		Engine.Frame();
	}
}

// The keyboard and the screen: runs one command line at a time and prints what the player reads.
public class Commands {
	// A label's new text is printed once it stays the same this long (so typed-out text is printed
	// whole), and in any case at the end of each command.
	public const int SettleFrames = 30;

	public Action<string> output = Console.WriteLine;
	Dictionary<object, string> shown = new Dictionary<object, string>();
	Dictionary<object, string> seen = new Dictionary<object, string>();
	Dictionary<object, int> seenAt = new Dictionary<object, int>();

	// Runs the command; false when it ends the game (quit, or Application.Quit called).
	public bool Run(string line){
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0){
			return true;
		}
		string command = w[0], name = null;
		int frames = 1;
		float value = 0f;
		try {
			switch (command){
			case "press":
				name = Name(w, 1);
				break;
			case "hold":
				frames = int.Parse(w[1]);
				name = Name(w, 2);
				break;
			case "axis":
				value = float.Parse(w[1], CultureInfo.InvariantCulture);
				frames = int.Parse(w[2]);
				name = Name(w, 3);
				if (Array.IndexOf(Settings.Axes, name) < 0){
					throw new ArgumentException(name + " is not an axis");
				}
				break;
			case "down":
			case "up":
				name = Name(w, 1);
				break;
			case "wait":
				frames = int.Parse(w[1]);
				break;
			case "quit":
				return false;
			default:
				output("unknown command: " + line);
				return true;
			}
			if (name != null && Key(name) == KeyCode.None){
				Input.GetButton(name);
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException){
			output("bad command: " + line + " (" + e.Message.Split('\n')[0] + ")");
			return true;
		}
		if (command == "axis"){
			Input.SetAxis(name, value);
			Frames(frames);
			Input.SetAxis(name, 0f);
			Frames(1);
		} else if (command == "down" || command == "up"){
			// A key kept held while other commands run (a chord: run while walking, guard while tapping).
			Hold(name, command == "down");
		} else if (name != null){
			Hold(name, true);
			Frames(frames);
			Hold(name, false);
			Frames(1);
		} else {
			Frames(frames);
		}
		Show(true);
		return !Engine.quitRequested;
	}

	// A name that is a key code (Escape, Return) is a key, any other a button.
	static KeyCode Key(string name){
		KeyCode key;
		return Array.IndexOf(Enum.GetNames(typeof(KeyCode)), name) >= 0 && Enum.TryParse(name, out key) ? key : KeyCode.None;
	}

	static void Hold(string name, bool held){
		if (Key(name) != KeyCode.None){
			Input.SetKey(Key(name), held);
		} else {
			Input.SetButton(name, held);
		}
	}

	static string Name(string[] w, int from){
		if (from >= w.Length){
			throw new FormatException("missing name");
		}
		return string.Join(" ", w, from, w.Length - from);
	}

	public void Frames(int n){
		for (int i = 0; i < n && !Engine.quitRequested; i++){
			Engine.Frame();
			Show(false);
		}
	}

	// Prints each visible label whose text is new, and "> " with the label of the selected (flashing)
	// menu button when the selection changes. What goes out of sight is forgotten, so it is printed
	// again when it shows up again.
	public void Show(bool now){
		List<KeyValuePair<object, string>> items = new List<KeyValuePair<object, string>>();
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>()){
			if (label.isVisible && label.text.Trim().Length > 0){
				items.Add(new KeyValuePair<object, string>(label, label.text));
			}
		}
		foreach (FlashButton flash in UnityEngine.Object.FindObjectsOfType<FlashButton>()){
			UILabel label = flash.GetComponentInChildren<UILabel>();
			if (flash.enabled && label != null && label.isVisible){
				items.Add(new KeyValuePair<object, string>(flash, "> " + label.text));
			}
		}
		HashSet<object> visible = new HashSet<object>();
		foreach (KeyValuePair<object, string> item in items){
			visible.Add(item.Key);
			string old;
			if (shown.TryGetValue(item.Key, out old) && old == item.Value){
				continue;
			}
			if (!seen.TryGetValue(item.Key, out old) || old != item.Value){
				seen[item.Key] = item.Value;
				seenAt[item.Key] = Engine.frameCount;
			}
			if (now || Engine.frameCount - seenAt[item.Key] >= SettleFrames){
				shown[item.Key] = item.Value;
				output(item.Value);
			}
		}
		foreach (object key in new List<object>(seen.Keys)){
			if (!visible.Contains(key)){
				shown.Remove(key);
				seen.Remove(key);
				seenAt.Remove(key);
			}
		}
	}
}
