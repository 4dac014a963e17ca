// What a scene holds for its Behavior Designer trees: a tree given its tasks, and the part of Scene_02 where ABI walks
// and climbs (input, tap-move, ABI and DD on the floor, a ladder with its trigger), with a drag on the left touch area.
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public static class TaskScene
{

    /// <summary>
    /// a child of parent on the named layer, or on the default layer when layer is null; pos is set
    /// after parenting, so it is a world position
    /// </summary>
    public static GameObject Box(string name, Transform parent, Vector3 pos, Vector3 size, string layer = null, bool trigger = false)
    {
        GameObject go = World.Object(name, parent);
        go.transform.position = pos;
        if (layer != null) go.layer = LayerMask.NameToLayer(layer);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    // a robot of Scene_02 as its prefab holds it: skeleton, controller with its feet at the position, listener, points
    static T Robot<T, L>(string name, int id, Vector3 pos) where T : Character where L : AnimationStateListener
    {
        GameObject go = World.Object(name);
        // kept inactive while the components are added and filled, so they wake only when the
        // caller activates the object
        go.SetActive(false);
        go.transform.position = pos;
        go.AddComponent<SkeletonAnimation>().globalID = id;
        // with the controller's default height of 2, a centre at 1 puts its bottom at the object's
        // position
        go.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        go.AddComponent<L>();
        Box("Collider", go.transform, pos + new Vector3(0f, 1f, 0f), new Vector3(0.5f, 1.5f, 0.5f));
        T ch = go.AddComponent<T>();
        ch.interactivePoint = World.Object("InteractivePoint", go.transform).transform;
        ch.cameraTargetTrans = World.Object("target", go.transform).transform;
        // idleState and Weight go by index: one idle state with weight 1; state names are built
        // from the name, so "ABI" gives "ABI_walk1"
        ch.idleState = new List<string> { name + "_stay1" };
        ch.Weight = new List<int> { 1 };
        ch.walkState = name + "_walk1";
        ch.jumpState1 = name + "_jump1_1";
        ch.jumpState2 = name + "_jump1_2";
        ch.jumpState3 = name + "_jump1_3";
        return ch;
    }

    /// <summary>
    /// ABI is returned inactive for the caller to finish and activate; DD is already active
    /// </summary>
    public static ABI_Character02 Scene02(Vector3 abiPos)
    {
        World.Object("InputController").AddComponent<InputController>();
        World.Object("Circle").AddComponent<PathologicalGames.SpawnPool>();
        World.Object("IOSMoveController").AddComponent<IOSMoveController>();
        Transform obstacles = World.Object("Obstacles", World.Object("Scene_02").transform).transform;
        Transform shop = World.Object("Shop", obstacles).transform;
        World.Object("Box", shop).AddComponent<BoxCollider>().enabled = false;
        World.Object("Shop2f", shop);
        World.Object("Chairs", World.Object("Restaurant", obstacles).transform);
        // the floor's top is at y 0 and it spans x from -100 to 100
        Box("Ground", obstacles, new Vector3(0f, -0.5f, 0f), new Vector3(200f, 1f, 10f), "Floor");
        World.Object("LiftLeftPoint");
        World.Object("LiftRightPoint");

        // DD is 20 to the left of ABI; the tasks' objectID picks ABI by 1 and DD by 2
        DD_Character02 dd = Robot<DD_Character02, DD_AnimationStateListener02>("DD", 2, abiPos + new Vector3(-20f, 0f, 0f));
        dd.headPlatform = Box("Head", dd.transform, dd.transform.position + new Vector3(0f, 2f, 0f), new Vector3(1f, 0.1f, 1f), "Head").GetComponent<BoxCollider>();
        dd.headAnchor = dd.headPlatform.transform;
        // activated only once its head platform is set
        dd.gameObject.SetActive(true);

        ABI_Character02 abi = Robot<ABI_Character02, ABI_AnimationStateListener02>("ABI", 1, abiPos);
        abi.tinyObject = World.Object("TinyObject", abi.transform).transform;
        abi.bodyConstraint = abi.gameObject.AddComponent<SkeletonUtilityBodyConstraint>();
        abi.canControl = true;
        return abi;
    }

    // a ladder: its points by floor (bottom first) under "LadderN", and the trigger at its foot
    public static void Ladder(int index, int triggerID, params Vector3[] points)
    {
        Transform ladder = World.Object("Ladder" + index).transform;
        // the points are named by index, "0" being the bottom
        for (int i = 0; i < points.Length; i++) World.Object(i.ToString(), ladder).transform.position = points[i];
        // the trigger spans from the bottom point up to 2 above it
        GameObject foot = Box("LadderFoot" + index, null, points[0] + new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 1f), null, true);
        // SceneTrigger is added while the foot is inactive, so triggerID and initOpen are set
        // before it wakes
        foot.SetActive(false);
        SceneTrigger trigger = foot.AddComponent<SceneTrigger>();
        trigger.triggerID = triggerID;
        trigger.initOpen = true;
        foot.SetActive(true);
    }

    // the left half of the screen under the UI camera, where a drag moves the character
    public static void LeftTouchArea()
    {
        GameObject cam = World.Object("UICamera");
        // far above the scene, so the touch box stays clear of the scene's colliders
        cam.transform.position = new Vector3(0f, 1000f, -10f);
        cam.AddComponent<Camera>().orthographic = true;
        cam.AddComponent<UICamera>();
        // 10 in front of the camera, on the UI layer
        GameObject left = Box("LeftTouch", cam.transform, cam.transform.position + new Vector3(0f, 0f, 10f), new Vector3(20f, 20f, 1f), "UI");
        left.AddComponent<LeftTouchController>();
    }

    public static void Drag(Vector2 from, Vector2 to)
    {
        // the press is stepped at from before the move, so the drag starts there; the button is
        // left held
        Engine.SetMousePosition(from);
        Engine.HoldKey(KeyCode.Mouse0, true);
        Engine.Step();
        Engine.SetMousePosition(to);
        Engine.Step();
    }
}
