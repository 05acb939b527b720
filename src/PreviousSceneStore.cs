/*
 * Loads scenes by name and remembers the previous one in static fields, so LoadLastScene can go
 * back; the object persists across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreviousSceneStore : MonoBehaviour
{
    static string lastScene;
    static string currentScene;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);        
    }

    public void ChangeScene (string sceneName)
    {
        // On the first call currentScene is null, so the active scene's name becomes lastScene.
        lastScene = currentScene ?? SceneManager.GetActiveScene().name;
        currentScene = sceneName;
        SceneManager.LoadScene(currentScene);
        print(currentScene);
    }
    public void LoadLastScene()
    {
        // Swaps the two names, so two calls in a row return to the starting scene.
        var swap = lastScene;
        lastScene = currentScene;
        currentScene = swap;
        SceneManager.LoadScene(currentScene);
        print(currentScene);
    }
    
}
