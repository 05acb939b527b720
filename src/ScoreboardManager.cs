/*
 * Keeps the top-three scoreboard in a static Scoreboard and saves it as JSON under the
 * "scoreboard" PlayerPrefs key. LoadScoreboard must run before reads show saved data.
 * RegisterNewScore adds, sorts, trims and saves in one step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ScoreboardManager
{
    public static int maxScores = 3;
    public static Scoreboard scoreBoard = new Scoreboard();
   
   public static void RegisterNewScore(string name, int score)
    {

        ScoreboardItem newItem = new ScoreboardItem(name, score);
        
        List<ScoreboardItem> tempList = new List<ScoreboardItem>(scoreBoard.items);
        tempList.Add(newItem);

        // OrderByDescending is a stable sort, so a new score that ties an existing one goes after
        // it.
        List<ScoreboardItem> sortedList = tempList.OrderByDescending(o => o.score).ToList();

        // E.g. scores 50, 40, 30 plus a new 45 sort to 50, 45, 40, 30, and the 30 is dropped.
        while(sortedList.Count > maxScores)
        {
            sortedList.RemoveAt(sortedList.Count - 1);
        }

        foreach(ScoreboardItem item in sortedList)
        {
            Debug.Log(item.playerName + " " + item.score);
        }

        scoreBoard.items = sortedList.ToArray();

        SaveScoreboard();
    }

    public static IEnumerable<ScoreboardItem> GetItems()
    {
        foreach (ScoreboardItem item in scoreBoard.items)
        {
            yield return item;
        }
    }

    private static void SaveScoreboard()
    {
        string json = JsonUtility.ToJson(scoreBoard);
        PlayerPrefs.SetString("scoreboard", json);
    }

    public static void LoadScoreboard()
    {
        string json = PlayerPrefs.GetString("scoreboard");
        // An unset key reads as an empty string, which gives a fresh empty board.
        if(json == string.Empty)
        {
            scoreBoard = new Scoreboard();

        }
        else
        {
            scoreBoard = JsonUtility.FromJson<Scoreboard>(json);

        }
    }

    public static int GetRankForScore(int score)
    {
        // Counts the entries whose score is greater than or equal to the given one, plus one,
        // assuming the items are sorted in descending order; e.g. board 50, 40, 30 and score 40
        // gives rank 3, since a tie ranks below.
        int rank = 1;
        
        foreach(ScoreboardItem item in scoreBoard.items)
        {
            if(score > item.score)
            {
                break;
            }
            rank++;
        }

        return rank;
        
    }
        
       
}
