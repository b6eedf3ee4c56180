using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game: the built game's folder is the install folder (Application.dataPath), the
/// profile is kept in the --save folder (Application.persistentDataPath). After the boot, each line
/// of standard input is one host event; the screen is printed after each.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		int save = Array.IndexOf(args, "--save");
		if (save >= 0 && save + 1 < args.Length) Engine.PersistentDataPath = Path.GetFullPath(args[save + 1]);
		Directory.CreateDirectory(Engine.PersistentDataPath);
		Scenes.Register();
		Host.Boot();
		Console.Write(Host.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Host.Run(line);
			Console.Write(Host.Screen());
		}
	}
}
