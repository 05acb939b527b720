/*
 * Loads the saved scoreboard and builds one row per entry under the container, numbering ranks
 * from 1 in stored order. Each row prefab must have rank, name and score Text components on its
 * first three children.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardUI : MonoBehaviour
{
    public GameObject scoreItemPrefab;
    public Transform scoreItemsContainer;

   void Start()
    {
        ScoreboardManager.LoadScoreboard();

        int rank = 0;
        foreach(ScoreboardItem item in ScoreboardManager.GetItems())
        {
            rank++;
            GameObject tempItem = Instantiate(scoreItemPrefab);
            tempItem.transform.SetParent(scoreItemsContainer);
            // Scale is reset after reparenting because SetParent keeps world scale by default.
            tempItem.transform.localScale = new Vector3(1, 1, 1);
            Text rankText = tempItem.transform.GetChild(0).GetComponent<Text>();
            rankText.text = rank.ToString();

            Text playerNameText = tempItem.transform.GetChild(1).GetComponent<Text>();
            playerNameText.text = item.playerName.ToString();

            Text scoreText = tempItem.transform.GetChild(2).GetComponent<Text>();
            scoreText.text = item.score.ToString();
        }        

       
    }
}
