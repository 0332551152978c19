// Stands in for the Unity engine: scenes. There are no scene files: the host registers the code
// that builds each one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static Scene active;
        static int? pending;

        public static void Register(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        public static Scene GetActiveScene() => active;

        // The scene replaces every object at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            pending = scenes.First(s => s.Value.name == sceneName).Key;
        }

        internal static void EndFrame()
        {
            if (pending is int index)
            {
                pending = null;
                objects.Clear();
                PlayerLoop.coroutines.Clear();
                active = new Scene { buildIndex = index, name = scenes[index].name };
                scenes[index].build();
            }
        }
    }
}
