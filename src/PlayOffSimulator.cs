/*
 * Advances the playoffs by one game whenever Init runs with a match result waiting. The user's
 * bracket gets the real result and every other open bracket in the round gets a coin flip. Once
 * the user's series is decided, he is either out or champion. Otherwise every remaining series is
 * played out by coin flips and the winners are paired into the next round's list. The state is
 * then saved, and the enemy, play button and bracket text are refreshed from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The playoffs panel: records the last match in the user's bracket, simulates one game in every
/// other open bracket of the round, and moves the winners on. A series goes to WinsToAdvance wins;
/// losing one ends the run, winning the finals calls logic.FinalsDone.
/// </summary>
public class PlayOffSimulator : MonoBehaviour
{
    /// <summary>
    /// Series are best of three: the first side to two wins moves on.
    /// </summary>
    const int WinsToAdvance = 2;

    public QUAVITIACampaignController logic;
    public Text bracketText;
    public GameObject playButton;
    public Teams enemyTeam;

    public void Init()
    {
        CampaignManager manager = CampaignManager.instance;
        Playoffs playoffs = manager.GetCurrentConferenceData().playoffs;
        bool isChampion = false;

        if (manager.matchInfo != null && playoffs.status == PlayoffsProgress.InProgress)
        {
            // teamAScore is read as the user's side, and a tie counts as a loss.
            bool userWon = manager.matchInfo.teamAScore > manager.matchInfo.teamBScore;
            // Cleared before processing, so a second Init does not count the same game again.
            manager.matchInfo = null;

            List<RoundBracket> brackets = GetBrackets(playoffs, playoffs.currentRound);
            RoundBracket myBracket = GetMyBracket(playoffs);
            foreach (RoundBracket bracket in brackets)
            {
                if (bracket.status == BracketStatus.OnGoing)
                {
                    // In the user's bracket, teamA wins exactly when userWon matches whether the
                    // user is teamA.
                    AddWin(bracket, bracket == myBracket ? userWon == (bracket.teamA == playoffs.team) : Random.value < 0.5f);
                }
            }

            if (myBracket.status != BracketStatus.OnGoing)
            {
                if (Winner(myBracket) != playoffs.team)
                {
                    playoffs.status = PlayoffsProgress.Eliminated;
                }
                else if (playoffs.currentRound == PlayOffRound.Finals)
                {
                    playoffs.status = PlayoffsProgress.Champion;
                    isChampion = true;
                }
                else
                {
                    foreach (RoundBracket bracket in brackets)
                    {
                        // The other series are finished with coin flips so that every bracket has
                        // a winner before pairing.
                        while (bracket.status == BracketStatus.OnGoing)
                        {
                            AddWin(bracket, Random.value < 0.5f);
                        }
                    }
                    playoffs.currentRound++;
                    // next is the stored list itself, so adding to it writes into the playoffs.
                    List<RoundBracket> next = GetBrackets(playoffs, playoffs.currentRound);
                    // Winners pair first with last: four quarter brackets make semis 0 vs 3 and 1
                    // vs 2, and two semis make one final.
                    for (int i = 0; i < brackets.Count / 2; i++)
                    {
                        next.Add(new RoundBracket { teamA = Winner(brackets[i]), teamB = Winner(brackets[brackets.Count - 1 - i]) });
                    }
                }
            }
            // Saved only after a result has been applied.
            manager.Save();
        }

        bool inProgress = playoffs.status == PlayoffsProgress.InProgress;
        if (inProgress)
        {
            RoundBracket myBracket = GetMyBracket(playoffs);
            enemyTeam = myBracket.teamA == playoffs.team ? myBracket.teamB : myBracket.teamA;
        }
        playButton.SetActive(inProgress);
        bracketText.text = BracketsText(playoffs);

        if (isChampion)
        {
            // Called after the text and the button have been updated.
            logic.FinalsDone();
        }
    }

    public static List<RoundBracket> GetBrackets(Playoffs playoffs, PlayOffRound round)
    {
        if (round == PlayOffRound.Quarter)
        {
            return playoffs.quarterBracket;
        }
        // Any round past Semi maps to the finals list.
        return round == PlayOffRound.Semi ? playoffs.semiBracket : playoffs.finalBracket;
    }

    static RoundBracket GetMyBracket(Playoffs playoffs)
    {
        return GetBrackets(playoffs, playoffs.currentRound).Find(b => b.teamA == playoffs.team || b.teamB == playoffs.team);
    }

    static void AddWin(RoundBracket bracket, bool teamAWins)
    {
        if (teamAWins)
        {
            bracket.teamAWins++;
        }
        else
        {
            bracket.teamBWins++;
        }
        // From 1-1, for example, a teamA win makes 2-1 and TeamAWinner; the status is set when
        // either side reaches exactly two.
        if (bracket.teamAWins == WinsToAdvance)
        {
            bracket.status = BracketStatus.TeamAWinner;
        }
        else if (bracket.teamBWins == WinsToAdvance)
        {
            bracket.status = BracketStatus.TeamBWinner;
        }
    }

    static Teams Winner(RoundBracket bracket)
    {
        // Anything other than TeamAWinner yields teamB, so the result means something only for
        // decided brackets.
        return bracket.status == BracketStatus.TeamAWinner ? bracket.teamA : bracket.teamB;
    }

    static string BracketsText(Playoffs playoffs)
    {
        string text = "";
        for (PlayOffRound round = PlayOffRound.Quarter; round <= PlayOffRound.Finals; round++)
        {
            foreach (RoundBracket bracket in GetBrackets(playoffs, round))
            {
                // One line per bracket, e.g. "Quarter: A 2 - 1 B"; rounds that have no brackets
                // add nothing.
                text += round + ": " + bracket.teamA + " " + bracket.teamAWins + " - " + bracket.teamBWins + " " + bracket.teamB + "\n";
            }
        }
        return text;
    }
}
