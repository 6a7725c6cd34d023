// The start: what Unity's player does for the game. It names the save folder, registers the scenes,
// loads scene 0, runs frames through the launch wait, then takes the player's input as typed commands.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string folder = Path.GetFullPath(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SAVE_FOLDER") ?? "save");
		Directory.CreateDirectory(folder);
		PreviewLabs.PlayerPrefs.folder = folder;
		Console.WriteLine("save folder: " + folder);

		Host.log = Console.WriteLine;
		var commands = new Commands(Console.Out);
		SceneBuilder.Register();
		Host.LoadLevel(0);
		commands.Launch();

		string line;
		while (!commands.Done && !Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			commands.Run(line);
		}
		if (Host.quitRequested) Console.WriteLine("[quit] the game asked to quit");
		return 0;
	}
}
