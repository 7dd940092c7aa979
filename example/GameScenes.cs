using UnityEngine.SceneManagement;

// Builds the objects each scene would hold when the game loads it by name.
public static class GameScenes
{
	public static void Install()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		switch (scene.name)
		{
			case "splash": SplashScene.Build(); break;
			case "ScreenTest": MenuScene.Build(); break;
			case "Test_101": MatchScene.Build(); break;
			case "Championship_scene": ChampionshipScene.Build(); break;
		}
	}
}
