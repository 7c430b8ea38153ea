// Stand-in for the Unity engine: scenes are built in code by the host, which registers them by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Stand-in only: the scenes that the host registers, each built in code.
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string active, requested;

        public static Scene GetActiveScene() => new Scene { name = active };

        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) => requested = sceneName;
    }
}
