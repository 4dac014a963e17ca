/*
 * Tests the story scenes end to end: the opening, chapter 00's door and stove, chapter 02's
 * restaurant and exit, chapter 03's elevator, camera heights and blast, and chapter 04's well
 * cover and ending. Each test builds objects with StoryScene and puts a behaviour tree on
 * SceneController through World.Tree, usually a scene condition followed by tasks such as those
 * Play and Lock build. It then drives input and time and checks animation states, objects, sounds,
 * scenes and the PlayerPrefs keys SceneID, SavePoint and CompleteScene.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so World.Reset runs before each one.
    /// </summary>
    public StoryTests() { World.Reset(); }

    static PlayAnimation Play(int id, string name, bool wait = false)
    {
        PlayAnimation task = new PlayAnimation();
        // The task has one entry; wait sets waitComplete, which the well cover test turns on.
        task.animationDataList = new List<PlayAnimation.AnimationData> { new PlayAnimation.AnimationData { objectID = id, animationName = name, waitComplete = wait } };
        return task;
    }

    public static LockControl Lock(int id)
    {
        LockControl task = new LockControl();
        // The task has one entry, which sets canControl to false for the given id.
        task.controlList = new List<LockControl.Data> { new LockControl.Data { objectID = id, canControl = false } };
        return task;
    }

    [Fact]
    public void J08_OpeningMovesAbiAndDDThenSplashLoadsScene02()
    {
        // Build order: MainScene 0, Scene_00 1, Opening 2, Scene_02 3.
        Engine.scenesInBuild.AddRange(new[] { "MainScene", "Scene_00", "Opening", "Scene_02" });
        Camera cam = StoryScene.Basics();
        // The camera's 8 s opening clip; after one step the test expects it to be playing along
        // with the win_loop music.
        cam.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "opening", length = 8f };
        cam.gameObject.AddComponent<OpeningController>();
        Transform abi = StoryScene.Prop<AnimationStateListener>(1, "ABI").transform;
        Transform dd = StoryScene.Prop<AnimationStateListener>(2, "DD").transform;
        Engine.Step();
        Assert.True(cam.GetComponent<Animation>().isPlaying);
        Assert.True(AudioController.IsPlaying("win_loop"));

        // the camera clip's events, at the times the clip calls them
        cam.gameObject.SendMessage("MovePerson");
        // DD is stopped 1.5 s after the move starts and ABI 0.5 s later. This leaves ABI between x
        // 2.1 and 2.25 and DD between 0.54 and 0.6, each in its idle pose.
        Engine.Run(1.5f);
        cam.gameObject.SendMessage("StopMovedd");
        Engine.Run(0.5f);
        cam.gameObject.SendMessage("StopMoveAbi");
        Assert.InRange(abi.position.x, 2.1f, 2.25f);
        Assert.InRange(dd.position.x, 0.54f, 0.6f);
        Assert.Equal("ABI_inthesand_stay", abi.GetComponent<AnimationStateListener>().curState);
        Assert.Equal("DD_stayBACK", dd.GetComponent<AnimationStateListener>().curState);

        // SavePoint is set to 4 so the test can see Splash reset it to 0 while it saves SceneID 2
        // and CompleteScene 1.
        PlayerPrefs.SetInt("SavePoint", 4);
        cam.gameObject.SendMessage("Splash");
        Engine.Run(1.2f);
        Assert.Equal("Scene_02", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt("SceneID"));
        Assert.Equal(0, PlayerPrefs.GetInt("SavePoint"));
        Assert.Equal(1, PlayerPrefs.GetInt("CompleteScene"));
    }

    [Fact]
    public void J24_00_DDOpensTheDoorWithEAndTheHouseFadesToTheOpening()
    {
        // Build index 2 is Opening, which the fade at the end is expected to load.
        Engine.scenesInBuild.AddRange(new[] { "MainScene", "Scene_00", "Opening" });
        StoryScene.Basics();
        World.Object("Introduction").AddComponent<IntroductionController>().canChange = true;
        // lights 3 starts inactive. GameObject.Find finds only active objects, so finding it later
        // means the door has switched it on.
        World.Object("lights 3", StoryScene.Path("Scene_00/InDoor/Light").transform).SetActive(false);
        StoryScene.Floor(0f, 40f);
        StoryScene.Character<ABI_Character00, ABI_AnimationStateListener00>("ABI", 1, new Vector3(-6f, 0f, 0f));
        DD_Character00 dd = StoryScene.Character<DD_Character00, DD_AnimationStateListener00>("DD", 2, new Vector3(5f, 0f, 0f));
        // A 1 s opendoor clip whose event at 0.5 s has the same name as the clip.
        Engine.DefineAnimation(dd.ani, "DD_opendoor", 1f, (0.5f, "DD_opendoor"));
        StoryScene.Trigger((int)TriggerID.DDInteractiveDoor, new Vector3(5f, 1f, 0f));
        // Tree: the DDOpenDoor condition, then lock DD (id 2), then play DD_opendoor on it.
        World.Tree("SceneController", new Scene00Condition { condition = Scene00Condition.Condition.DDOpenDoor }, Lock(2), Play(2, "DD_opendoor"));
        SceneController.Get().curCharacter = dd;
        Engine.Run(0.2f);
        // Before E is pressed, DD stands idle inside the door trigger at x 5.
        Assert.Equal("DD_stay", dd.aniStateListener.curState);

        StoryScene.PressE();
        Assert.Equal("DD_opendoor", dd.aniStateListener.curState);
        Engine.Run(0.6f);
        Assert.True(GameObject.Find("Scene_00/InDoor/Light/lights 3") != null);
        // 1.8 s after the press, the fade has loaded build index 2.
        Engine.Run(1.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void J24_00_EOutsideTheTriggerOrOnAnotherPromptDoesNothing()
    {
        StoryScene.Basics();
        StoryScene.Floor(0f, 40f);
        ABI_Character00 abi = StoryScene.Character<ABI_Character00, ABI_AnimationStateListener00>("ABI", 1, new Vector3(0f, 0f, 0f));
        // The stove trigger is 2 wide at x 8, so it spans x 7 to 9 and ABI at 0 is outside it.
        StoryScene.Trigger((int)TriggerID.ABIOnStove, new Vector3(8f, 1f, 0f));
        Scene00Condition stove = new Scene00Condition { condition = Scene00Condition.Condition.ABIInteractWithStove };
        World.Tree("SceneController", stove, Lock(1), Play(1, "ABI_playstove"));
        Engine.Step();
        StoryScene.PressE();
        Assert.NotEqual("ABI_playstove", abi.aniStateListener.curState);

        abi.transform.position = new Vector3(8f, 0f, 0f);
        // Inside the trigger, E still does nothing while interactiveID names the door. Only the
        // stove's id lets the tree play ABI_playstove with its sound.
        SceneController.Get().interactiveID = (int)InteractiveType.DDInteractiveDoor;
        Engine.Step();
        StoryScene.PressE();
        Assert.NotEqual("ABI_playstove", abi.aniStateListener.curState);

        SceneController.Get().interactiveID = (int)InteractiveType.ABIOnStove;
        StoryScene.PressE();
        Assert.Equal("ABI_playstove", abi.aniStateListener.curState);
        Assert.True(AudioController.IsPlaying("ABI_playstove"));
    }

    static void Town()
    {
        StoryScene.Basics();
        // These are the Path objects the chapter 02 code looks up; the shop box's collider starts
        // off.
        StoryScene.Path("Scene_02/Obstacles/Shop/Box").AddComponent<BoxCollider>().enabled = false;
        StoryScene.Path("Scene_02/Obstacles/Shop/Shop2f");
        StoryScene.Path("Scene_02/Obstacles/Restaurant/Chairs");
        World.Object("LiftLeftPoint");
        World.Object("LiftRightPoint");
        StoryScene.Floor(0f, 60f);
        StoryScene.Character<ABI_Character02, ABI_AnimationStateListener02>("ABI", 1, new Vector3(10f, 0f, 0f));
        StoryScene.Character<DD_Character02, DD_AnimationStateListener02>("DD", 2, new Vector3(-10f, 0f, 0f));
    }

    [Fact]
    public void J24_02_EnteringTheRestaurantStopsTheTruckAndMovesTheCamera()
    {
        Town();
        // The truck's character controller and controller are added through more, before
        // activation. The truck then goes to x -20, with its garbage trigger 31 at -25.
        GarbageTruckController truck = StoryScene.Prop<GarbageTruck_AnimationStateListener>(6, "GarbageTruck", null, go =>
        {
            go.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
            go.AddComponent<GarbageTruckController>();
        }).GetComponent<GarbageTruckController>();
        truck.transform.position = new Vector3(-20f, 0f, 0f);
        StoryScene.Trigger(31, new Vector3(-25f, 1f, 0f), 1f, World.Object("Garbage").transform);
        GameObject point = World.Object("CameraPoint", StoryScene.Path("Scene_02/DynamicObject/Points/RestaurantCameraPoint").transform);
        point.AddComponent<CameraPointController>().enabled = false;
        // Trigger 42 sits at x 10, where Town placed ABI.
        StoryScene.Trigger(42, new Vector3(10f, 1f, 0f));
        World.Tree("SceneController", new Scene02Condition { condition = Scene02Condition.Condition.EnterRestaurant });
        truck.startUp = true;
        Engine.Step();

        // With interactiveID 301, the E press is expected to stop the truck and enable the
        // restaurant camera point.
        SceneController.Get().interactiveID = 301;
        StoryScene.PressE();
        Assert.False(truck.startUp);
        Assert.True(point.GetComponent<CameraPointController>().enabled);
    }

    [Fact]
    public void J24_02_LeavingTheTownGoesThroughTheLoaderToScene03()
    {
        // The loader scene holds no objects, so the handler adds JumpToScene when that scene
        // loads.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "JumpToScene") World.Object("JumpToScene").AddComponent<JumpToScene>();
        };
        // Progress before the exit is CompleteScene 1 and SavePoint 6. Afterwards the test expects
        // SceneID 3, SavePoint 0 and CompleteScene 2.
        PlayerPrefs.SetInt("CompleteScene", 1);
        PlayerPrefs.SetInt("SavePoint", 6);
        World.Tree("SceneController", new Scene02Condition { condition = Scene02Condition.Condition.JumpToScene_03 });
        // On the first step the condition loads JumpToScene with Scene_03 as its target; on the
        // second the loader loads Scene_03.
        Engine.Step();
        Assert.Equal("JumpToScene", SceneManager.GetActiveScene().name);
        Assert.Equal("Scene_03", SceneController.Get().jumpToSceneName);
        Engine.Step();
        Assert.Equal("Scene_03", SceneManager.GetActiveScene().name);
        Assert.Equal(3, PlayerPrefs.GetInt("SceneID"));
        Assert.Equal(0, PlayerPrefs.GetInt("SavePoint"));
        Assert.Equal(2, PlayerPrefs.GetInt("CompleteScene"));
    }

    [Fact]
    public void J24_03_EAtTheElevatorOpensTheLabDoorOnTheFirstFloor()
    {
        ABI_Character03 abi = StoryScene.Lab();
        // Trigger 38 sits at x 114, where Lab placed ABI.
        StoryScene.Trigger(38, new Vector3(114f, 1f, 0f));
        World.Tree("SceneController", new Scene03Condition { condition = Scene03Condition.Condition.PressElevatorOutside }, Lock(1));
        Engine.Step();
        Assert.Equal(1, ElevatorController.Instance.curFloor);

        // Field 212 is one of the lab fields. E there opens lab door 10 and removes DoorObstacle,
        // and through Lock(1) it takes control away from ABI.
        SceneController.Get().interactiveID = 212;
        StoryScene.PressE();
        Assert.Equal("open", SceneController.Get().GetSkeletonAnimationByID(10).stateListener.curState);
        Assert.Null(GameObject.Find("Scene_03/Obstacles/lab02/DoorObstacle"));
        Assert.False(abi.canControl);
    }

    [Fact]
    public void J24_03_InTheLabTheCameraRisesToAbisFloorAndTheDoorFieldFollowsIt()
    {
        ABI_Character03 abi = StoryScene.Lab();
        InteractiveFieldTest door = StoryScene.Field(208, false);
        PlayerPrefs.SetInt("SavePoint", 3);
        foreach (float y in new[] { 16.12f, 13.5f })
        {
            GameObject zone = World.Object("CameraY" + y);
            // The zone for 16.12 goes to x 118 and the one for 13.5 to x 124, each 2 wide.
            zone.transform.position = new Vector3(y > 14f ? 118f : 124f, 1f, 0f);
            BoxCollider box = zone.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(2f, 3f, 20f);
            zone.AddComponent<ABICameraYPosition>().yNum = y;
        }
        World.Tree("SceneController", new Scene03Condition { condition = Scene03Condition.Condition.EnterLabFromCorrider_02 });
        // The camera starts at y 14, between the two heights.
        Camera.main.transform.position = new Vector3(117.5f, 14f, -10f);
        Engine.Step();
        Assert.True(abi.needChangeCameraY);
        // Entering from the corridor marks ABI's lab as 2 and asks for camera height changes.
        Assert.Equal(2, abi.labNum);

        // Walking right until ABI passes x 118 puts it in the 16.12 zone, which also shows the
        // closed door field. 2.5 s later the camera y is 16.12 to two decimals.
        InputController.Get().x = 1f;
        while (abi.transform.position.x < 118f) Engine.Step();
        InputController.Get().x = 0f;
        Assert.Equal(16.12f, abi.cameraYnum);
        Assert.True(door.gameObject.activeSelf);
        Engine.Run(2.5f);
        Assert.Equal(16.12f, Camera.main.transform.position.y, 2);

        InputController.Get().x = 1f;
        while (abi.transform.position.x < 124f) Engine.Step();
        Assert.Equal(13.5f, abi.cameraYnum);
        Assert.False(door.gameObject.activeSelf);
    }

    [Fact]
    public void J24_03_TheFirstBlastStopsDDAndFixesTheCameraOnTheElevator()
    {
        ABI_Character03 abi = StoryScene.Lab();
        DD_Character03 dd = SceneController.Get().GetCharacterByID(2) as DD_Character03;
        GameObject blast = World.Object("CameraFixX");
        // The blast zone is 1 wide at x 118, spanning 117.5 to 118.5, so stopping at 117.6 is
        // inside it. objectID 1 ties the zone to ABI, and Xpos 128 is where the camera is held.
        blast.transform.position = new Vector3(118f, 1f, 0f);
        BoxCollider box = blast.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1f, 3f, 20f);
        CameraFixXTrigger fix = blast.AddComponent<CameraFixXTrigger>();
        fix.objectID = 1;
        fix.Xpos = 128f;
        // canChangeCharacter starts true so the test can see the blast turn it off and then back
        // on.
        SceneController.Get().canChangeCharacter = true;
        Engine.Step();
        // The timer is started with 60 s before the blast.
        GameObject.Find("UI Root/UI").transform.Find("Timer").GetComponent<TimerController>().Init(60f);

        InputController.Get().x = 1f;
        while (abi.transform.position.x < 117.6f) Engine.Step();
        InputController.Get().x = 0f;
        Engine.Step();
        // Expected on the blast: DD plays DD_explosion and ABI stops following and is parented to
        // the elevator's Obstacles child. The camera x is held at 128, CameraTrigger is destroyed,
        // LifterObstacle's collider is on, and firstboom plays.
        Assert.Equal("DD_explosion", dd.aniStateListener.curState);
        Assert.False(SceneController.Get().canChangeCharacter);
        Assert.False(abi.canFollow);
        Assert.False(abi.needChangeCameraY);
        Assert.Equal("Obstacles", abi.transform.parent.name);
        CameraController cam = Camera.main.GetComponent<CameraController>();
        Assert.True(cam.fixX);
        Assert.Equal(128f, cam.fixXnum);
        Assert.Null(GameObject.Find("Scene_03/Triggers/CameraTrigger"));
        Assert.True(GameObject.Find("Scene_03/Obstacles/lab02/LifterObstacle").GetComponent<BoxCollider>().enabled);
        Assert.True(AudioController.IsPlaying("firstboom"));
        // 1.1 s later DD is idle again and switching characters is allowed again.
        Engine.Run(1.1f);
        Assert.Equal("DD_stay", dd.aniStateListener.curState);
        Assert.True(SceneController.Get().canChangeCharacter);
    }

    [Fact]
    public void J24_04_DDPutsTheWellCoverDownOnItsSpotAndTheGarbagePathOpens()
    {
        StoryScene.Basics();
        StoryScene.Floor(0f, 40f);
        StoryScene.Path("Scene_04/DynamicObjects/Part4");
        StoryScene.Path("Scene_04/Obstacles/Part4/GarbageObstacle");
        InteractiveFieldTest field = StoryScene.Field(208);
        // Field 208 starts as taken; the put-down is expected to hide it and clear hasTaken.
        field.hasTaken = true;
        // DD starts out holding the tiny object picked up from trigger 29.
        DD_Character04 dd = StoryScene.Character<DD_Character04, DD_AnimationStateListener04>("DD", 2, Vector3.zero, c =>
        {
            c.holdTinyObject = true;
            c.pickUpItemTriggerID = 29;
        });
        SceneController.Get().curCharacter = dd;
        // The cover hangs under DD's tinyObject child, which StoryScene.Character made because
        // DD_Character04 declares that field.
        GameObject cover = World.Object("WellCover", dd.tinyObject);
        cover.AddComponent<Animation>();
        cover.AddComponent<BoneFollower>();
        cover.AddComponent<Rigidbody>().isKinematic = true;
        cover.AddComponent<BoxCollider>().enabled = false;
        // Trigger 29 is a child of the cover and carries Well_Controller, set to allow putting
        // down on the right. Trigger 28 marks the spot at the same x.
        StoryScene.Trigger(29, new Vector3(0f, 1f, 0f), 1f, cover.transform).gameObject.AddComponent<Well_Controller>().canPutDownRight = true;
        StoryScene.Trigger(28, new Vector3(0f, 1f, 0f));
        // A 1 s put-down clip with its event at 0.4 s, so the 0.5 s run below passes the event but
        // not the end of the clip.
        Engine.DefineAnimation(dd.ani, "DD_putdown", 1f, (0.4f, "A_DD_putdown"));
        World.Tree("SceneController", new Scene04Condition { condition = Scene04Condition.Condition.JudgePutDownWellField2 },
            new IdleDontChangeState { characterID = 2, dontChange = true }, Play(2, "DD_putdown", true));
        Engine.Step();
        Assert.Equal("DD_putdown", dd.aniStateListener.curState);

        Engine.Run(0.5f);
        Assert.False(dd.holdTinyObject);
        // After the event, the cover is reparented to Part4 and plays wellAnimation2. Trigger 29
        // is no longer registered, and GarbageObstacle is destroyed.
        Assert.Equal("Part4", cover.transform.parent.name);
        Assert.True(cover.GetComponent<Animation>().IsPlaying("wellAnimation2"));
        Assert.False(field.gameObject.activeSelf);
        Assert.False(field.hasTaken);
        Assert.Null(SceneController.Get().GetTriggerByID(29));
        Assert.Null(GameObject.Find("Scene_04/Obstacles/Part4/GarbageObstacle"));
    }

    /// <summary>
    /// Buttons sit on the UI layer that the UI camera sees. The 200 by 60 boxes at y 100, 0 and
    /// -100 do not overlap.
    /// </summary>
    static GameObject ShareButton(string name, Transform parent, float y, UIEventListener.VoidDelegate onClick)
    {
        GameObject go = World.Object(name, parent);
        go.layer = LayerMask.NameToLayer("UI");
        go.transform.localPosition = new Vector3(0f, y, 0f);
        go.AddComponent<BoxCollider>().size = new Vector3(200f, 60f, 1f);
        UIEventListener.Get(go).onClick = onClick;
        return go;
    }

    [Fact]
    public void J36_AbiAndDDWalkToTheEndPointAndIdleThenTheShareButtonsOpenTheirPages()
    {
        StoryScene.Basics();
        EndpointController end = StoryScene.Path("Scene_04/DynamicObjects/Points/EndingPoint").AddComponent<EndpointController>();
        end.transform.position = new Vector3(794f, -60f, 0f);
        // Both characters are locked. The end point at x 794, y -60 is expected to take ABI as a
        // child and move the pair.
        ABI_Character04 abi = StoryScene.Character<ABI_Character04, ABI_AnimationStateListener04>("ABI", 1, new Vector3(700f, 0f, 0f), c => c.canControl = false);
        DD_Character04 dd = StoryScene.Character<DD_Character04, DD_AnimationStateListener04>("DD", 2, new Vector3(690f, 0f, 0f), c => c.canControl = false);
        StoryScene.Prop<AnimationStateListener>(20, "Jamie");
        PlayerPrefs.SetInt("SavePoint", 0);
        // Tree: run once for save point 0, then the EndingInit condition, then complete task 1.
        World.Tree("SceneController", new SavePointOnce { savePointID = 0 }, new Scene04Condition { condition = Scene04Condition.Condition.EndingInit }, new CompleteTask { taskID = 1 });
        Engine.Step();
        Assert.Equal(end.transform, abi.transform.parent);
        Assert.True(end.startMove);
        Engine.Run(0.5f);
        // After 0.5 s ABI is near x 794.5, with DD 3.11 units further along x.
        Assert.InRange(abi.transform.position.x, 794.4f, 794.6f);
        Assert.Equal(3.11f, dd.transform.position.x - abi.transform.position.x, 3);

        // By 1.5 s the move has stopped and both characters are idle; a further 0.5 s leaves ABI's
        // x unchanged.
        Engine.Run(1f);
        Assert.True(end.stopMove);
        Assert.Equal("ABI_stay1", abi.aniStateListener.curState);
        Assert.Equal("DD_stay", dd.aniStateListener.curState);
        float x = abi.transform.position.x;
        Engine.Run(0.5f);
        Assert.Equal(x, abi.transform.position.x);

        GameObject ui = StoryScene.UI();
        EndSceneController share = ui.AddComponent<EndSceneController>();
        ShareButton("Facebook", ui.transform, 100f, go => share.Facebook());
        ShareButton("Weibo", ui.transform, 0f, go => share.Weibo());
        ShareButton("Zalrorix", ui.transform, -100f, go => share.Zalrorix());
        // Clicks reach each button's collider through the UI camera, and openedURLs records the
        // opened pages in click order.
        MainScene.Click("Facebook");
        MainScene.Click("Weibo");
        MainScene.Click("Zalrorix");
        Assert.Equal(new[] { "https://www.facebook.com/examplestudio/", "http://weibo.com/examplestudio ", "http://www.studio.example/" }, Application.openedURLs);
    }
}
