// Builders for what the chapter 00-04 scenes hold: characters, floors, scene triggers, interactive fields, props with
// their Spine listener, the scene's behaviour tree, hierarchy paths the story code finds, and the E button.
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PathologicalGames;
using UnityEngine;

public static class StoryScene
{
    // the scene's objects the story reaches everywhere: input, camera with its fade and follow, the effect manager
    public static Camera Basics()
    {
        World.Object("InputController").AddComponent<InputController>();
        World.Object("EffectMgr").AddComponent<EffectMgr>();
        Camera cam = World.MainCamera(new Vector3(0f, 1f, -10f));
        SceneSplash splash = cam.gameObject.AddComponent<SceneSplash>();
        // All three start curves share one linear 0 to 1 ramp and all three end curves one 1 to 0
        // ramp. A fade therefore follows the same timing whichever variant it picks.
        splash._SceneStartCurve = splash._SceneStartCurve2 = splash._SceneStartCurve3 = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        splash._SceneEndCurve = splash._SceneEndCurve2 = splash._SceneEndCurve3 = AnimationCurve.Linear(0f, 1f, 1f, 0f);
        splash.blackMask = World.Object("BlackMask").AddComponent<UISprite>();
        cam.gameObject.AddComponent<CameraController>();
        cam.gameObject.AddComponent<CameraOffsetYZController>().curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        return cam;
    }

    // "A/B/C": the path's objects, made where missing
    public static GameObject Path(string path)
    {
        // Each segment is looked up under the previous one and created there if missing. The first
        // uses GameObject.Find with a leading slash, which matches root objects only; later ones
        // use Transform.Find on direct children. Example: after Path("Scene_03/DynamicObjects"),
        // Path("Scene_03/DynamicObjects/Part2/Lifter") reuses both and creates Part2 and Lifter.
        Transform parent = null;
        foreach (string part in path.Split('/'))
        {
            Transform t = parent != null ? parent.Find(part) : (GameObject.Find("/" + part) != null ? GameObject.Find("/" + part).transform : null);
            parent = t != null ? t : World.Object(part, parent).transform;
        }
        return parent.gameObject;
    }

    public static GameObject Floor(float x, float width, float top = 0f)
    {
        GameObject go = World.Object("Floor");
        go.layer = LayerMask.NameToLayer("Floor");
        // The box is 1 high and centred half a unit below top, so its upper face lies at top: with
        // top 0 it spans y -1 to 0. Its depth of 20 covers the z offsets the characters use.
        go.transform.position = new Vector3(x, top - 0.5f, 0f);
        go.AddComponent<BoxCollider>().size = new Vector3(width, 1f, 20f);
        return go;
    }

    // a character as its prefab holds it: controller, skeleton with its id, listener, the character, the "Collider" child
    public static T Character<T, L>(string name, int id, Vector3 pos, System.Action<T> setup = null) where T : Character where L : AnimationStateListener
    {
        GameObject go = World.Object(name, Path("Instances").transform);
        // The character is built inactive so every field below is set before its components' Awake
        // runs on SetActive(true) at the end.
        go.SetActive(false);
        go.transform.position = pos;
        CharacterController cc = go.AddComponent<CharacterController>();
        cc.center = new Vector3(0f, 1f, 0f);
        go.AddComponent<SkeletonAnimation>().globalID = id;
        go.AddComponent<L>();
        T cha = go.AddComponent<T>();
        cha.interactivePoint = World.Object("InteractivePoint", go.transform).transform;
        cha.cameraTargetTrans = World.Object("Offset", go.transform).transform;
        // Id 1 gets the ABI animation names and any other id the DD ones; for example, id 2 walks
        // with DD_walk1.
        cha.idleState = new List<string> { id == 1 ? "ABI_stay1" : "DD_stay" };
        cha.Weight = new List<int> { 1 };
        string prefix = id == 1 ? "ABI_" : "DD_";
        cha.walkState = prefix + "walk1";
        cha.jumpState1 = prefix + "jump1_1";
        cha.jumpState2 = prefix + "jump1_2";
        cha.jumpState3 = prefix + "jump1_3";
        cha.canControl = true;
        // Reflection fills public fields only on character types that declare them. A
        // SkeletonUtilityBodyConstraint field gets a child with that component; tinyObject and
        // headAnchor get child transforms of those names; headPlatform gets a box collider 2.5
        // above the origin.
        foreach (System.Reflection.FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(SkeletonUtilityBodyConstraint)) f.SetValue(cha, World.Object("BodyConstraint", go.transform).AddComponent<SkeletonUtilityBodyConstraint>());
            else if (f.Name == "tinyObject" || f.Name == "headAnchor") f.SetValue(cha, World.Object(f.Name, go.transform).transform);
            else if (f.Name == "headPlatform")
            {
                GameObject head = World.Object("Head", go.transform);
                head.transform.localPosition = new Vector3(0f, 2.5f, 0f);
                f.SetValue(cha, head.AddComponent<BoxCollider>());
            }
        }
        // The 1 by 2 by 1 trigger box, centred at height 1, covers the body from the feet up to y
        // 2.
        BoxCollider col = World.Object("Collider", go.transform).AddComponent<BoxCollider>();
        col.isTrigger = true;
        col.center = new Vector3(0f, 1f, 0f);
        col.size = new Vector3(1f, 2f, 1f);
        // setup runs before activation, so components it adds, such as the follow behaviour in
        // Lab, are in place when the character wakes.
        if (setup != null) setup(cha);
        go.SetActive(true);
        return cha;
    }

    public static SceneTrigger Trigger(int id, Vector3 pos, float width = 2f, Transform parent = null)
    {
        GameObject go = World.Object("Trigger" + id, parent);
        // The trigger stays inactive while triggerID and initOpen are set, so it wakes with its
        // id. The box is width wide in x, 3 high and 20 deep; for example, width 2 at x 8 spans x
        // 7 to 9.
        go.SetActive(false);
        go.transform.position = pos;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(width, 3f, 20f);
        SceneTrigger t = go.AddComponent<SceneTrigger>();
        t.triggerID = id;
        t.initOpen = true;
        go.SetActive(true);
        return t;
    }

    // interactive fields spawn their "E" prompt from the scene's "Interactive" pool
    public static InteractiveFieldTest Field(int id, bool open = true)
    {
        // The pool object is made only while no pool named Interactive is registered, so later
        // fields share the first one.
        if (!PoolManager.Pools.ContainsKey("Interactive")) World.Object("Interactive").AddComponent<SpawnPool>();
        GameObject go = World.Object("Field" + id);
        go.SetActive(false);
        InteractiveFieldTest field = go.AddComponent<InteractiveFieldTest>();
        field.ID = id;
        // Passing open as false makes a field that starts closed, as field 208 does in the lab
        // camera test.
        field.InitOpen = open;
        go.SetActive(true);
        return field;
    }

    // a prop or NPC with its Spine skeleton id and a listener
    public static L Prop<L>(int id, string name, Transform parent = null, System.Action<GameObject> more = null) where L : AnimationStateListener
    {
        GameObject go = World.Object(name, parent);
        go.SetActive(false);
        go.AddComponent<SkeletonAnimation>().globalID = id;
        L listener = go.AddComponent<L>();
        // more runs before activation, so components it adds wake together with the listener.
        if (more != null) more(go);
        go.SetActive(true);
        return listener;
    }


    // the E prompt's click gives the E button for one frame
    public static void PressE()
    {
        // The button is held for exactly one step and then released, so one call counts as a
        // single press.
        InputController.Get().Ebutton = true;
        Engine.Step();
        InputController.Get().Ebutton = false;
    }

    // "UI Root/UI" with the NGUI camera that turns clicks into OnClick on its colliders
    public static GameObject UI()
    {
        GameObject root = Path("UI Root");
        // The camera's culling mask is just the UI layer's bit, so it sees and hits only objects
        // on that layer. The share buttons set that layer for this reason.
        root.layer = LayerMask.NameToLayer("UI");
        GameObject cam = World.Object("Camera", root.transform);
        cam.transform.localPosition = new Vector3(0f, 0f, -100f);
        Camera c = cam.AddComponent<Camera>();
        c.orthographic = true;
        // An orthographic size of 360 gives a view 720 units tall, which holds buttons placed
        // between y -100 and 100.
        c.orthographicSize = 360f;
        c.cullingMask = 1 << root.layer;
        cam.AddComponent<UICamera>();
        // Path finds the UI Root made above and adds UI under it.
        return Path("UI Root/UI");
    }

    // Scene_03's second lab: ABI and DD following each other, the elevator with its door and button panel, the lab
    // door (10), the props the retry puts back (triggers 28/29, skeletons 4/19), the fields, the timer and the retry
    public static ABI_Character03 Lab()
    {
        Basics();
        GameObject ui = Path("UI Root/UI");
        UIController hud = ui.AddComponent<UIController>();
        hud.retry = World.Object("Retry", ui.transform);
        // The retry panel and the timer both start hidden.
        hud.retry.SetActive(false);
        GameObject timer = World.Object("Timer", ui.transform);
        timer.SetActive(false);
        timer.AddComponent<TimerController>().curTime = World.Object("Label", timer.transform).AddComponent<UILabel>();
        // A floor centred at x 115 and 60 wide spans x 85 to 145. It lies under ABI at 114, DD at
        // 108, and the zones the lab tests place near 118 and 124.
        Floor(115f, 60f);
        // Each character gets the follow component through setup: it follows at 2 to 3 units and
        // stops at 1.
        System.Action<Character> follow = c =>
        {
            Scene03FollowObject f = c.gameObject.AddComponent<Scene03FollowObject>();
            f.followDistanceMin = 2f;
            f.followDistanceMax = 3f;
            f.stopDistanceMin = f.stopDistanceMax = 1f;
        };
        ABI_Character03 abi = Character<ABI_Character03, ABI_AnimationStateListener03>("ABI", 1, new Vector3(114f, 0f, -1.25f), follow);
        DD_Character03 dd = Character<DD_Character03, DD_AnimationStateListener03>("DD", 2, new Vector3(108f, 0f, -1.2f), follow);
        // DD is not player-controlled; ABI is the current character.
        dd.canControl = false;
        SceneController.Get().curCharacter = abi;

        GameObject lift = Path("Scene_03/DynamicObjects/Part2/Lifter");
        // The lift stays inactive until its door, Obstacles child and button panel exist, so
        // ElevatorController wakes with them in place.
        lift.SetActive(false);
        lift.AddComponent<Animation>();
        ElevatorController elevator = lift.AddComponent<ElevatorController>();
        elevator.door = World.Object("Door", lift.transform).AddComponent<BoxCollider>();
        World.Object("Obstacles", lift.transform);
        World.Object("buttonPanel", lift.transform).AddComponent<TweenScale>().enabled = false;
        lift.SetActive(true);
        Prop<AnimationStateListener>(10, "LabDoor");
        Prop<AnimationStateListener>(4, "superarmor", Path("Scene_03/DynamicObjects").transform);
        Prop<AnimationStateListener>(19, "ddBox", Path("Scene_03/DynamicObjects").transform);
        Prop<AnimationStateListener>(27, "Alarm");
        // Triggers 28 and 29 are made 1 unit wide under Camera and Toy objects among the dynamic
        // objects.
        Trigger(28, new Vector3(171.9f, 15f, -1.277f), 1f, World.Object("Camera", Path("Scene_03/DynamicObjects").transform).transform);
        Trigger(29, new Vector3(111f, 12f, -1.275f), 1f, World.Object("Toy", Path("Scene_03/DynamicObjects").transform).transform);
        // Field 212 is the one the elevator test presses E on.
        foreach (int id in new[] { 203, 204, 205, 210, 212 }) Field(id);
        World.Object("CameraPoint", Path("Scene_03/DynamicObjects/Points/lab02Point").transform).AddComponent<CameraPointController>();
        World.Object("CameraTrigger", Path("Scene_03/Triggers").transform);
        // LifterObstacle starts with its collider off; the blast test expects it to be on
        // afterwards.
        Path("Scene_03/Obstacles/lab02/LifterObstacle").AddComponent<BoxCollider>().enabled = false;
        Path("Scene_03/Obstacles/lab02/DoorObstacle");
        Path("Scene_03/StaticObjects/Part1/lab02/LiftMask").AddComponent<SpriteRenderer>();
        return abi;
    }
}
