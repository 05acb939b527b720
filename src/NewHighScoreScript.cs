/*
 * After a round, compares the CollisionDetect score with the saved scoreboard, sets the headline
 * and score text for a top-three result, and fills the name field with the name already stored at
 * that rank. The rank is kept in the static currentRank so other code can read it. When
 * CollisionDetect.gameOver is set, the panel is then shown through NewHighScorePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewHighScoreScript : MonoBehaviour
{
    public CollisionDetect collisionDetect;
    public NewHighScorePanel newHighScorePanel;

    public Text newHigh;
    public Text txtHighScorePanel;
    public InputField txtNameHighScorePanel;

    private void Start()
    {
        newHigh.text = "SCORE";       
    }

    /// <summary>
    /// 1-based rank from ScoreboardManager.GetRankForScore; a value above maxScores means the score
    /// does not place.
    /// </summary>
    public static int currentRank {get;private set; }

    public void CheckHighScore()
    {
        currentRank = ScoreboardManager.GetRankForScore(collisionDetect.scoreValue);
        
        // E.g. with maxScores 3 and stored scores 50, 40, 30, a score of 35 gives rank 3 and
        // enters this branch; 20 gives rank 4 and skips it.
        if(currentRank <= ScoreboardManager.maxScores)
        {            
            txtHighScorePanel.text = collisionDetect.scoreValue.ToString();
            txtHighScorePanel.color = new Color(0.5882353f, 0.73333335f, 0.8352941f);
            if(currentRank == 3)
            {
                newHigh.text = "NEW  3RD!";
                // The length checks guard the index when fewer scores are stored than the rank;
                // e.g. rank 3 on a two-item board leaves the name field as it was.
                if(ScoreboardManager.scoreBoard.items.Length > 2)
                {
                    txtNameHighScorePanel.text = ScoreboardManager.scoreBoard.items[2].playerName;
                }
            }
            if(currentRank == 2)
            {
                newHigh.text = "NEW  2ND!";
                if(ScoreboardManager.scoreBoard.items.Length > 1)
                {
                    txtNameHighScorePanel.text = ScoreboardManager.scoreBoard.items[1].playerName;
                }
            }
            if(currentRank == 1)
            {
                newHigh.text = "NEW  HIGHSCORE!";
                
                txtHighScorePanel.text = collisionDetect.scoreValue.ToString();
                txtHighScorePanel.color = new Color(0.5882353f, 0.73333335f, 0.8352941f);
                if (ScoreboardManager.scoreBoard.items.Length > 0)
                {
                    txtNameHighScorePanel.text = ScoreboardManager.scoreBoard.items[0].playerName;
                }
            }
        }

        // The panel opens only on game over; the texts above are set either way.
        if(CollisionDetect.gameOver == true)
        {
            newHighScorePanel.GameOverNewScore();
        }
    }

}
