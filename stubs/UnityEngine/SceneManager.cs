// stand-in for the Unity engine (written for this project, not the engine): SceneManagement.SceneManager
namespace UnityEngine.SceneManagement
{
    /// <summary>loads scenes; here it only records the one asked for</summary>
    public static class SceneManager
    {
        /// <summary>the scene last asked for (stand-in only)</summary>
        public static string LoadedScene;

        public static void LoadScene(string sceneName) => LoadedScene = sceneName;
    }
}
