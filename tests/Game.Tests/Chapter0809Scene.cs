// Builders for the objects chapters 08 and 09 hold: robots, story triggers, props by path, and the scene's behaviour tree.
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public static class Chapter0809Scene
{
    // the player's input and the touch mover that the story stops
    public static InputController Input()
    {
        // this is the only creation path for these three objects here, so a test that skips Input
        // has none of them
        World.Object("Circle").AddComponent<PathologicalGames.SpawnPool>();
        World.Object("IOSMoveController").AddComponent<IOSMoveController>();
        return World.Object("InputController").AddComponent<InputController>();
    }

    // an object at a hierarchy path such as "Scene/Puzzles/Puzzle-1/Interactions/BonFire"
    public static GameObject Path(string path)
    {
        Transform parent = null;
        foreach (string name in path.Split('/'))
        {
            // the first segment is searched by name across the scene and later ones only under the
            // previous segment, so an existing branch is reused
            Transform child = parent != null ? parent.Find(name) : (GameObject.Find(name) != null ? GameObject.Find(name).transform : null);
            if (child == null)
            {
                // only missing segments are created, under the last one found, so calls with a
                // shared prefix build a single tree
                child = World.Object(name, parent).transform;
            }
            parent = child;
        }
        return parent.gameObject;
    }

    // a robot standing on a floor: Spine skeleton, controller, listener, interaction point, hand and the "Collider" triggers see
    // with the scene's follow: it walks after its target once that is a metre away and stops half a metre before it
    public static T Robot<T, L, F>(int id, Vector3 position) where T : Character where L : AnimationStateListener where F : FollowObject
    {
        // id 1 is named and animated as ABI, and every other id as DD
        GameObject go = World.Object(id == 1 ? "ABI" : "DD", Path("Instances").transform);
        // kept inactive until every field is set, so the components' Awake and OnEnable run once
        // at activation and see the full setup
        go.SetActive(false);
        go.transform.position = position;
        go.AddComponent<SkeletonAnimation>().globalID = id;
        go.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        go.AddComponent<L>();
        F follow = go.AddComponent<F>();
        follow.followDistanceMin = follow.followDistanceMax = 1f;
        follow.stopDistanceMin = follow.stopDistanceMax = 0.5f;
        T cha = go.AddComponent<T>();
        string prefix = id == 1 ? "ABI" : "DD";
        cha.interactivePoint = World.Object("InteractivePoint", go.transform).transform;
        cha.cameraTargetTrans = World.Object("target", go.transform).transform;
        cha.idleState = new List<string> { prefix + "_stay1" };
        cha.Weight = new List<int> { 1 };
        cha.walkState = prefix + "_walk1";
        cha.jumpState1 = prefix + "_jump1_1";
        cha.jumpState2 = prefix + "_jump1_2";
        cha.jumpState3 = prefix + "_jump1_3";
        World.Object("tinyObject", go.transform);
        World.Object("Collider", go.transform).AddComponent<BoxCollider>();
        go.SetActive(true);

        // each call adds its own floor, whose top sits level with the robot's feet; for a robot at
        // (6, 0, 0) it spans x -14 to 26 at y -1 to 0
        GameObject floor = World.Object("Floor");
        floor.layer = LayerMask.NameToLayer("Floor");
        floor.transform.position = position + new Vector3(0f, -0.5f, 0f);
        floor.AddComponent<BoxCollider>().size = new Vector3(40f, 1f, 4f);
        return cha;
    }

    // a story trigger around a position; with an item, the trigger sits on it as in the scenes (the item has a Rigidbody)
    public static SceneTrigger Trigger(int id, Vector3 position, Transform item = null)
    {
        // with no item the trigger is a root object
        GameObject go = World.Object("Trigger" + id, item);
        go.SetActive(false);
        go.transform.position = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // a 3 m cube, so a robot counts as inside within 1.5 m of the centre on each axis
        box.size = new Vector3(3f, 3f, 3f);
        SceneTrigger trigger = go.AddComponent<SceneTrigger>();
        trigger.triggerID = id;
        trigger.initOpen = true;
        go.SetActive(true);
        return trigger;
    }

    /// <summary>
    /// the key check lets Item and EachOtherField be called any number of times without a second
    /// "Interactive" pool
    /// </summary>
    static void InteractivePool()
    {
        if (!PathologicalGames.PoolManager.Pools.ContainsKey("Interactive"))
        {
            World.Object("Interactive").AddComponent<PathologicalGames.SpawnPool>();
        }
    }

    // a pickable item lying at a position, with its trigger and its interaction field
    public static Transform Item(int id, Vector3 position)
    {
        InteractivePool();
        GameObject item = World.Object("Item" + id, Path("Scene/DynamicObjects/Items").transform);
        item.transform.position = position;
        // gravity is off so the item stays where it was placed, and the Rigidbody carries the
        // child trigger
        item.AddComponent<Rigidbody>().useGravity = false;
        Trigger(id, position, item.transform);
        GameObject field = World.Object("Field" + id);
        field.SetActive(false);
        InteractiveFieldTest test = field.AddComponent<InteractiveFieldTest>();
        test.ID = id;
        test.InitOpen = true;
        field.SetActive(true);
        return item.transform;
    }

    // the field where the two robots interact with each other (its hint is spawned from the "Interactive" pool)
    public static InteractiveEachOtherField EachOtherField()
    {
        InteractivePool();
        GameObject go = World.Object("EachOtherField");
        go.SetActive(false);
        // lifted 100 m, well clear of robots standing at y 0 on their floor
        go.transform.position = new Vector3(0f, 100f, 0f);
        go.AddComponent<BoxCollider>().isTrigger = true;
        World.Object("Anchor", go.transform);
        InteractiveEachOtherField field = go.AddComponent<InteractiveEachOtherField>();
        go.SetActive(true);
        return field;
    }

    // a Spine prop or NPC with its listener, found by id (and by path)
    public static L Prop<L>(int id, string path) where L : AnimationStateListener
    {
        // an object already at that path is reused, so the skeleton and listener go onto it
        GameObject go = Path(path);
        go.SetActive(false);
        go.AddComponent<SkeletonAnimation>().globalID = id;
        L listener = go.AddComponent<L>();
        go.SetActive(true);
        return listener;
    }

    // the scene's behaviour tree, running the given tasks in sequence

    // the robot's control taken while the story plays its animation
    public static BehaviorDesigner.Runtime.Tasks.Custom.LockControl Lock(int id)
    {
        BehaviorDesigner.Runtime.Tasks.Custom.LockControl task = new BehaviorDesigner.Runtime.Tasks.Custom.LockControl();
        task.controlList = new List<BehaviorDesigner.Runtime.Tasks.Custom.LockControl.Data>
        {
            new BehaviorDesigner.Runtime.Tasks.Custom.LockControl.Data { objectID = id, canControl = false }
        };
        return task;
    }

    public static BehaviorDesigner.Runtime.Tasks.Custom.PlayAnimation Play(int id, string animation, bool waitComplete)
    {
        BehaviorDesigner.Runtime.Tasks.Custom.PlayAnimation task = new BehaviorDesigner.Runtime.Tasks.Custom.PlayAnimation();
        task.animationDataList = new List<BehaviorDesigner.Runtime.Tasks.Custom.PlayAnimation.AnimationData>
        {
            new BehaviorDesigner.Runtime.Tasks.Custom.PlayAnimation.AnimationData { objectID = id, animationName = animation, waitComplete = waitComplete }
        };
        return task;
    }
}
