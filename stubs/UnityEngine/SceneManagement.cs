// Stand-in for the Unity engine's scene management (not the engine): the host builds each scene on sceneLoaded.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<string> s_buildList = new List<string>();
        static Scene s_active = new Scene { buildIndex = -1 };
        internal static AsyncOperation s_pending;

        // Raised after a load, once the old scene's objects are gone.
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The scene names in build order.
        public static void SetBuildList(params string[] names)
        {
            s_buildList.Clear();
            s_buildList.AddRange(names);
        }

        public static Scene GetActiveScene() => s_active;

        // The switch happens at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            int index = s_buildList.IndexOf(sceneName);
            if (index < 0)
            {
                throw new System.ArgumentException("Scene '" + sceneName + "' is not in the build list");
            }
            LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            s_pending = new AsyncOperation { m_scene = sceneBuildIndex };
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            s_pending.m_step = 0.3f;
            return s_pending;
        }

        internal static void Activate(int index)
        {
            s_active = new Scene { name = s_buildList[index], buildIndex = index };
            sceneLoaded?.Invoke(s_active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            s_active = new Scene { buildIndex = -1 };
            s_pending = null;
            sceneLoaded = null;
        }
    }
}
