/*
 * Holds the halftime and final panel's UI references, home and away side by side: logos, MVP
 * portraits, names, total and per-quarter scores, and each MVP's stat line. It has no behaviour of
 * its own. HalftimeLogo and FinalLogo are separate objects for the two headings.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The halftime and final panel; QuarterScreen fills every slot. Quarter score lists run from
/// quarter 1 at index 0.
/// </summary>
public class HalfTimeFinalRecap : MonoBehaviour
{
    public Image homeLogo;
    public Image awayLogo;
    public Image homeMVP;
    public Image awayMVP;

    public Text homeScore;
    public Text awayScore;
    public Text homeName;
    public Text awayName;
    public Text homeTotalScore;
    public Text awayTotalScore;
    public Text[] homeQuarterScores;
    public Text[] awayQuarterScores;

    public GameObject HalftimeLogo;
    public GameObject FinalLogo;

    public Text homePlayerName;
    public Text homeFGs;
    public Text home3pts;
    public Text homeDunks;
    public Text homePTS;
    public Text homeAssist;
    public Text homeSteal;
    public Text homeBlocks;
    public Text homeRebound;

    public Text awayPlayerName;
    public Text awayFGs;
    public Text away3pts;
    public Text awayDunks;
    public Text awayPTS;
    public Text awayAssist;
    public Text awaySteal;
    public Text awayBlocks;
    public Text awayRebound;
}
