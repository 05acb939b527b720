/*
 * Deletes the saved personal best and the saved scoreboard JSON from PlayerPrefs.
 */
using UnityEngine;

public class ResetHighScore : MonoBehaviour
{

    public void Reset()
    {
        PlayerPrefs.DeleteKey("HighScore");
        PlayerPrefs.DeleteKey("scoreboard");
    }

}
