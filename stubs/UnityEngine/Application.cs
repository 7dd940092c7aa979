// Stands in for Unity's Application, Debug, Screen and SystemInfo: an Android device whose URL opens and quits are recorded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string dataPath;

		/// <summary>Host/test: every URL the game asked to open, in order.</summary>
		public static readonly List<string> openedUrls = new List<string>();
		/// <summary>Host/test: true once the game has called Quit.</summary>
		public static bool quitRequested;

		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>The GAME_DATA_PATH environment variable, else &lt;temp&gt;/basketball-game.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
					dataPath = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "basketball-game") : env;
				}
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
		}

		/// <summary>Host/test: switches the data folder and reloads PlayerPrefs from it.</summary>
		public static void SetPersistentDataPath(string path)
		{
			dataPath = path;
			PlayerPrefs.Reload();
		}

		public static void OpenURL(string url) { openedUrls.Add(url); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			quitRequested = true;
		}

		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Stand-in Android device";
	}
}
