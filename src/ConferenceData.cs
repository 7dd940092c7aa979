/*
 * One conference's saved campaign state: difficulty, elimination round and playoffs.
 */
using System;

[Serializable]
public class ConferenceData
{
    public Conference conference;
    public Difficulty difficultyName;
    public Elimination elimination;
    public Playoffs playoffs;
}
