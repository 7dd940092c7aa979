// Stands in for CloudOnce (Cloud, Cloud.Achievements, Cloud.Storage, the generated Achievements ids): never signed in; sign-in and cloud loads fail.
using System;

namespace CloudOnce
{
	public static class Cloud
	{
		public static event Action OnInitializeComplete;
		public static event Action<bool> OnSignedInChanged;
		public static event Action<bool> OnCloudLoadComplete;

		public static bool IsSignedIn { get { return false; } }

		public static AchievementsService Achievements { get; } = new AchievementsService();

		public static void Initialize(bool cloudSaveEnabled = true, bool autoSignIn = true, bool autoCloudLoad = true)
		{
			if (OnInitializeComplete != null) OnInitializeComplete();
		}

		public static void SignIn(bool autoCloudLoad = true, Action<bool> callback = null)
		{
			if (callback != null) callback(false);
		}

		public static class Storage
		{
			public static void Load()
			{
				if (OnCloudLoadComplete != null) OnCloudLoadComplete(false);
			}
		}
	}

	public class AchievementsService
	{
		public void UnlockAchievement(string id, Action<bool> onComplete)
		{
			if (onComplete != null) onComplete(false);
		}
	}

	public class UnifiedAchievement
	{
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
