/*
 * Stand-in for Unity's SceneManager: the load happens at the end of the frame, when every object
 * is destroyed and the host's builder for that index runs again. UnityEngine.Events is here only
 * because a script names the namespace.
 */
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Scene.RequestLoad(sceneBuildIndex);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
