// What a chapter scene holds for its characters: floors, the main camera, the HUD's touch areas and input, and ABI and DD
// of Scene_00 with their Spine listeners; plus a player's finger on the screen.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builders that put a chapter's floors, cameras, HUD and characters into the test world. Each call
/// adds new objects and never looks for ones already there.
/// </summary>
public static class CharacterScene
{

    // a solid box whose top is at y=top, on the given layer
    public static BoxCollider Floor(float left, float right, float top = 0f, string layer = "Floor")
    {
        // The object is named after its layer. A layer name missing from the project's layer list
        // makes NameToLayer return -1.
        GameObject go = new GameObject(layer);
        go.layer = LayerMask.NameToLayer(layer);
        // The box is 1 high, so a centre at top - 0.5 puts its upper face at top. Floor(2, 4, 2)
        // is centred at (3, 1.5) and fills y 1..2.
        go.transform.position = new Vector3((left + right) * 0.5f, top - 0.5f, 0f);
        BoxCollider box = go.AddComponent<BoxCollider>();
        // 10 deep in z, so anything within 5 of z 0 stands on it.
        box.size = new Vector3(right - left, 1f, 10f);
        return box;
    }

    // a trigger box around a point of the level
    public static T Zone<T>(string name, Vector3 center, Vector3 size) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.position = center;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        // T goes on last, so its Awake already sees a trigger collider of the final size.
        return go.AddComponent<T>();
    }

    public static CameraController MainCamera(float x, Transform left, Transform right)
    {
        Camera cam = World.MainCamera(new Vector3(x, 1f, -10f));
        CameraController cc = cam.gameObject.AddComponent<CameraController>();
        // The borders are assigned after AddComponent has run the controller's Awake, so only code
        // from Start on sees them. J26 passes null for both.
        cc.leftBorder = left;
        cc.rightBorder = right;
        return cc;
    }

    // UI Root with its camera (one UI unit a pixel) and the HUD, away from the level
    static Transform UIRoot()
    {
        GameObject root = new GameObject("UI Root");
        // Raised 10000 so the HUD colliders sit far from anything in the level.
        root.transform.position = new Vector3(0f, 10000f, 0f);
        GameObject cam = World.Child("Camera", root.transform, new Vector3(0f, 0f, -100f));
        Camera uc = cam.AddComponent<Camera>();
        uc.orthographic = true;
        // Half the screen height in world units gives one unit per pixel. A 720-pixel-high screen
        // gives a size of 360.
        uc.orthographicSize = Screen.height * 0.5f;
        // This camera draws only the UI layer. Tap finds it through that layer.
        uc.cullingMask = 1 << LayerMask.NameToLayer("UI");
        cam.AddComponent<UICamera>();
        // Parented without keeping world position, so "UI" sits at the root's origin. Head later
        // finds it by the path "UI Root/UI".
        new GameObject("UI").transform.SetParent(root.transform, false);
        root.transform.Find("UI").gameObject.AddComponent<UIController>();
        return root.transform;
    }

    // a touch area on the HUD: x from -1 (left edge) to 1 (right edge) of the screen
    static GameObject Area(string name, Transform root, float from, float to)
    {
        // With one unit per pixel and the UI camera centred on the root, x = (from + to) / 4 *
        // width is the area's middle. On a 1280-wide screen the left half (-1..0) is centred at
        // -320 and is 640 wide.
        GameObject go = World.Child(name, root, new Vector3((from + to) * 0.25f * Screen.width, 0f, 0f));
        go.layer = LayerMask.NameToLayer("UI");
        go.AddComponent<BoxCollider>().size = new Vector3((to - from) * 0.5f * Screen.width, Screen.height, 1f);
        return go;
    }

    // the head portrait that switches ABI and DD: "UI Root/UI/Head"
    public static UI_ChangeCharacter Head()
    {
        // Needs a UI Root, so call it after Controls or TapControls.
        Transform ui = GameObject.Find("UI Root/UI").transform;
        GameObject head = World.Child("Head", ui, new Vector3(-560f, 280f, 0f));
        head.layer = LayerMask.NameToLayer("UI");
        head.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
        UI_ChangeCharacter change = head.AddComponent<UI_ChangeCharacter>();
        change.abiHead = World.Child("ABI", head.transform, Vector3.zero);
        change.ddHead = World.Child("DD", head.transform, Vector3.zero);
        // The UIController reaches the portrait only through changeCha. J15's Scene_00 test clears
        // it to see the unlock set it again.
        ui.GetComponent<UIController>().changeCha = change;
        return change;
    }

    // the left (move, E) and right (jump, Q) halves of the screen, and the InputController
    public static InputController Controls()
    {
        Transform root = UIRoot();
        Area("LeftTouch", root, -1f, 0f).AddComponent<LeftTouchController>();
        Area("RightTouch", root, 0f, 1f).AddComponent<RightTouchController>();
        return new GameObject("InputController").AddComponent<InputController>();
    }

    // tap to move: the whole screen, the "Circle" pool of tap ripples, and the InputController; the touch halves stay
    // (their colliders off), as they still let go of E and jump each frame
    public static IOSMoveController TapControls()
    {
        Transform root = UIRoot();
        Area("LeftTouch", root, -1f, 0f).AddComponent<LeftTouchController>().GetComponent<Collider>().enabled = false;
        Area("RightTouch", root, 0f, 1f).AddComponent<RightTouchController>().GetComponent<Collider>().enabled = false;
        // The ripple pool exists before IOSMoveController is added, so it is there from the
        // controller's first frame.
        GameObject pool = new GameObject("Circle");
        pool.transform.SetParent(root, false);
        pool.AddComponent<PathologicalGames.SpawnPool>();
        IOSMoveController move = Area("Move", root, -1f, 1f).AddComponent<IOSMoveController>();
        move.circlePrefab = Engine.Prefab("UI_Circle").transform;
        // The ripple prefab gets its UI_Circle here, before any tap can use it.
        move.circlePrefab.gameObject.AddComponent<UI_Circle>();
        // The InputController is not returned; tests reach it through InputController.Get().
        new GameObject("InputController").AddComponent<InputController>();
        return move;
    }

    // the "Interactive" pool of prompts above the tap area, and a jump controller on the character showing them
    public static JumpController JumpPrompts(Character ch)
    {
        // Needs a UI Root. At z -1 the prompts sit in front of the full-screen Move area.
        GameObject pool = World.Child("Interactive", GameObject.Find("UI Root").transform, new Vector3(0f, 0f, -1f));
        pool.AddComponent<PathologicalGames.SpawnPool>();
        GameObject prompt = Engine.Prefab("UI_Interactive");
        prompt.layer = LayerMask.NameToLayer("UI");
        // The prompt is on the UI layer with an 80x80 box, so a tap through the UI camera can hit
        // it.
        prompt.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
        // Both tweens start disabled so nothing plays until the prompt uses them.
        prompt.AddComponent<TweenScale>().enabled = false;
        prompt.AddComponent<TweenAlpha>().enabled = false;
        UI_Interactive ui = prompt.AddComponent<UI_Interactive>();
        ui.sprite = World.Child("Sprite", prompt.transform, Vector3.zero).AddComponent<UISprite>();
        ui.curve_1 = ui.curve_2 = ui.curve_3 = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        JumpController jump = World.Child("JumpController", ch.transform, new Vector3(0f, 2f, 0f)).AddComponent<JumpController>();
        jump.jumpPrefab = prompt.transform;
        ch.jumpCtrl = jump;
        return jump;
    }

    // a tap on a HUD object where the UI camera shows it
    public static void Tap(GameObject ui)
    {
        // The object must be on a layer some camera draws. Press and Release take a frame each, so
        // the tap lasts one frame.
        Vector3 p = NGUITools.FindCameraForLayer(ui.layer).WorldToScreenPoint(ui.transform.position);
        Press(p.x, p.y);
        Release();
    }

    // the screen point a player touches to point at a world point on the characters' plane
    public static Vector3 ScreenOf(Vector3 world)
    {
        // Uses the camera tagged MainCamera. The returned z is depth, and Press ignores it.
        return Camera.main.WorldToScreenPoint(world);
    }

    // a finger on the screen: down, moved, up; each a frame
    public static void Press(float x, float y)
    {
        // The position is set before the button goes down, so the first pressed frame already sees
        // the finger where it lands.
        Engine.SetMousePosition(new Vector3(x, y, 0f));
        Engine.PressKey(KeyCode.Mouse0);
        Engine.Step();
    }

    public static void MoveTo(float x, float y)
    {
        Engine.SetMousePosition(new Vector3(x, y, 0f));
        Engine.Step();
    }

    public static void Release()
    {
        Engine.ReleaseKey(KeyCode.Mouse0);
        Engine.Step();
    }

    // a character's body as the chapter prefabs hold it: skeleton, controller, the "Collider" the triggers look for,
    // the camera target, Offset, interactive point
    static GameObject Body(string name, int id, Vector3 pos)
    {
        GameObject go = new GameObject(name);
        // The body is built inactive, so its components wait for Awake and OnEnable until Abi or
        // DD has filled their fields and activates it.
        go.SetActive(false);
        // Each character has a layer of its own name. J12's platform test turns off collisions by
        // these layers.
        go.layer = LayerMask.NameToLayer(name);
        go.transform.position = pos;
        go.AddComponent<SkeletonAnimation>().globalID = id;
        // With the default height of 2, a centre at 1 puts the capsule on y 0..2, feet at the
        // object's origin. The trigger box below covers the same span.
        go.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        BoxCollider col = World.Child("Collider", go.transform, Vector3.zero).AddComponent<BoxCollider>();
        col.isTrigger = true;
        col.center = new Vector3(0f, 1f, 0f);
        col.size = new Vector3(1f, 2f, 1f);
        World.Child("target", go.transform, Vector3.zero);
        World.Child("Offset", go.transform, Vector3.zero);
        World.Child("InteractivePoint", go.transform, new Vector3(0.5f, 0f, 0f));
        return go;
    }

    static void Setup(Character ch, string walk, string jump, params string[] idle)
    {
        ch.interactivePoint = ch.transform.Find("InteractivePoint");
        ch.cameraTargetTrans = ch.transform.Find("target");
        ch.idleState = new List<string>(idle);
        ch.Weight = new List<int>();
        // One weight of 1 per idle name keeps the two lists the same length and the idles equally
        // likely.
        foreach (string s in idle) ch.Weight.Add(1);
        ch.walkState = walk;
        // The three jump phases are named prefix + 1..3, for example "ABI_jump1_1" and
        // "ABI_jump1_3".
        ch.jumpState1 = jump + "1";
        ch.jumpState2 = jump + "2";
        ch.jumpState3 = jump + "3";
        ch.jumpEffect = Engine.Prefab("JumpEffect");
        FollowObject follow = ch.gameObject.AddComponent<FollowObject>();
        // J16 checks DD's stop against these ranges.
        follow.followDistanceMin = 3f;
        follow.followDistanceMax = 4f;
        follow.stopDistanceMin = 1f;
        follow.stopDistanceMax = 2f;
    }

    public static ABI_Character00 Abi(Vector3 pos)
    {
        GameObject go = Body("ABI", 1, pos);
        ABI_Character00 abi = go.AddComponent<ABI_Character00>();
        go.AddComponent<ABI_AnimationStateListener00>();
        Setup(abi, "ABI_walk1", "ABI_jump1_", "ABI_stay1", "ABI_stay2");
        abi.unableWalk1 = "ABI_unablewalk1";
        abi.unableWalk2 = "ABI_unablewalk2";
        abi.bodyConstraint = World.Child("Body", go.transform, Vector3.zero).AddComponent<SkeletonUtilityBodyConstraint>();
        // trigger 101 in front of ABI: what it touches there ("TooHigh") tells the game why ABI cannot walk on
        GameObject front = World.Child("Front", go.transform, new Vector3(0.75f, 1f, 0f));
        front.AddComponent<BoxCollider>().isTrigger = true;
        SceneTrigger trigger = front.AddComponent<SceneTrigger>();
        trigger.triggerID = 101;
        trigger.initOpen = true;
        go.SetActive(true);
        return abi;
    }

    // ABI under the player's control, DD following it, as a chapter starts
    public static DD_Character00 Pair(ABI_Character00 abi, Vector3 ddPos)
    {
        DD_Character00 dd = DD(ddPos);
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        // One frame passes with ABI in control before abi.ani is handed to DD's follow.
        Engine.Step();
        dd.follow.SetTarget(abi.ani);
        return dd;
    }

    public static DD_Character00 DD(Vector3 pos)
    {
        // Creates an IntroductionController when none exists, so DD always has one. canChange
        // starts true; J15's Scene_00 test turns it off afterwards.
        if (IntroductionController.Get() == null || !IntroductionController.Get())
        {
            new GameObject("Introduction").AddComponent<IntroductionController>();
        }
        IntroductionController.Get().canChange = true;
        GameObject go = Body("DD", 2, pos);
        DD_Character00 dd = go.AddComponent<DD_Character00>();
        go.AddComponent<DD_AnimationStateListener00>();
        Setup(dd, "DD_walk", "DD_jump1_", "DD_stay");
        // the top of DD's head, where ABI can stand (3.09 above DD's feet, as ABI_interactwithdd climbs)
        GameObject head = World.Child("HeadPlatform", go.transform, new Vector3(0f, 2.99f, 0f));
        head.layer = LayerMask.NameToLayer("Head");
        // The 0.2-high box centred at 2.99 has its top at 2.99 + 0.1 = 3.09, the height of
        // HeadAnchor.
        head.AddComponent<BoxCollider>().size = new Vector3(1f, 0.2f, 4f);
        dd.headPlatform = head.GetComponent<BoxCollider>();
        dd.headAnchor = World.Child("HeadAnchor", go.transform, new Vector3(0f, 3.09f, 0f)).transform;
        go.SetActive(true);
        return dd;
    }

    // Jamie, the drone (id 20): a floating rigidbody that flies after its target point "DynamicObjects/Points/JamieTarget"
    public static JamieFollowController Jamie(Vector3 pos)
    {
        GameObject points = World.Child("Points", new GameObject("DynamicObjects").transform, Vector3.zero);
        GameObject target = World.Child("JamieTarget", points.transform, pos);
        target.AddComponent<JamieTargetTrigger>();
        GameObject go = new GameObject("Jamie");
        // Built inactive, as Body does, until its fields are set.
        go.SetActive(false);
        go.transform.position = pos;
        go.AddComponent<SkeletonAnimation>().globalID = 20;
        // No gravity, so only the follow controller moves it.
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<Jamie_AnimationStateListener>();
        JamieFollowController jamie = go.AddComponent<JamieFollowController>();
        jamie.velocity = 3f;
        jamie.distance_1 = 1f;
        jamie.distance_2 = 4f;
        jamie.height = 2f;
        jamie.heightFloat = 0.2f;
        jamie.smoothTime = 0.3f;
        jamie.idleMoveRadius = 1;
        jamie.follow = true;
        go.SetActive(true);
        return jamie;
    }
}
