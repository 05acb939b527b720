/*
 * Shows the "HighScore" value saved in PlayerPrefs, and whenever NewBest finds the current score
 * above it, saves and displays the new value. The newHighscore flag limits the popup and sounds to
 * once per round until RetryHighscore clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PersonalBest : MonoBehaviour
{
    public TextMeshProUGUI bestScore;
    public CollisionDetect collisionDetect;
    public PopUpTextFX popUpTextFX;
    public GameObject canvasFGGeneral;

    private bool newHighscore;

    
    private void Awake()
    {
        bestScore.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
        newHighscore = false;
    }

    public void NewBest()
    {
        // A missing key reads as 0, so any positive score beats it on a first run.
        if(collisionDetect.scoreValue > PlayerPrefs.GetInt("HighScore", 0))
        {
            if (newHighscore == false)
            {
                var popUp = Instantiate(popUpTextFX);
                popUp.SetText("New High Score!");
                // worldPositionStays false keeps the popup's local layout under the canvas before
                // it is scaled down.
                popUp.transform.SetParent(canvasFGGeneral.transform, false);
                popUp.transform.localScale = Vector2.one * 0.4f;

                SoundManager.self.PlaySound("highscoreBell");
                SoundManager.self.PlaySound("partyHorn");
                newHighscore = true;
            }
            // Written on every call that beats the stored value, so the saved best keeps pace with
            // the score during the round.
            PlayerPrefs.SetInt("HighScore", collisionDetect.scoreValue);
            bestScore.text = collisionDetect.scoreValue.ToString();
        }
    }

    public void RetryHighscore()
    {
        newHighscore = false;
    }
}
