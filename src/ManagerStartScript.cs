/*
 * Switches the main menu, game-over, scoreboard and settings canvases on and off, and turns the
 * player's touch control on when play starts. Awake picks the starting layout from the static
 * CollisionDetect.reTry flag, so after a retry the scene opens straight into play. The "GoBack"
 * PlayerPrefs string records where the back button leads: MainMenu sets it to "GameOver",
 * ScoreBoard sets it to "MainMenu", and GetGoBackScene reads it. StartGame uses firstStart to tell
 * the first start in this scene from later ones, which go through managerInGame.Retry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ManagerStartScript : MonoBehaviour
{
    public ManagerInGame managerInGame;
    public GameObject fgMainMenu;
    public GameObject fgGameOverCanvas;
    public GameObject fgScoreBoardCanvas;
    public GameObject fgSettingsCanvas;
    public GameObject bgScore;
    public GameObject player;
    public GameObject backMain;

    /// <summary>
    /// True until the first StartGame after Awake; later calls take the Retry path instead.
    /// </summary>
    private bool firstStart;

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }


    //MainMenu
    public void Awake()
    {
        fgScoreBoardCanvas.SetActive(false);
        fgSettingsCanvas.SetActive(false);      
        firstStart = true;


        if (CollisionDetect.reTry)
        {
            fgMainMenu.SetActive(false);
            fgGameOverCanvas.SetActive(false);
            bgScore.SetActive(true);
            player.GetComponent<TouchCtrl>().enabled = true;
        }
        else
        {
            fgMainMenu.SetActive(true);
            fgGameOverCanvas.SetActive(false);
            bgScore.SetActive(false);
            player.GetComponent<TouchCtrl>().enabled = false;
        }

        // Clears any back target left from an earlier session, so GetGoBackScene does nothing
        // until a menu sets the key again.
        PlayerPrefs.DeleteKey("GoBack");

        backMain.SetActive(false);
    }


    public void StartGame()
    {
        // Later starts reset the round through Retry; touch control was already turned on by the
        // first start.
        if (firstStart == false)
        {
            managerInGame.Retry();
            fgMainMenu.SetActive(false);
            bgScore.SetActive(true);
            
        }
        // Checked after the branch above, which does not change firstStart, so only one of the two
        // blocks runs per call.
        if (firstStart == true)
        {
            fgMainMenu.SetActive(false);
            bgScore.SetActive(true);
            firstStart = false;
            player.GetComponent<TouchCtrl>().enabled = true;
            // The instructions panel is shown only on the first start in this scene.
            ManagerInGame.self.instructionsPanel.SetActive(true);
        }

        SoundManager.self.PlaySound("startGame");
    }

    public void MainMenu()
    {
        fgMainMenu.SetActive(true);
        bgScore.SetActive(false);       
        fgGameOverCanvas.SetActive(false);
       
        // Back from the menu then reopens the game-over canvas.
        PlayerPrefs.SetString("GoBack", "GameOver");
        backMain.SetActive(true);
    }

    public void ScoreBoard()
    {
        fgMainMenu.SetActive(false);
        bgScore.SetActive(false);
        fgScoreBoardCanvas.SetActive(true);
       
        // Back from the scoreboard then returns to the main menu.
        PlayerPrefs.SetString("GoBack", "MainMenu");
    }

    public void Settings()
    {
        fgMainMenu.SetActive(false);
        bgScore.SetActive(false);
        fgSettingsCanvas.SetActive(true);
    }

    public void ExitSettings()
    {
        fgSettingsCanvas.SetActive(false);
        fgMainMenu.SetActive(true);
    }

    public void GetGoBackScene()
    {
        // The first branch does not change the key, so at most one branch runs; an unset key reads
        // as an empty string and matches neither.
        if (PlayerPrefs.GetString("GoBack") == "GameOver")
        {
            fgMainMenu.SetActive(false);
            fgGameOverCanvas.SetActive(true);
        }
     

        
            if (PlayerPrefs.GetString("GoBack") == "MainMenu")
            {
                fgScoreBoardCanvas.SetActive(false);
                fgMainMenu.SetActive(true);
               
                // Resets the target so the next back press leads to the game-over canvas.
                PlayerPrefs.SetString("GoBack", "GameOver");
                
            }       
    }
}
