// Stand-in for the Unity engine: scenes, made by the builders that the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Func<GameObject[]>> sceneBuilders = new Dictionary<string, Func<GameObject[]>>();
        private static Scene activeScene;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// Only names registered by the host load; Unity also loads by build index or path.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!sceneBuilders.ContainsKey(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            PlayerLoop.sceneToLoad = sceneName;
        }

        internal static List<GameObject> Build(string sceneName)
        {
            activeScene.name = sceneName;
            return sceneBuilders[sceneName]().ToList();
        }
    }
}
