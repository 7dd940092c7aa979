/*
 * Rebuilds the eliminations standings each time Initialize runs. It records the finished match,
 * destroys the previous roster items, then instantiates one page per team under the scroll snap's
 * container, most wins first. The play button and the enemy's name show only while the round is
 * still in progress.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The eliminations panel: records the last match (EliminationSimulator on the same object), lists
/// the standings as roster items (pages of the scroll snap) and names this round's enemy.
/// </summary>
public class EliminationScreen : MonoBehaviour
{
    public UIScrollSnap scrollSnap;
    public GameObject rosterItemPrefab;
    public Text enemyText;
    public GameObject playButton;

    private List<GameObject> rosterItems = new List<GameObject>();

    public void Initialize()
    {
        // Recording comes before the standings are read, so the list already reflects the result.
        GetComponent<EliminationSimulator>().RecordMatch();
        // Without clearing, each call would add a second set of pages.
        ClearRosterItems();

        ConferenceData conferenceData = CampaignManager.instance.GetCurrentConferenceData();
        Elimination elimination = conferenceData.elimination;
        // OrderByDescending is stable, so teams tied on wins keep their stored order.
        foreach (EliminationTeam elimTeam in elimination.elimTeams.OrderByDescending(t => t.wins))
        {
            GameObject item = Instantiate(rosterItemPrefab, scrollSnap.ScreensContainer) as GameObject;
            item.name = elimTeam.team.ToString();
            item.SetActive(true);
            // The label reads display name, two spaces, then wins-losses, e.g. "  3-1" after the
            // name.
            item.GetComponentInChildren<Text>(true).text = TeamConfig.instance.GetTeam(elimTeam.team).displayName + "  " + elimTeam.wins + "-" + elimTeam.lose;
            rosterItems.Add(item);
        }

        bool inProgress = elimination.status == ElimRoundProgress.InProgress;
        playButton.SetActive(inProgress);
        enemyText.text = inProgress ? TeamConfig.instance.GetTeam(GetComponent<EliminationSimulator>().EnemyThisRound).displayName : "";
    }

    public void ReInitScrollSnap()
    {
        // Initialize never calls this, so the snap picks up new pages only when this runs.
        scrollSnap.Init();
    }

    public void ClearRosterItems()
    {
        foreach (GameObject item in rosterItems)
        {
            // DestroyImmediate removes the old pages at once rather than at frame end.
            DestroyImmediate(item);
        }
        rosterItems.Clear();
    }
}
