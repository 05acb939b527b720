/*
 * Serializable list of scoreboard entries, created empty so items can be read before anything is
 * saved.
 */
using UnityEngine;

[System.Serializable]
public class Scoreboard
{
    public ScoreboardItem[] items;

    public Scoreboard()
    {
        items = new ScoreboardItem[0];
    }
}
