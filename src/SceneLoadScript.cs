/*
 * Loads a scene after saving the active scene's name under "lastScene" in PlayerPrefs, so
 * LoadLastScene can return to it; the name persists between sessions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SceneLoadScript : MonoBehaviour
{
    static Scene currentScene;
    static Scene lastScene;

    void Start()
    {
    }

    public void LoadScene(string sceneName)
    {
        PlayerPrefs.SetString("lastScene", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene(sceneName);
    }

    public void LoadLastScene()
    {        
        // If no name was saved, GetString returns an empty string.
        SceneManager.LoadScene(PlayerPrefs.GetString("lastScene"));
    }

}
