using UnityEngine;

/// <summary>
/// Holds the round's speeds and panels and resets a round in place. self refers to the most
/// recently awoken instance.
/// </summary>
public class ManagerInGame : MonoBehaviour
{
    public float finalEnemySpeed;
    public float finalTargetSpeed;
    public GameObject instructionsPanel;
    public GameObject ratePopUp;
    public CollisionDetect collisionDetect;
    public PersonalBest personalBest;

    public static ManagerInGame self { get; private set; }

    private void Awake()
    {
        self = this;

        // Loads the saved board, so new scores are ranked against it and added to it.
        ScoreboardManager.LoadScoreboard();

        // The rate pop-up shows until either answer has stored "Rate" as 1.
        ratePopUp.SetActive(PlayerPrefs.GetInt("Rate", 0) != 1);
    }

    /// <summary>
    /// Resets the round without a reload. reTry is static, so a later load of this scene opens
    /// straight into play.
    /// </summary>
    public void Retry()
    {
        CollisionDetect.gameOver = false;
        collisionDetect.scoreValue = 0;
        personalBest.RetryHighscore();
        PowerUpActivationScript.self.KillAllPowerUps();
        CollisionDetect.reTry = true;
    }

    public void CloseRatePopUp()
    {
        ratePopUp.SetActive(false);
    }
}
