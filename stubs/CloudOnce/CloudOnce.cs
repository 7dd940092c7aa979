// Stands in for CloudOnce (Cloud, Cloud.Achievements, Cloud.Storage, the generated Achievements ids): never signed in; sign-in and cloud loads fail.
using System;
using System.Collections.Generic;

namespace CloudOnce
{
	public static class Cloud
	{
		public static event Action OnInitializeComplete;
		public static event Action<bool> OnSignedInChanged;
		public static event Action<bool> OnCloudLoadComplete;

		// Every call made: "Initialize", "SignIn", "Load", "UnlockAchievement <id>".
		public static readonly List<string> Calls = new List<string>();

		public static bool IsSignedIn { get { return false; } }

		public static AchievementsService Achievements { get; } = new AchievementsService();

		/// <summary>
		/// The flags are ignored here. The real Initialize signs in and loads cloud data as they
		/// request.
		/// </summary>
		public static void Initialize(bool cloudSaveEnabled = true, bool autoSignIn = true, bool autoCloudLoad = true)
		{
			Calls.Add("Initialize");
			if (OnInitializeComplete != null) OnInitializeComplete();
		}

		public static void SignIn(bool autoCloudLoad = true, Action<bool> callback = null)
		{
			Calls.Add("SignIn");
			if (callback != null) callback(false);
		}

		public static class Storage
		{
			public static void Load()
			{
				Calls.Add("Load");
				if (OnCloudLoadComplete != null) OnCloudLoadComplete(false);
			}
		}
	}

	public class AchievementsService
	{
		public void UnlockAchievement(string id, Action<bool> onComplete)
		{
			Cloud.Calls.Add("UnlockAchievement " + id);
			if (onComplete != null) onComplete(false);
		}
	}

	public class UnifiedAchievement
	{
		/// <summary>
		/// Empty here and not recorded in Cloud.Calls. The real Unlock unlocks the achievement.
		/// </summary>
		public void Unlock() { }
	}

	public static class Achievements
	{
		public static UnifiedAchievement Campaigning { get; } = new UnifiedAchievement();
		public static UnifiedAchievement WinvsRookie { get; } = new UnifiedAchievement();
		public static UnifiedAchievement WinvsVeteran { get; } = new UnifiedAchievement();
		public static UnifiedAchievement WinvsLegend { get; } = new UnifiedAchievement();
		public static UnifiedAchievement WinvsHardcore { get; } = new UnifiedAchievement();
	}
}
