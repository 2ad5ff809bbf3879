using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads one scene as the engine would, runs the steps, and after the start and each
/// step prints what changed. Saved values are kept in PlayerPrefs.txt.
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		PlayerPrefs.file = "PlayerPrefs.txt";
		try
		{
			Console.WriteLine(args.FirstOrDefault());
			Scene scene = Scene.Load(args.FirstOrDefault() ?? "");
			scene.Print();
			foreach (string step in args.Skip(1))
			{
				Console.WriteLine("> " + step);
				scene.Run(step);
				scene.Print();
			}
			return 0;
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException)
		{
			Console.Error.WriteLine(e.Message);
			Console.Error.WriteLine(Scene.Usage);
			return 2;
		}
	}
}
