// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): no scene files here, so a
// loaded scene starts empty and the host builds its objects in code.
using System;
using System.IO;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex) => this.buildIndex = buildIndex;

        public int buildIndex { get; }
        public string path => SceneManager.scenesInBuild[buildIndex];
        public string name => Path.GetFileNameWithoutExtension(path);
    }

    public static class SceneManager
    {
        // Set by the host: the paths of the scenes in the build, in build order.
        public static string[] scenesInBuild = new string[0];
        static int s_ActiveScene;

        public static Scene GetActiveScene() => new Scene(s_ActiveScene);

        // There is one loaded scene.
        public static Scene GetSceneAt(int index) => GetActiveScene();

        public static void LoadScene(int sceneBuildIndex) => Load(sceneBuildIndex, "#" + sceneBuildIndex);

        // By name or by path.
        public static void LoadScene(string sceneName) => Load(Array.FindIndex(scenesInBuild, path => path == sceneName || Path.GetFileNameWithoutExtension(path) == sceneName), sceneName);

        // The scene becomes the active one and every object of the old one is destroyed.
        static void Load(int buildIndex, string sceneName)
        {
            if (buildIndex < 0 || buildIndex >= scenesInBuild.Length)
            {
                Engine.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build");
                return;
            }
            s_ActiveScene = buildIndex;
            foreach (GameObject go in Engine.s_Objects.ToArray())
            {
                go.DestroyNow();
            }
        }
    }
}
