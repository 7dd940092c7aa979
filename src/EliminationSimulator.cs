using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the current conference's elimination round robin (circle method, the user's team in the
/// fixed seat 0; with an odd count seat Count is the bye). The user's results come from
/// CampaignManager.matchInfo, the other games are simulated.
/// </summary>
public class EliminationSimulator : MonoBehaviour
{
    public Teams EnemyThisRound
    {
        get
        {
            Elimination elimination = CampaignManager.instance.GetCurrentConferenceData().elimination;
            return elimination.elimTeams[Opponent(elimination)].team;
        }
    }

    /// <summary>
    /// Records a pending match result, plays the rounds where the user has a bye and, after the
    /// last round, sends the top teams to the playoffs.
    /// </summary>
    public void RecordMatch()
    {
        CampaignManager manager = CampaignManager.instance;
        ConferenceData conferenceData = manager.GetCurrentConferenceData();
        Elimination elimination = conferenceData.elimination;
        if (elimination.status != ElimRoundProgress.InProgress)
        {
            return;
        }

        if (manager.matchInfo != null)
        {
            PlayRound(elimination, manager.matchInfo.teamAScore > manager.matchInfo.teamBScore);
            manager.matchInfo = null;
        }
        while (elimination.round < Rounds(elimination) && Opponent(elimination) >= elimination.elimTeams.Count)
        {
            PlayRound(elimination, false);
        }
        if (elimination.round >= Rounds(elimination))
        {
            elimination.status = ElimRoundProgress.Finished;
            StartPlayoffs(elimination, conferenceData.playoffs);
        }
        manager.Save();
    }

    static int Seats(Elimination elimination)
    {
        return elimination.elimTeams.Count + elimination.elimTeams.Count % 2;
    }

    static int Rounds(Elimination elimination)
    {
        return Seats(elimination) - 1;
    }

    static int TeamAt(Elimination elimination, int position)
    {
        int rotating = Seats(elimination) - 1;
        return position == 0 ? 0 : (position - 1 + elimination.round) % rotating + 1;
    }

    static int Opponent(Elimination elimination)
    {
        return TeamAt(elimination, Seats(elimination) - 1);
    }

    static void PlayRound(Elimination elimination, bool userWon)
    {
        int seats = Seats(elimination);
        List<EliminationTeam> teams = elimination.elimTeams;
        for (int position = 0; position < seats / 2; position++)
        {
            int a = TeamAt(elimination, position);
            int b = TeamAt(elimination, seats - 1 - position);
            if (a >= teams.Count || b >= teams.Count)
            {
                continue;
            }
            bool aWins = a == 0 ? userWon : Random.value < 0.5f;
            EliminationTeam winner = aWins ? teams[a] : teams[b];
            EliminationTeam loser = aWins ? teams[b] : teams[a];
            winner.wins++;
            loser.lose++;
        }
        elimination.round++;
    }

    /// <summary>
    /// The best 8 (or 4, or 2) by wins are seeded 1 v 8, 2 v 7 ...; a user's team outside them
    /// ends the run.
    /// </summary>
    static void StartPlayoffs(Elimination elimination, Playoffs playoffs)
    {
        List<EliminationTeam> standings = elimination.elimTeams.OrderByDescending(t => t.wins).ToList();
        int size = standings.Count >= 8 ? 8 : standings.Count >= 4 ? 4 : 2;
        if (standings.FindIndex(t => t.team == playoffs.team) >= size)
        {
            return;
        }

        playoffs.currentRound = size == 8 ? PlayOffRound.Quarter : size == 4 ? PlayOffRound.Semi : PlayOffRound.Finals;
        List<RoundBracket> brackets = PlayOffSimulator.GetBrackets(playoffs, playoffs.currentRound);
        for (int i = 0; i < size / 2; i++)
        {
            brackets.Add(new RoundBracket { teamA = standings[i].team, teamB = standings[size - 1 - i].team });
        }
        playoffs.status = PlayoffsProgress.InProgress;
    }
}
