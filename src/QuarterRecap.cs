using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The between-quarters panel; QuarterScreen fills the logos, scores and lineup names.
/// </summary>
public class QuarterRecap : MonoBehaviour
{
    public Image homeLogo;
    public Image awayLogo;
    public Text HomeScore;
    public Text AwayText;
    public Text homePlayer1Text;
    public Text homePlayer2Text;
    public Text awayPlayer1Text;
    public Text awayPlayer2Text;
    public Text quarterText;

    public void UpdateInfo(int quarterJustPlayed)
    {
        quarterText.text = "END OF QUARTER " + quarterJustPlayed;
    }
}
