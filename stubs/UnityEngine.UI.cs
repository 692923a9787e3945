// Stand-in for the Unity engine's UI, scene management and event system namespaces: only the
// members the game's scripts call. Nothing is drawn; show prints their fields.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame, as in the engine.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.EventSystems
{
}
