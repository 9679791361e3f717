// Stand-in for the engine's UI components (UnityEngine.UI): the values the scripts set and read.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    // Stand-in for the engine's scene loading: the host registers scenes with Engine.RegisterScene.
    public static class SceneManager
    {
        // At the end of the frame, every object not kept by DontDestroyOnLoad goes and the scene is built.
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
