// Stand-in for the Unity engine, written for this project: UnityEngine.SceneManagement. Scenes are
// engine assets that are not here: loading one clears the scene and raises sceneLoaded, whose
// subscribers (the host or a test) create what the scene holds.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static string activeScene = "";

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        public static void LoadScene(string sceneName)
        {
            EngineHost.UnloadScene();
            activeScene = sceneName;
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }

        // Loads during the next EngineHost.Frame; the operation is then isDone.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            EngineHost.pendingLoads.Add(op);
            return op;
        }

        internal static void ResetState()
        {
            activeScene = "";
            sceneLoaded = null;
        }
    }
}
