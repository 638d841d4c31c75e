// Stand-in for the Unity engine: scenes are builders that the host registers by index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static Scene activeScene;
        private static int? pendingIndex;

        /// <summary>
        /// For the host: the code that builds the scene of that index, as a scene file would.
        /// </summary>
        public static void Register(int sceneBuildIndex, Action builder) => builders[sceneBuildIndex] = builder;

        /// <summary>
        /// Clears every object at the end of the frame, then builds the scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => pendingIndex = sceneBuildIndex;

        public static Scene GetActiveScene() => activeScene;

        internal static void LoadPending()
        {
            if (pendingIndex is not int index)
                return;
            pendingIndex = null;
            Engine.Clear();
            activeScene = new Scene { buildIndex = index };
            if (builders.TryGetValue(index, out Action build))
                build();
        }
    }
}
