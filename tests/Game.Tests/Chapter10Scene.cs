// What chapter 10's scenes hold for the story tests: a floor, ABI, DD and Jamie of chapter 10, Spine props, the HUD's
// panels under "UI Root/UI", and the story's behaviour trees with their tasks.
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public static class Chapter10Scene
{

    public static BoxCollider Floor(float left, float right)
    {
        GameObject go = new GameObject("Floor");
        go.layer = LayerMask.NameToLayer("Floor");
        // the top face lies at y 0; Floor(-50, 50) is centred at x 0 and is 100 m wide
        go.transform.position = new Vector3((left + right) * 0.5f, -0.5f, 0f);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(right - left, 1f, 10f);
        return box;
    }

    public static InputController Input()
    {
        return new GameObject("InputController").AddComponent<InputController>();
    }

    // a Spine object of the scene with its listener, registered by its id
    public static T Prop<T>(int globalID, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        // kept inactive until the id is set, so the listener starts with it
        go.SetActive(false);
        go.AddComponent<SkeletonAnimation>().globalID = globalID;
        T listener = go.AddComponent<T>();
        go.SetActive(true);
        return listener;
    }

    // a behaviour tree of the scene running the given tasks in order

    // UI Root with its camera and the HUD's "UI"
    public static Transform UI()
    {
        GameObject root = new GameObject("UI Root");
        root.layer = LayerMask.NameToLayer("UI");
        // 100 units back, so the panels at z 0 are in front of the camera
        GameObject cam = World.Child("Camera", root.transform, new Vector3(0f, 0f, -100f));
        Camera uc = cam.AddComponent<Camera>();
        uc.orthographic = true;
        // an orthographic size is half the view's height, so the view is 720 units tall
        uc.orthographicSize = 360f;
        // this camera draws only the UI layer, which is why buttons are put on it
        uc.cullingMask = 1 << LayerMask.NameToLayer("UI");
        cam.AddComponent<UICamera>();
        return World.Child("UI", root.transform, Vector3.zero).transform;
    }

    // a panel of buttons under "UI Root/UI", its component added once the buttons are there
    public static T Panel<T>(Transform parent, string name, params string[] buttons) where T : Component
    {
        GameObject go = World.Child(name, parent, Vector3.zero);
        go.SetActive(false);
        for (int i = 0; i < buttons.Length; i++)
        {
            // buttons sit 200 apart from x -200 (three give -200, 0, 200); at 150 wide their
            // colliders leave 50-unit gaps
            GameObject b = World.Child(buttons[i], go.transform, new Vector3(-200f + 200f * i, 0f, 0f));
            b.layer = LayerMask.NameToLayer("UI");
            b.AddComponent<BoxCollider>().size = new Vector3(150f, 60f, 1f);
        }
        // added while the panel is still inactive, so its start-up sees every button
        T panel = go.AddComponent<T>();
        go.SetActive(true);
        return panel;
    }

    // a character's body: skeleton, controller, the "Collider" the triggers look for, camera target, interactive point
    static GameObject Body(string name, int id, Vector3 pos)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = pos;
        go.AddComponent<SkeletonAnimation>().globalID = id;
        go.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        // a 1 x 2 x 1 trigger raised 1 m, covering from the feet to 2 m up
        BoxCollider col = World.Child("Collider", go.transform, Vector3.zero).AddComponent<BoxCollider>();
        col.isTrigger = true;
        col.center = new Vector3(0f, 1f, 0f);
        col.size = new Vector3(1f, 2f, 1f);
        World.Child("target", go.transform, Vector3.zero);
        World.Child("InteractivePoint", go.transform, new Vector3(0.5f, 0f, 0f));
        return go;
    }

    static void Setup(Character ch, string walk, string jump, string idle)
    {
        ch.interactivePoint = ch.transform.Find("InteractivePoint");
        ch.cameraTargetTrans = ch.transform.Find("target");
        ch.idleState = new List<string> { idle };
        ch.Weight = new List<int> { 1 };
        ch.walkState = walk;
        // the digit is appended as given, so "ABI_jump1_" yields ABI_jump1_1 to ABI_jump1_3
        ch.jumpState1 = jump + "1";
        ch.jumpState2 = jump + "2";
        ch.jumpState3 = jump + "3";
    }

    public static ABI_Character10 Abi(Vector3 pos)
    {
        GameObject go = Body("ABI", 1, pos);
        ABI_Character10 abi = go.AddComponent<ABI_Character10>();
        go.AddComponent<ABI_AnimationStateListener10>();
        go.AddComponent<FollowObject>();
        Setup(abi, "ABI_walk1", "ABI_jump1_", "ABI_stay1");
        // added before activation so ABI's start-up sees the constraint and hand
        abi.bodyConstraint = World.Child("Body", go.transform, Vector3.zero).AddComponent<SkeletonUtilityBodyConstraint>();
        abi.tinyObject = World.Child("TinyObject", go.transform, new Vector3(0f, 1f, 0f)).transform;
        go.SetActive(true);
        return abi;
    }

    public static DD_Character10 DD(Vector3 pos)
    {
        GameObject go = Body("DD", 2, pos);
        DD_Character10 dd = go.AddComponent<DD_Character10>();
        go.AddComponent<AnimationStateListener>();
        go.AddComponent<FollowObject>();
        Setup(dd, "DD_walk", "DD_jump1_", "DD_stay");
        // head platform 2.1 m up on the "Head" layer, with the anchor 0.1 m above it
        GameObject head = World.Child("HeadPlatform", go.transform, new Vector3(0f, 2.1f, 0f));
        head.layer = LayerMask.NameToLayer("Head");
        dd.headPlatform = head.AddComponent<BoxCollider>();
        dd.headAnchor = World.Child("HeadAnchor", go.transform, new Vector3(0f, 2.2f, 0f)).transform;
        go.SetActive(true);
        return dd;
    }

    // Jamie with its follow target, and the field around it where ABI can be taken
    public static Jamie_Character10 Jamie(Vector3 pos)
    {
        GameObject go = Body("Jamie", 20, pos);
        Jamie_Character10 jamie = go.AddComponent<Jamie_Character10>();
        go.AddComponent<Jamie_AnimationStateListener>();
        Setup(jamie, "jamie_flywalk", "jamie_jump", "jamie_flystay");
        // a root object, so it does not move with Jamie
        jamie.jamieTarget = new GameObject("JamieTarget").transform;
        // for Jamie at (0, 2, 0) the field is centred at (0, 1, 0) and spans x -1.5 to 1.5 and y
        // -1 to 3
        GameObject field = World.Child("ABIJamieEachOther", go.transform, new Vector3(0f, -1f, 0f));
        BoxCollider box = field.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(3f, 4f, 2f);
        field.AddComponent<ABIJamieEachOther>();
        go.SetActive(true);
        return jamie;
    }

    // ABI, DD and Jamie of chapter 10 on a floor
    public static Jamie_Character10 Trio(Vector3 abiPos, Vector3 jamiePos)
    {
        Floor(-50f, 50f);
        Input();
        // DD stands 20 m off, away from ABI and Jamie
        DD(new Vector3(-20f, 0f, 0f));
        Abi(abiPos);
        return Jamie(jamiePos);
    }
}
