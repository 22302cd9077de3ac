// Stand-in for the Unity engine: scenes by name or build index; the host fills a loaded scene.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static string[] names = new string[0];
        static int active;
        static int? pending;

        /// <summary>
        /// Raised once a scene has loaded, for the host to build it.
        /// </summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { name = active < names.Length ? names[active] : "", buildIndex = active };
        }

        /// <summary>
        /// Takes place at the end of the frame: every object is destroyed first.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            pending = buildIndex;
        }

        public static void LoadScene(string name)
        {
            if (Array.IndexOf(names, name) < 0) {
                Debug.Log("Error: scene " + name + " is not in the build");
            } else {
                pending = Array.IndexOf(names, name);
            }
        }

        internal static void Load()
        {
            if (pending != null) {
                Engine.DestroyAll();
                active = pending.Value;
                pending = null;
                sceneLoaded?.Invoke(GetActiveScene());
            }
        }

        internal static void Reset()
        {
            names = new string[0];
            active = 0;
            pending = null;
            sceneLoaded = null;
        }
    }
}
