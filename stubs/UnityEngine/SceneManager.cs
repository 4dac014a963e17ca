// Stand-in for UnityEngine.SceneManagement: loading a scene drops every object at the end of the frame, makes the scene
// active and raises sceneLoaded; the host builds what the scene holds.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene s_Active = new Scene { name = "", buildIndex = -1 };
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName) { Request(sceneName, -1); }
        public static void LoadScene(int sceneBuildIndex) { Request(null, sceneBuildIndex); }

        static void Request(string name, int index)
        {
            Engine.s_PendingSceneName = name;
            Engine.s_PendingScene = name == null ? index : -1;
        }

        // the first scene the host starts in
        public static void SetActiveScene(string name)
        {
            s_Active = new Scene { name = name, buildIndex = Engine.scenesInBuild.IndexOf(name) };
        }

        internal static void FinishLoad()
        {
            string name = Engine.s_PendingSceneName;
            int index = Engine.s_PendingScene;
            Engine.s_PendingSceneName = null;
            Engine.s_PendingScene = -1;
            // A build index outside scenesInBuild still loads under a "Scene#" name, and an
            // unknown name loads with buildIndex -1, where Unity refuses scenes that are not in
            // the build.
            if (name == null)
            {
                name = index >= 0 && index < Engine.scenesInBuild.Count ? Engine.scenesInBuild[index] : "Scene#" + index;
            }
            else
            {
                index = Engine.scenesInBuild.IndexOf(name);
            }
            Engine.UnloadScene();
            s_Active = new Scene { name = name, buildIndex = index };
            Engine.Log("Scene loaded: " + name);
            if (sceneLoaded != null) sceneLoaded(s_Active, LoadSceneMode.Single);
        }


        internal static void Reset()
        {
            s_Active = new Scene { name = "", buildIndex = -1 };
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
