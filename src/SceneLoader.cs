using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by name and carries two flags to the next menu start: showAd (show an
/// interstitial there) and tapToStart (open on the title screen). TitleScreen reads them.
/// </summary>
public static class SceneLoader
{
    public static bool showAd = true;
    public static bool tapToStart = true;

    /// <summary>
    /// Called by the first scene of a fresh start, so the menu opens on the title with its ad.
    /// </summary>
    public static void RegisterFirstScene(string sceneName)
    {
        showAd = true;
        tapToStart = true;
    }

    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
