using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's part: builds each scene when the game loads it, loads the splash and runs the frames.
public static class Program
{
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 8f;
		GameScenes.Install();
		SceneManager.LoadScene("splash");
		EngineLoop.Run(seconds);
		Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
	}
}
