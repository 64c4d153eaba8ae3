// Stands in for the engine's scene management: loading the scenes the host registered.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string sceneName;

        public string name
        {
            get { return sceneName; }
        }

        public int buildIndex
        {
            get { return EngineHost.SceneIndex(sceneName); }
        }

        public bool isLoaded
        {
            get { return sceneName != null; }
        }

        public bool IsValid()
        {
            return sceneName != null;
        }
    }

    public static class SceneManager
    {
        static Scene activeScene;

        internal static bool loading;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        internal static void SetActiveSceneName(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single || activeScene.sceneName == null)
                activeScene = new Scene { sceneName = sceneName };
        }

        // The scene loads at the start of the next frame, as in the engine.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(EngineHost.SceneName(sceneBuildIndex), mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return LoadSceneAsync(EngineHost.SceneName(sceneBuildIndex), mode);
        }

        // Waits a frame, then while allowSceneActivation is false at progress 0.9, then loads the scene.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation operation = new AsyncOperation();
            loading = true;
            void TryFinish()
            {
                // Progress jumps straight to 0.9 on the first frame in this stub, while Unity
                // raises it step by step as the scene loads.
                operation.progressValue = 0.9f;
                if (!operation.allowSceneActivation)
                {
                    EngineHost.AtNextFrame(TryFinish);
                    return;
                }
                loading = false;
                EngineHost.LoadSceneNow(sceneName, mode);
                operation.done = true;
            }
            EngineHost.AtNextFrame(TryFinish);
            return operation;
        }
    }
}
