// Each test starts the game as a new process would: the scripts' statics as they were first set, an empty scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test shares the game's statics, so tests run one at a time.
/// </summary>
public abstract class Fresh : IDisposable
{
	/// <summary>
	/// Runs each class constructor first, then records every static that can be reset. Constants
	/// and readonly fields are left out because they never change. Open generic types are skipped
	/// because their statics cannot be read.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> firstValues = typeof(GameSetup).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	/// <summary>
	/// A new settings file for each test, so stored options and records never carry over. Dispose
	/// deletes it.
	/// </summary>
	protected readonly string prefs = Path.GetTempFileName();
	protected readonly StringWriter printed = new StringWriter();

	protected Fresh()
	{
		// Set before Restart so that what the start prints is captured too.
		Host.Output = printed;
		Restart();
	}

	// As if the example were started anew on the same settings file.
	protected void Restart()
	{
		foreach (var (field, value) in firstValues)
			field.SetValue(null, value is Array array ? array.Clone() : value);
		Game.Start(prefs);
	}

	public void Dispose() => File.Delete(prefs);

	// Types each command as the player would at the example's prompt.
	protected static void Type(params string[] commands)
	{
		foreach (string command in commands) Game.Command(command);
	}

	protected static void ToMainMenu() => Type("wait 12", "key return", "wait 2");

	// From the main menu to the start of a single race on Hawaii.
	protected static void ToRace()
	{
		ToMainMenu();
		Type("tap SinglePlayer", "wait 2", "tap SingleRace", "wait 2", "tap AcceptButton");
	}

	// Holds the gas and steering so that the player's car laps the ring.
	protected static void DriveLaps(float seconds) => Type("axis GasP1 1", "axis SteeringP1 1", "wait " + seconds);

	protected static T Script<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();

	protected static string Shown(string objectName) =>
		Game.Show().Split('\n').FirstOrDefault(line => line.StartsWith(objectName + " (")) ?? "";
}
