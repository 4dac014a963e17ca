// Shared helpers: a fresh game (as a new start of the program) and the objects a scene holds.
using System.Collections;
using System.Reflection;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// these helpers reset static engine and game state, so the assembly runs its tests one at a time
/// </summary>
public static class World
{
    // a new start: the engine empty, the game's static state as the program starts it
    public static void Reset()
    {
        Engine.Reset();
        // the singletons are nulled through reflection, so no instance from an earlier test is
        // reused
        typeof(SceneController).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GameController).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(WindMgr).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ((IDictionary)typeof(PlatformAsync).GetField("NativeCallbacks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        SceneController.Get().Clear();
    }

    public static GameObject Object(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays false keeps the local transform, so the child starts at its parent's
        // origin
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Child(string name, Transform parent, Vector3 localPos)
    {
        GameObject go = Object(name, parent);
        go.transform.localPosition = localPos;
        return go;
    }

    // a scene's behaviour tree: the host gives it its tasks, as the editor asset did
    public static BehaviorTree Tree(string name, params Task[] tasks)
    {
        BehaviorTree tree = Object(name).AddComponent<BehaviorTree>();
        // tasks run in the order given
        tree.tasks.AddRange(tasks);
        return tree;
    }

    public static Camera MainCamera(Vector3 position)
    {
        GameObject cam = Object("Main Camera");
        // tagged so that Camera.main finds it
        cam.tag = "MainCamera";
        cam.transform.position = position;
        return cam.AddComponent<Camera>();
    }
}
