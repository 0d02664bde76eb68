// Stand-in for Unity's SceneManagement (scene loading goes through the player loop in Engine.cs), and
// the SocialPlatforms and Networking namespaces, which the scripts import but use nothing from.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}

namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine.Networking { }
