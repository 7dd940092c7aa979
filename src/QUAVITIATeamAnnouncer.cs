/*
 * Plays an announcer clip naming a team. PlaySound maps the Teams value to a MasterAudio sound
 * group name and starts a coroutine that plays that group and waits until it finishes. PlaySound
 * itself returns at once, so only the coroutine waits.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using System.Collections.Generic;

public class QUAVITIATeamAnnouncer : MonoBehaviour {

    public void PlaySound(Teams team)
    {
        string toPlay = GetTeamGroupName(team);

        StartCoroutine(PlayMatchup(toPlay));
    }

    
    /// <summary>
    /// Each listed team has a fixed group name, and two team values never share one; a value with
    /// no case returns the empty string.
    /// </summary>
    public string GetTeamGroupName(Teams team)
    {
        
        string groupName = string.Empty;

        switch (team)
        {
            case Teams.Alaska:
                groupName = "teamname_alaska";
                break;
            case Teams.BarakoBull:
                groupName = "teamname_barakobull";
                break;
            case Teams.Blackwater:
                groupName = "teamname_blackwater";
                break;
            case Teams.GlobalPort:
                groupName = "teamname_globalport";
                break;
            case Teams.Kia:
                groupName = "teamname_kia_carnival";
                break;
            case Teams.Meralco:
                groupName = "teamname_meralco";
                break;
            case Teams.NLEX:
                groupName = "teamname_NLEX";
                break;
            case Teams.Purefoods:
                groupName = "teamname_purefoods";
                break;
            case Teams.RainOrShine:
                groupName = "teamname_rainorshine";
                break;
            case Teams.SanMiguel:
                groupName = "teamname_sanmiguel";
                break;
            case Teams.TalkNText:
                groupName = "teamname_tnt";
                break;
            case Teams.Ginebra:
                groupName = "teamname_ginebra";
                break;
            case Teams.Gilas1:
                groupName = "teamname_gilas";
                break;
            case Teams.Gilas2:
                groupName = "teamname_gilas2";
                break;
            case Teams.Gilas3:
                groupName = "teamname_gilas3";
                break;
            case Teams.Gilas4:
                groupName = "teamname_gilas4";
                break;
            case Teams.North2015:
                groupName = "teamname_allstarsnorth";
                break;
            case Teams.South2015:
                groupName = "teamname_allstarssouth";
                break;
            case Teams.North2016:
                groupName = "teamname_allstarsnorth2016";
                break;
            case Teams.South2016:
                groupName = "teamname_allstarssouth2016";
                break; 
        }

        return groupName;
    }

    /// <summary>
    /// Yielding on the nested MasterAudio coroutine keeps this coroutine running until the sound
    /// finishes. Each PlaySound call starts a separate coroutine, and none of them stops an earlier
    /// one.
    /// </summary>
    IEnumerator PlayMatchup(string teamName)
    {
        yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(teamName));
    }
}
