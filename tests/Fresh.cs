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

public abstract class Fresh : IDisposable
{
	static readonly Dictionary<FieldInfo, object> firstValues = typeof(GameSetup).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	protected readonly string prefs = Path.GetTempFileName();
	protected readonly StringWriter printed = new StringWriter();

	protected Fresh()
	{
		foreach (var (field, value) in firstValues)
			field.SetValue(null, value is Array array ? array.Clone() : value);
		Host.Output = printed;
		Game.Start(prefs);
	}

	public void Dispose() => File.Delete(prefs);

	// Types each command as the player would at the example's prompt.
	protected static void Type(params string[] commands)
	{
		foreach (string command in commands) Game.Command(command);
	}

	protected static T Script<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();

	protected static string Shown(string objectName) =>
		Game.Show().Split('\n').FirstOrDefault(line => line.StartsWith(objectName + " (")) ?? "";
}
