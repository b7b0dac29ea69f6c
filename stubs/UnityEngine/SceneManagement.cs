// Stand-in for Unity (UnityEngine.SceneManagement and UnityEngine.Assertions).
namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        /// <summary>Takes effect at the end of the current frame, with the builder example/ registered.</summary>
        public static void LoadScene(string sceneName) {
            StandIn.sceneToLoad = sceneName;
        }
    }
}

namespace UnityEngine.Assertions {

    public static class Assert {
    }
}
