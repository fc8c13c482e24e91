// The headless player: starts the game at "Main Menu", runs its frames and reads the player's input from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Maps a GUITexture object's name to the touch finger id used for it. Ids are handed out in
	/// order of first hold, so the first name gets 0 and the next gets 1. A name keeps its id until
	/// Start clears the map.
	/// </summary>
	static readonly Dictionary<string, int> fingers = new Dictionary<string, int>();

	public static bool Quitted { get; private set; }

	public static void Main()
	{
		// DoNotVerify builds the path even if the local application data folder does not exist
		// yet.
		Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "UtopiaGP", "PlayerPrefs.txt"));
		string line;
		// The loop ends when the game quits by itself, when standard input runs out, or on a line
		// reading quit (surrounding spaces ignored).
		while (!Quitted && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Command(line);
		// Quitting through input goes through the same Host.Quit hook, which prints quit; the
		// check keeps that from happening twice.
		if (!Quitted) Application.Quit();
	}

	// An 800 x 480 screen, the settings in prefsPath, and "Main Menu".
	public static void Start(string prefsPath)
	{
		// Reset comes first; it drops the loaded prefs so they are read again from the PrefsPath
		// set below.
		Host.Reset();
		Host.ScreenWidth = 800;
		Host.ScreenHeight = 480;
		Host.PrefsPath = prefsPath;
		Host.LevelLoader = name => { Host.Output.WriteLine("level: " + name); Scenes.Build(name); };
		Host.Quit = () => { Host.Output.WriteLine("quit"); Quitted = true; };
		Quitted = false;
		fingers.Clear();
		Host.LoadLevel("Main Menu");
	}

	public static void Command(string line)
	{
		// The line splits into at most two words, the command and the rest, so a name containing
		// spaces reaches the argument whole.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words.Length > 0 ? words[0] : "")
		{
			// Seconds are parsed with a dot decimal whatever the locale, and Host.Run rounds them
			// to whole 1/60 s frames, so "wait 0.5" runs 30 frames. An unparsable number falls
			// through to default and prints the help.
			case "wait" when float.TryParse(argument, CultureInfo.InvariantCulture, out float seconds): Host.Run(seconds); break;
			// A pressed key or button is down for the next frame only, so exactly one frame is
			// stepped.
			case "key": Host.PressKey(argument); Host.Step(); break;
			case "button": Host.PressButton(argument); Host.Step(); break;
			// The name is everything before the last space, so it may hold spaces: "Horizontal -1"
			// gives space 10, name "Horizontal", value -1. No step is taken because an axis stays
			// set.
			case "axis" when argument.LastIndexOf(' ') is int space && space > 0 && float.TryParse(argument[(space + 1)..], CultureInfo.InvariantCulture, out float value):
				Host.SetAxis(argument[..space], value);
				break;
			// The release happens only if the hold found the object, giving one Began frame and
			// then one Ended frame.
			case "tap": if (Hold(argument)) Release(argument); break;
			case "hold": Hold(argument); break;
			case "release": Release(argument); break;
			case "show": Host.Output.Write(Show()); break;
			case "": break;
			default: Host.Output.WriteLine("commands: wait S, key NAME, button NAME, axis NAME V, tap NAME, hold NAME, release NAME, show, quit"); break;
		}
	}

	// A finger on the centre of the GUITexture of that name, Began for one frame and Stationary after.
	static bool Hold(string name)
	{
		// This takes the first active object of that name that has a GUITexture.
		GUITexture button = Host.Objects.Where(o => o.active && o.name == name).Select(o => o.guiTexture).FirstOrDefault(g => g != null);
		if (button == null)
		{
			Host.Output.WriteLine("no " + name + " on screen");
			return false;
		}
		if (!fingers.ContainsKey(name)) fingers[name] = fingers.Count;
		// The GUITexture position is a fraction of the screen, so the centre in pixels is x·width
		// + inset.x + inset.width/2. For example, x 0.5 with inset x −50 and width 100 on the
		// 800-pixel screen gives 400.
		Host.TouchDown(fingers[name], new Vector2(
			button.transform.position.x * Screen.width + button.pixelInset.x + button.pixelInset.width / 2,
			button.transform.position.y * Screen.height + button.pixelInset.y + button.pixelInset.height / 2));
		Host.Step();
		return true;
	}

	static void Release(string name)
	{
		// An unknown name is ignored. The map entry is kept, so the same id is reused at the next
		// hold.
		if (!fingers.ContainsKey(name)) return;
		Host.TouchUp(fingers[name]);
		Host.Step();
	}

	// The time and level, then each active object's text, enabled GUITexture, texture on its renderer and playing sound.
	public static string Show()
	{
		var screen = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "time {0:F2}  level {1}\n", Time.time, Host.LoadedLevel));
		// Only active objects are listed, and then only those with at least one of the parts
		// below.
		foreach (GameObject o in Host.Objects.Where(o => o.active))
		{
			var parts = new List<string>();
			GUIText text = o.GetComponent<GUIText>();
			if (text != null) parts.Add("text \"" + text.text.Replace("\n", " ") + "\"");
			if (o.guiTexture != null && o.guiTexture.enabled) parts.Add("texture " + (o.guiTexture.texture?.name ?? "none"));
			if (o.renderer?.material.mainTexture != null) parts.Add("renderer " + o.renderer.material.mainTexture.name);
			if (o.audio != null && o.audio.isPlaying) parts.Add("audio " + (o.audio.clip?.name ?? "none"));
			if (parts.Count > 0) screen.Append(o.name + " " + o.transform.position + ": " + string.Join(", ", parts) + "\n");
		}
		return screen.ToString();
	}
}
