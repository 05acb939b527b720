using UnityEngine;

/// <summary>
/// The player's contacts: a target scores, an enemy ends the round, a pickup applies the power-up
/// its decider chose. reTry and gameOver are static, so they survive a scene reload.
/// </summary>
public class CollisionDetect : MonoBehaviour
{
    public static bool reTry;
    public static bool gameOver;

    public int scoreValue;
    public PersonalBest personalBest;
    public NewHighScoreScript newHighScoreScript;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Target")
        {
            scoreValue++;
            personalBest.NewBest();
        }

        if (coll.gameObject.tag == "Enemy")
        {
            gameOver = true;
            newHighScoreScript.CheckHighScore();
        }

        PowerUpDecider powerUp = coll.GetComponent<PowerUpDecider>();
        if (powerUp != null)
        {
            if (powerUp.pulsePower) { PowerUpActivationScript.self.ActivatePointEffector(); }
            if (powerUp.sizePower) { PowerUpActivationScript.self.ActivateSizeEffector(); }
            if (powerUp.slowmoPower) { PowerUpActivationScript.self.ActivateSlowMoEffector(); }
        }
    }
}
