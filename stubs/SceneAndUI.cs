// Stand-in for Unity's SceneManager and UI Text.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// This loads at once, unlike Unity, which waits for the next frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            Engine.scene.Clear();
            Engine.scenes[name]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
