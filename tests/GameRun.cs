// Test helper: one run of the game as the start runs it (same scenes, same typed commands), in a
// fresh save folder or a given one, with the game's statics as a new process would have them.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun
{
	public readonly StringWriter Output = new StringWriter();
	public readonly Commands Commands;
	public readonly string SaveFolder;

	GameRun(string saveFolder)
	{
		SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory("game-test-").FullName;
		Host.Reset();
		ResetStatics(typeof(GameData).Assembly);
		PreviewLabs.PlayerPrefs.folder = SaveFolder;
		Host.log = Output.WriteLine;
		Host.onLevelLoaded = null;
		Commands = new Commands(Output);
		SceneBuilder.Register();
		Host.LoadLevel(0);
		Commands.Launch();
	}

	/// <summary>Starts the game (scene 0, through the launch wait); a save folder from an earlier run is read back.</summary>
	public static GameRun Launch(string saveFolder = null)
	{
		return new GameRun(saveFolder);
	}

	/// <summary>Runs typed commands and returns all they printed, the game's log included.</summary>
	public string Run(params string[] lines)
	{
		int start = Output.GetStringBuilder().Length;
		foreach (string line in lines) Commands.Run(line);
		return Output.ToString().Substring(start);
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = Host.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	static System.Collections.Generic.Dictionary<FieldInfo, object> initial;

	/// <summary>Every static field of the game back to its value before the first run, as in a new process.</summary>
	static void ResetStatics(Assembly game)
	{
		if (initial == null)
		{
			initial = new System.Collections.Generic.Dictionary<FieldInfo, object>();
			foreach (Type type in game.GetTypes())
				if (!type.IsGenericTypeDefinition)
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null), game, 0);
		}
		foreach (var pair in initial) pair.Key.SetValue(null, Copy(pair.Value, game, 0));
	}

	/// <summary>A copy that shares nothing mutable of the game's: arrays, collections and the game's plain objects are copied.</summary>
	static object Copy(object value, Assembly game, int depth)
	{
		if (value == null || depth > 6 || value is string || value is Delegate || value is UnityEngine.Object) return value;
		Type t = value.GetType();
		if (t.IsPrimitive || t.IsEnum || t.IsValueType && t.Assembly != game) return value;
		Array array = value as Array;
		if (array != null)
		{
			Array copy = (Array)array.Clone();
			int[] at = new int[array.Rank];
			for (int n = 0; n < array.Length; n++)
			{
				for (int r = array.Rank - 1, rest = n; r >= 0; rest /= array.GetLength(r), r--) at[r] = rest % array.GetLength(r);
				copy.SetValue(Copy(array.GetValue(at), game, depth + 1), at);
			}
			return copy;
		}
		if (value is System.Collections.ICollection) return Activator.CreateInstance(t, value);
		if (t.Assembly != game) return value;
		object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
		for (Type c = t; c != null && c.Assembly == game; c = c.BaseType)
			foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				f.SetValue(clone, Copy(f.GetValue(value), game, depth + 1));
		return clone;
	}
}
