// Stand-in for Unity's engine (UnityEngine.dll), written for the UtopiaGP scripts: time, input, screen,
// application, saved settings and the log. The host (Host.cs) feeds them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		// 60 frames a second, scaled by timeScale.
		public static float deltaTime => Host.FrameSeconds * timeScale;

		public static float time => (float)Host.now;

		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; }

		public TouchPhase phase { get; }

		internal Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
	}

	public static class Input
	{
		internal static readonly HashSet<string> keysDown = new HashSet<string>(), buttonsDown = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static int touchCount => touches.Length;

		public static bool GetKeyDown(string name) => keysDown.Contains(name);

		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	public static class Screen
	{
		public static int width => Host.ScreenWidth;

		public static int height => Host.ScreenHeight;

		public static bool showCursor = true;
	}

	public static class Application
	{
		public static int targetFrameRate;

		// At the end of the frame the scene goes and the host builds the scene of that name.
		public static void LoadLevel(string name) => Host.pendingLevel = name;

		// As Unity does on quitting, the PlayerPrefs are written first.
		public static void Quit()
		{
			PlayerPrefs.Save();
			Host.Quit?.Invoke();
		}
	}

	// Values live in the text file Host.PrefsPath, one "key=value" a line, written by Save.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;
		static string readFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || readFrom != Host.PrefsPath)
				{
					readFrom = Host.PrefsPath;
					values = File.Exists(readFrom)
						? File.ReadAllLines(readFrom).Where(l => l.Contains('=')).ToDictionary(l => l[..l.LastIndexOf('=')], l => l[(l.LastIndexOf('=') + 1)..])
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;

		public static float GetFloat(string key, float defaultValue = 0) =>
			Values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;

		public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

		public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Host.PrefsPath)));
			File.WriteAllLines(Host.PrefsPath, Values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Output.WriteLine(message);

		// Nothing is drawn: there is no renderer.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
