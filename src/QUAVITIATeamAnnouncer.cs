using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using System.Collections.Generic;

/// <summary>
/// Plays the announcer's call of a team name through Master Audio.
/// </summary>
public class QUAVITIATeamAnnouncer : MonoBehaviour {

    public void PlaySound(Teams team)
    {
        string toPlay = GetTeamGroupName(team);

        StartCoroutine(PlayMatchup(toPlay));
    }

    
    /// <summary>
    /// Returns the Master Audio sound group name for a team. A team not listed here gets an empty
    /// string.
    /// </summary>
    public string GetTeamGroupName(Teams team)
    {
        
        string text = string.Empty;

        switch (team)
        {
            case Teams.Alaska:
                text = "teamname_alaska";
                break;
            case Teams.BarakoBull:
                text = "teamname_barakobull";
                break;
            case Teams.Blackwater:
                text = "teamname_blackwater";
                break;
            case Teams.GlobalPort:
                text = "teamname_globalport";
                break;
            case Teams.Kia:
                text = "teamname_kia_carnival";
                break;
            case Teams.Meralco:
                text = "teamname_meralco";
                break;
            case Teams.NLEX:
                text = "teamname_NLEX";
                break;
            case Teams.Purefoods:
                text = "teamname_purefoods";
                break;
            case Teams.RainOrShine:
                text = "teamname_rainorshine";
                break;
            case Teams.SanMiguel:
                text = "teamname_sanmiguel";
                break;
            case Teams.TalkNText:
                text = "teamname_tnt";
                break;
            case Teams.Ginebra:
                text = "teamname_ginebra";
                break;
            case Teams.Gilas1:
                text = "teamname_gilas";
                break;
            case Teams.Gilas2:
                text = "teamname_gilas2";
                break;
            case Teams.Gilas3:
                text = "teamname_gilas3";
                break;
            case Teams.Gilas4:
                text = "teamname_gilas4";
                break;
            case Teams.North2015:
                text = "teamname_allstarsnorth";
                break;
            case Teams.South2015:
                text = "teamname_allstarssouth";
                break;
            case Teams.North2016:
                text = "teamname_allstarsnorth2016";
                break;
            case Teams.South2016:
                text = "teamname_allstarssouth2016";
                break; 
        }

        return text;
    }

    /// <summary>
    /// This coroutine ends only when the clip has finished playing.
    /// </summary>
    IEnumerator PlayMatchup(string teamName)
    {
        yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(teamName));
    }
}
