// What the scenes of chapters 06 and 07 hold, as far as their story steps need it.
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;

/// <summary>
/// Builders shared by the chapter 06 and 07 tests. Most add components to an inactive object and
/// activate it last, so under Unity's rule Awake and OnEnable run only after the fields set here
/// are in place.
/// </summary>
public static class Chapter0607Scene
{
    /// <summary>
    /// Tests drive the game by setting this component's Ebutton, Tbutton and y fields directly.
    /// </summary>
    public static InputController Input()
    {
        return World.Object("InputController").AddComponent<InputController>();
    }

    // a floor of the given layer whose top is at y = 0
    public static void Floor(string layer, float fromX, float toX)
    {
        // The box is one unit tall and centred at y = -0.5, so its top is at y = 0; Floor("Floor",
        // -10, 0) gives a box 10 wide centred at x = -5.
        GameObject floor = World.Object(layer);
        floor.layer = LayerMask.NameToLayer(layer);
        floor.transform.position = new Vector3((fromX + toX) / 2f, -0.5f, 0f);
        floor.AddComponent<BoxCollider>().size = new Vector3(toX - fromX, 1f, 4f);
    }

    // a playable character (ABI = 1, DD = 2) standing at x on a floor at y = 0, under control (with the scene's follow
    // behaviour when given)
    public static T Character<T, L>(int id, float x, System.Type follow = null) where T : Character where L : AnimationStateListener
    {
        // Any id other than 1 gets DD's object and animation names.
        GameObject go = World.Object(id == 1 ? "ABI" : "DD");
        go.SetActive(false);
        go.transform.position = new Vector3(x, 0f, 0f);
        go.AddComponent<SkeletonAnimation>().globalID = id;
        CharacterController controller = go.AddComponent<CharacterController>();
        // With the default height of 2, a centre at y = 1 puts the controller's bottom on the
        // floor's top.
        controller.center = new Vector3(0f, 1f, 0f);
        GameObject body = World.Object("Collider", go.transform);
        body.transform.localPosition = new Vector3(0f, 1f, 0f);
        body.AddComponent<BoxCollider>().isTrigger = true;
        if (follow != null)
        {
            go.AddComponent(follow);
        }
        T cha = go.AddComponent<T>();
        go.AddComponent<L>();
        cha.interactivePoint = World.Object("InteractivePoint", go.transform).transform;
        cha.cameraTargetTrans = World.Object("CameraTarget", go.transform).transform;
        cha.idleState = new List<string> { id == 1 ? "ABI_stay1" : "DD_stay" };
        cha.Weight = new List<int> { 10 };
        cha.walkState = id == 1 ? "ABI_walk1" : "DD_walk";
        cha.jumpState1 = id == 1 ? "ABI_jump1_1" : "DD_jump1_1";
        cha.jumpState2 = id == 1 ? "ABI_jump1_2" : "DD_jump1_2";
        cha.jumpState3 = id == 1 ? "ABI_jump1_3" : "DD_jump1_3";
        cha.jumpEffect = Engine.Prefab("JumpEffect");
        // Set by reflection on T, so T must have a public field named tinyObject; otherwise
        // GetField returns null and SetValue throws.
        typeof(T).GetField("tinyObject").SetValue(cha, World.Object("tinyObject", go.transform).transform);
        go.SetActive(true);
        // Set after activation; the character built last becomes the scene's current character.
        cha.canControl = true;
        SceneController.Get().curCharacter = cha;
        return cha;
    }

    // a carried item (a body held still) with its pick-up trigger and interactive field of the same id; a Spine item
    // (napkin) is also the SkeletonAnimation of that id
    public static Transform Item(string name, int id, Vector3 position, Transform parent = null, bool spine = false)
    {
        GameObject item = World.Object(name, parent);
        item.SetActive(false);
        item.transform.position = position;
        // Kinematic so it holds its place; callers that want it movable clear isKinematic
        // themselves.
        item.AddComponent<Rigidbody>().isKinematic = true;
        if (spine)
        {
            item.AddComponent<SkeletonAnimation>().globalID = id;
        }
        item.SetActive(true);
        // The trigger and field are children of the item, so tests reach the item as the trigger's
        // parent.
        Trigger(id, item.transform, position, new Vector3(2f, 3f, 4f));
        Field(id, item.transform);
        return item.transform;
    }

    public static SceneTrigger Trigger(int id, Transform parent, Vector3 position, Vector3 size)
    {
        GameObject go = World.Object("Trigger" + id, parent);
        go.SetActive(false);
        // Set in world space, so a trigger under a moved parent still starts at the requested
        // point.
        go.transform.position = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        SceneTrigger trigger = go.AddComponent<SceneTrigger>();
        trigger.triggerID = id;
        trigger.initOpen = true;
        go.SetActive(true);
        return trigger;
    }

    // an interactive field as the scene registers it (its hint UI is not shown here)
    public static InteractiveFieldTest Field(int id, Transform parent)
    {
        GameObject go = World.Object("Field" + id, parent);
        go.SetActive(false);
        InteractiveFieldTest field = go.AddComponent<InteractiveFieldTest>();
        field.ID = id;
        field.InitOpen = true;
        go.SetActive(true);
        // Disabled only after activation, so its start-up has run once; a disabled component gets
        // no Update calls.
        field.enabled = false;
        return field;
    }

    public static SkeletonAnimation Spine(int id, string name, Vector3 position)
    {
        GameObject go = World.Object(name);
        go.SetActive(false);
        go.transform.position = position;
        go.AddComponent<SkeletonAnimation>().globalID = id;
        go.SetActive(true);
        return go.GetComponent<SkeletonAnimation>();
    }

    // a story tree of the scene, running the given tasks

    public static PlayAnimation Play(int id, string animation)
    {
        PlayAnimation play = new PlayAnimation();
        // waitComplete holds the task until the animation ends.
        play.animationDataList = new List<PlayAnimation.AnimationData>
        {
            new PlayAnimation.AnimationData { objectID = id, animationName = animation, waitComplete = true }
        };
        return play;
    }

    public static LockControl Control(int id, bool canControl)
    {
        LockControl control = new LockControl();
        control.controlList = new List<LockControl.Data> { new LockControl.Data { objectID = id, canControl = canControl } };
        return control;
    }

    public static string Playing(int id)
    {
        // Reads track 0 of the skeleton found by id; null when nothing plays on it.
        Spine.TrackEntry entry = SceneController.Get().GetSkeletonAnimationByID(id).state.GetCurrent(0);
        return entry == null ? null : entry.Animation.Name;
    }
}
