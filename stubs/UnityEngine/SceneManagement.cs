// Stand-in for the engine's UnityEngine.SceneManagement. Scenes are not written: LoadScene
// destroys every object not kept by DontDestroyOnLoad, makes the name the active scene and
// raises sceneLoaded, where the host's part creates that scene's objects.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string active = "";
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject g in Engine.objects.ToArray().Where(o => !o.transform.root.gameObject.keptOnLoad))
                Engine.DestroyNow(g);
            active = sceneName;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = "";
            sceneLoaded = null;
        }
    }
}
