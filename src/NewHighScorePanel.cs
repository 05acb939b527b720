using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the game-over canvas and, for a score that makes the list, the name entry whose save
/// button registers it.
/// </summary>
public class NewHighScorePanel : MonoBehaviour
{
    public GameObject fgGameOverCanvas;
    public GameObject nameEntry;
    public InputField txtNameHighScorePanel;
    public CollisionDetect collisionDetect;

    public void GameOverNewScore()
    {
        fgGameOverCanvas.SetActive(true);
        nameEntry.SetActive(NewHighScoreScript.currentRank <= ScoreboardManager.maxScores);
    }

    public void SaveNewScore()
    {
        ScoreboardManager.RegisterNewScore(txtNameHighScorePanel.text, collisionDetect.scoreValue);
        nameEntry.SetActive(false);
    }
}
