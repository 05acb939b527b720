/*
 * One serializable scoreboard entry: a player name and a score, both set by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class ScoreboardItem
{
    public int score;
    public string playerName = string.Empty;

    public ScoreboardItem(string name, int _score)
    {
        score = _score;
        playerName = name;
    }
}
