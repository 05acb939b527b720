// Stand-in for the Unity engine: UI text, TextMesh Pro text, scene loading and the Playables namespace.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>No scene files here: a load makes the name active and the host builds what it holds.</summary>
    public static class SceneManager
    {
        static Scene active;

        public static void LoadScene(string sceneName)
        {
            active = new Scene { name = sceneName };
            Debug.Log("[scene] " + sceneName + " loaded");
        }

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.Playables
{
    /// <summary>Settings names this namespace and uses nothing in it.</summary>
    internal static class NamespaceHolder { }
}
