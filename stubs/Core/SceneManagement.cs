// Stand-in for UnityEngine.SceneManagement: scenes are registered by the host as code
// (EngineHost.RegisterScene); loading one unloads the current objects (not those kept by
// DontDestroyOnLoad) and builds it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(int index, string name) { buildIndex = index; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
        public bool IsValid() => buildIndex >= 0;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene active = new Scene(-1, "");
        public static Scene GetActiveScene() => active;
        public static int sceneCountInBuildSettings => 0;
        public static void LoadScene(int index) => EngineHost.LoadScene(index);
        public static void LoadScene(string name) => EngineHost.LoadScene(EngineHost.SceneIndex(name));
        public static void LoadScene(int index, LoadSceneMode mode) => LoadScene(index);
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(EngineHost.SceneIndex(name));
        /// <summary>Progress climbs over a few frames; the scene is then built at a frame's end.</summary>
        public static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation();
            EngineHost.StartLoad(op, index);
            return op;
        }
    }
}
