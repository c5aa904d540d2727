// Stand-in of Unity's UI and scene management: what the game's scripts call.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        /// <summary>
        /// Null here until set; a Unity Text starts empty.
        /// </summary>
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int loading = -1, active;

        // Takes effect at the end of the frame: every scene object goes and the host builds scene buildIndex.
        public static void LoadScene(int buildIndex)
        {
            loading = buildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }
    }
}
