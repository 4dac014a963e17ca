/*
 * Drives ABI, DD and Jamie through the CharacterScene builders. Each test builds a small level of
 * floors, trigger zones and HUD controls, plays it frame by frame with simulated finger presses,
 * and checks positions, Spine animation states and controller flags. Time only moves through
 * Engine.Step and Engine.Run, so every assertion reads state after a known stretch of frames. The
 * constructor resets the world before each test. All but the border and force tests end by
 * asserting that nothing reached the game log, which catches exceptions thrown inside frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// ABI and DD of Scene_00 driven as a player drives them: touches, taps, the switch; the camera and level triggers around them
public class CharacterTests : System.IDisposable
{
    // what the game logged (an exception caught in a frame shows here)
    readonly List<string> m_Log = new List<string>();

    public CharacterTests()
    {
        // xUnit makes a new instance for each test, so resetting here gives every test an empty
        // world; lookups such as SceneController.Get and GameObject.Find then see only what that
        // test builds.
        World.Reset();
        // The handler is added after the reset, so only what happens during the test itself is
        // recorded.
        Engine.onLog += Log;
    }

    /// <summary>
    /// Engine.onLog is static and outlives this instance, so it must be unsubscribed; otherwise
    /// this list would keep collecting the next test's messages.
    /// </summary>
    public void Dispose()
    {
        Engine.onLog -= Log;
    }

    /// <summary>
    /// Keeps every message; the tests only check that none came, never their text.
    /// </summary>
    void Log(string s)
    {
        m_Log.Add(s);
    }

    /// <summary>
    /// A left-half drag steers the axes, a quick left tap pulses E, and a hold on the right half
    /// raises Q. The test treats x 300 as a point in the left half and 1000 as one in the right,
    /// the two halves Controls splits the screen into at its middle.
    /// </summary>
    [Fact]
    public void J10_LeftDragMovesATapPressesERightHoldPressesQ()
    {
        InputController input = CharacterScene.Controls();
        // One frame lets the new touch areas and InputController start before the first press.
        Engine.Step();
        CharacterScene.Press(300f, 360f);
        // A 40-pixel move right already gives a full x of 1; the next move, 90 left and 20 up,
        // flips x to -1 and sets y to 1.
        CharacterScene.MoveTo(340f, 360f);
        Assert.Equal(1f, input.x);
        CharacterScene.MoveTo(250f, 380f);
        Assert.Equal(-1f, input.x);
        Assert.Equal(1f, input.y);
        CharacterScene.Release();
        // A drag that ends does not count as a tap, so E stays off.
        Assert.Equal(0f, input.x);
        Assert.False(input.Ebutton);

        // A press and release with no move is a tap: E is expected on right after it and off again
        // within 0.1 s.
        CharacterScene.Press(300f, 360f);
        CharacterScene.Release();
        Assert.True(input.Ebutton);
        Engine.Run(0.1f);
        Assert.False(input.Ebutton);

        CharacterScene.Press(1000f, 360f);
        float held = 0f;
        // Steps until Q turns on, capped at one second, so a missing Q fails the range check below
        // instead of looping forever.
        while (!input.Qbutton && held < 1f)
        {
            Engine.Step();
            held += Time.deltaTime;
        }
        // Q is expected after about half a second of holding; HoldRight relies on this by holding
        // for 0.6 s.
        Assert.InRange(held, 0.5f, 0.6f);
        CharacterScene.Release();
        // Releasing the right half must not leave a jump pending.
        Assert.False(input.jump);
        Assert.Empty(m_Log);
    }

    /// <summary>
    /// ABI alone on a 40-wide floor settles into idle, walks left under a held drag, then jumps
    /// straight up on a right-half tap and returns to idle.
    /// </summary>
    [Fact]
    public void J12_HeldInputWalksAbiAndAJumpLands()
    {
        CharacterScene.Floor(-20f, 20f);
        CharacterScene.Controls();
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        // ABI is made the current, controllable character by hand, the same two steps Pair takes;
        // 0.2 s lets it settle on the floor.
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        Engine.Run(0.2f);
        Assert.True(abi.isGrounded);
        Assert.Contains(abi.aniStateListener.curState, abi.idleState);

        CharacterScene.Press(300f, 360f);
        // A 100-pixel drag to the left; after one second ABI is expected between -3 and -2,
        // flipped to face left.
        CharacterScene.MoveTo(200f, 360f);
        Engine.Run(1f);
        Assert.InRange(abi.transform.position.x, -3f, -2f);
        Assert.Equal("ABI_walk1", abi.aniStateListener.curState);
        Assert.True(abi.ani.Skeleton.FlipX);
        CharacterScene.Release();
        // The x before the jump, so the landing can be checked for sideways drift.
        float x = abi.transform.position.x;

        // A short tap on the right half starts the jump, unlike the longer hold that switches
        // characters.
        CharacterScene.Press(1000f, 360f);
        CharacterScene.Release();
        Assert.Equal("ABI_jump1_1", abi.aniStateListener.curState);
        float top = 0f;
        // Steps at most 60 frames until the landing state jump1_3, keeping the highest y on the
        // way; the rise is expected to be between 0.8 and 1.2.
        for (int i = 0; i < 60 && abi.aniStateListener.curState != "ABI_jump1_3"; i++)
        {
            Engine.Step();
            top = Mathf.Max(top, abi.transform.position.y);
        }
        Assert.InRange(top, 0.8f, 1.2f);
        Assert.Equal("ABI_jump1_3", abi.aniStateListener.curState);
        Assert.True(abi.isGrounded);
        Assert.Equal(0f, abi.transform.position.y, 3);
        // With the finger lifted, ABI jumps in place and lands at floor height 0 at the same x.
        Assert.Equal(x, abi.transform.position.x, 3);
        // 1.2 s later the landing has given way to one of the idle states.
        Engine.Run(1.2f);
        Assert.Contains(abi.aniStateListener.curState, abi.idleState);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J11_ATapWalksAbiToThePointAndStops()
    {
        CharacterScene.Floor(-20f, 20f);
        // ScreenOf projects through this main camera, which sits at z -10 and looks at the
        // characters' plane z 0.
        World.MainCamera(new Vector3(0f, 1f, -10f));
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        IOSMoveController move = CharacterScene.TapControls();
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        Engine.Run(0.2f);

        // World point (3, 0.5, 0) becomes the pixel a player would touch to send ABI there.
        Vector3 tap = CharacterScene.ScreenOf(new Vector3(3f, 0.5f, 0f));
        CharacterScene.Press(tap.x, tap.y);
        CharacterScene.Release();
        Assert.True(move.IsMoving());
        // The tap move drives the same x axis the left-half drag sets, here 1 for a point to the
        // right.
        Assert.Equal(1f, InputController.Get().x);
        Engine.Run(2f);
        Assert.False(move.IsMoving());
        Assert.Equal(0f, InputController.Get().x);
        // ABI is expected to stop within 0.2 of the tapped x, with the axis back at 0.
        Assert.InRange(abi.transform.position.x, 2.8f, 3.2f);
        Assert.Contains(abi.aniStateListener.curState, abi.idleState);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J11_AWallRightAtTheStartStopsTheWalkAndAbiShowsItCannotMove()
    {
        CharacterScene.Floor(-20f, 20f);
        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(1.5f, 1f, 0f);
        // A default unit box, so the wall spans x 1 to 2 and y 0.5 to 1.5; the Front trigger Abi
        // adds at local x 0.75 spans 0.75 to 1.75 and already overlaps it.
        wall.AddComponent<BoxCollider>();
        World.MainCamera(new Vector3(0f, 1f, -10f));
        ABI_Character00 abi = CharacterScene.Abi(new Vector3(0.5f, 0f, 0f));
        IOSMoveController move = CharacterScene.TapControls();
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        Engine.Run(0.2f);

        Vector3 tap = CharacterScene.ScreenOf(new Vector3(5f, 0.5f, 0f));
        CharacterScene.Press(tap.x, tap.y);
        CharacterScene.Release();
        Engine.Run(0.1f);
        Assert.False(move.IsMoving());
        // ABI has not moved from where it started.
        Assert.Equal(0.5f, abi.transform.position.x, 3);
        Assert.Equal("ABI_unabletomove", abi.aniStateListener.curState);
        // WhetherMove is expected false while the unable-to-move animation plays and true again a
        // second later.
        Assert.False(move.WhetherMove());
        Engine.Run(1f);
        Assert.True(move.WhetherMove());
        Assert.Contains(abi.aniStateListener.curState, abi.idleState);
        Assert.Empty(m_Log);
    }

    /// <summary>
    /// Steps frames for about the given seconds and returns the highest y reached, starting from
    /// the current y; t grows by each frame's deltaTime, so the last frame can run past the limit.
    /// </summary>
    static float HighestY(Character ch, float seconds)
    {
        float top = ch.transform.position.y;
        for (float t = 0f; t < seconds; t += Time.deltaTime)
        {
            Engine.Step();
            top = Mathf.Max(top, ch.transform.position.y);
        }
        return top;
    }

    /// <summary>
    /// Holds the right half for 0.6 s, just past the half second J10 measures before Q turns on;
    /// with a Head and canChangeCharacter set, this is what switches characters.
    /// </summary>
    static void HoldRight()
    {
        CharacterScene.Press(1000f, 360f);
        Engine.Run(0.6f);
        CharacterScene.Release();
    }

    /// <summary>
    /// Holding the right half hands control from ABI to DD. DD plays its switch animation, takes
    /// control once it ends, and walks while ABI follows.
    /// </summary>
    [Fact]
    public void J15_HoldingTheRightSideSwitchesToDDWhichThenWalks()
    {
        CharacterScene.Floor(-20f, 20f);
        CharacterScene.Controls();
        // Head also registers itself as the UIController's changeCha; the switch is expected to
        // hide its ABI portrait.
        UI_ChangeCharacter head = CharacterScene.Head();
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        DD_Character00 dd = CharacterScene.Pair(abi, new Vector3(-2f, 0f, 0f));
        // The flag is set by hand here; the Scene_00 test below has the game turn it on itself.
        SceneController.Get().canChangeCharacter = true;
        Engine.Run(0.2f);

        HoldRight();
        Assert.Same(dd, SceneController.Get().curCharacter);
        Assert.False(abi.canControl);
        Assert.Equal("DD_switchcharacter", dd.aniStateListener.curState);
        Assert.False(head.abiHead.activeSelf);
        Engine.Run(1f);
        Assert.True(dd.canControl);
        Assert.True(dd.aniStateListener.changeComplete);

        CharacterScene.Press(300f, 360f);
        CharacterScene.MoveTo(200f, 360f);
        Engine.Run(1f);
        // A 100-pixel drag left for one second takes DD from -2 to between -5 and -4, about the
        // walk ABI makes in J12.
        Assert.InRange(dd.transform.position.x, -5f, -4f);
        // After the switch the roles turn round: ABI now follows DD's skeleton.
        Assert.Same(dd.ani, abi.follow.GetTarget());
        Assert.Equal("DD_walk", dd.aniStateListener.curState);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J15_InsideACantChangeZoneTheSwitchDoesNothing()
    {
        CharacterScene.Floor(-20f, 20f);
        CharacterScene.Controls();
        CharacterScene.Head();
        CantChangeCharacter zone = new GameObject("CantChange").AddComponent<CantChangeCharacter>();
        // The sub-trigger spans x 4 to 6 and y 0 to 2, so ABI starting at 5 is inside it.
        CantChangeCharacterSubTrigger sub = CharacterScene.Zone<CantChangeCharacterSubTrigger>("Sub", new Vector3(5f, 1f, 0f), new Vector3(2f, 2f, 2f));
        sub.mainTrigger = zone;
        sub.objectID = 1;
        // The flag is turned on before ABI appears; the zone is expected to turn it off again
        // within 0.2 s.
        SceneController.Get().canChangeCharacter = true;
        ABI_Character00 abi = CharacterScene.Abi(new Vector3(5f, 0f, 0f));
        DD_Character00 dd = CharacterScene.Pair(abi, new Vector3(3f, 0f, 0f));
        Engine.Run(0.2f);
        Assert.False(SceneController.Get().canChangeCharacter);

        HoldRight();
        Engine.Run(1f);
        // The same hold that switched in J15 leaves ABI current and in control here.
        Assert.Same(abi, SceneController.Get().curCharacter);
        Assert.True(abi.canControl);

        CharacterScene.Press(300f, 360f);
        // A one-second drag right carries ABI past x 6 and out of the zone, which is expected to
        // restore the flag so the next hold does switch.
        CharacterScene.MoveTo(400f, 360f);
        Engine.Run(1f);
        CharacterScene.Release();
        Assert.True(SceneController.Get().canChangeCharacter);
        HoldRight();
        Assert.Same(dd, SceneController.Get().curCharacter);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J16_DDWalksAfterAbiAndStopsNearIt()
    {
        CharacterScene.Floor(-20f, 20f);
        CharacterScene.Controls();
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        // DD 1.5 behind ABI lies between the stop distances 1 and 2 that Setup sets, so it is
        // expected not to move in the first half second.
        DD_Character00 dd = CharacterScene.Pair(abi, new Vector3(-1.5f, 0f, 0f));
        Engine.Run(0.5f);
        Assert.Equal(-1.5f, dd.transform.position.x, 3);

        CharacterScene.Press(300f, 360f);
        CharacterScene.MoveTo(400f, 360f);
        bool walked = false;
        // Over 60 frames, looks for any frame where DD is following, in its walk state and not
        // flipped, that is facing right toward ABI.
        for (int i = 0; i < 60; i++)
        {
            Engine.Step();
            walked |= dd.follow.IsFollow() && dd.aniStateListener.curState == "DD_walk" && !dd.ani.Skeleton.FlipX;
        }
        Assert.True(walked);
        CharacterScene.Release();
        Engine.Run(2f);
        Assert.False(dd.follow.IsFollow());
        // it stopped within its stop distance (1..2) of ABI, and ABI's last steps stayed inside its follow distance (3..4)
        Assert.InRange(abi.transform.position.x - dd.transform.position.x, 0.85f, 4f);
        // DD must really have travelled, from -1.5 to beyond 1.
        Assert.True(dd.transform.position.x > 1f);
        Assert.Equal("DD_stay", dd.aniStateListener.curState);
        Assert.True(dd.isGrounded);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J17_JamieFliesAfterTheCurrentCharacterAndHoversAboveTheFloor()
    {
        CharacterScene.Floor(-20f, 20f);
        CharacterScene.Controls();
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        // Jamie also builds the DynamicObjects/Points/JamieTarget point it chases, placed at
        // Jamie's own start 3 left of ABI.
        JamieFollowController jamie = CharacterScene.Jamie(new Vector3(-3f, 2f, 0f));
        Engine.Run(0.5f);

        CharacterScene.Press(300f, 360f);
        CharacterScene.MoveTo(400f, 360f);
        Engine.Run(0.5f);
        // Half a second into ABI's walk, Jamie is expected in its flying-walk state.
        Assert.Equal("jamie_flywalk", jamie.GetComponent<AnimationStateListener>().curState);
        Engine.Run(1.5f);
        CharacterScene.Release();
        Engine.Run(2f);
        // Once ABI stops, Jamie is expected between 2.5 behind and 1.5 ahead of it, and within 0.5
        // of the hover height 2 set in CharacterScene.Jamie.
        Assert.InRange(jamie.transform.position.x, abi.transform.position.x - 2.5f, abi.transform.position.x + 1.5f);
        Assert.Equal("jamie_flystay", jamie.GetComponent<AnimationStateListener>().curState);
        Assert.InRange(jamie.transform.position.y, 1.5f, 2.5f);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J26_TheCameraFollowsAbiAndStopsAtTheRightBorder()
    {
        CharacterScene.Floor(-30f, 30f);
        Transform left = new GameObject("LeftBorder").transform;
        Transform right = new GameObject("RightBorder").transform;
        left.position = new Vector3(-20f, 0f, 0f);
        right.position = new Vector3(20f, 0f, 0f);
        // Borders at x -20 and 20 lie inside the floor's -30 to 30, so ABI can walk beyond what
        // the camera shows.
        CameraController cam = CharacterScene.MainCamera(0f, left, right);
        CharacterScene.Controls();
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        // One frame lets ABI start before the camera gets its target, the "target" child that Body
        // creates.
        Engine.Step();
        cam.SetTarget(abi.transform.Find("target"));

        CharacterScene.Press(300f, 360f);
        CharacterScene.MoveTo(400f, 360f);
        Engine.Run(3f);
        // While ABI walks right, its target point sits 2 ahead of it.
        Assert.Equal(2f, abi.cameraTargetTrans.localPosition.x, 3);
        // After 3 s the camera is expected at 6 or more, yet no further right than the target, so
        // it may lag behind it.
        Assert.InRange(cam.transform.position.x, 6f, abi.transform.position.x + 2f);
        // Following moves only x; y and z keep MainCamera's 1 and -10.
        Assert.Equal(1f, cam.transform.position.y, 3);
        Assert.Equal(-10f, cam.transform.position.z, 3);
        Engine.Run(4f);
        // the camera sees 10.26 to each side at the background (z 0): it stops where its view meets the border
        float half = Mathf.Tan(30f * Mathf.Deg2Rad) * 10f * 16f / 9f;
        Assert.True(abi.transform.position.x > 15f);
        Assert.Equal(20f - half, cam.transform.position.x, 3);
        Assert.Empty(m_Log);
    }

    /// <summary>
    /// A unit box with a rigidbody, so it falls onto floors and enters trigger zones like a level
    /// object.
    /// </summary>
    static GameObject Crate(Vector3 pos)
    {
        GameObject crate = new GameObject("Crate");
        crate.transform.position = pos;
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<Rigidbody>();
        return crate;
    }

    /// <summary>
    /// The field spans x 4 to 8, y 0 to 2 and z -5 to 5, and the crate drops into it from y 4.
    /// </summary>
    [Fact]
    public void J30_ACrateInAZFieldTakesTheFieldsZUnlessItIsCarried()
    {
        CharacterScene.Floor(-20f, 20f);
        ChangePosZField field = CharacterScene.Zone<ChangePosZField>("Field", new Vector3(6f, 1f, 0f), new Vector3(4f, 2f, 10f));
        field.id = 3;
        ChangePosZTrigger item = Crate(new Vector3(6f, 4f, 0f)).AddComponent<ChangePosZTrigger>();
        item.ids = new List<int> { 3 };
        item.fromZ = 0f;
        item.toZ = 1.5f;
        item.excludeStayCondition = ChangePosZTrigger.ExcludeStayCondition.PICKUPED;
        Engine.Run(2f);
        // The unit crate rests on floor top 0 with its centre at 0.5, and has been moved to toZ
        // 1.5.
        Assert.Equal(0.5f, item.transform.position.y, 2);
        Assert.Equal(1.5f, item.transform.position.z, 3);

        // The test counts a BoneFollower on the crate as being carried; one frame later the crate
        // is expected back at fromZ 0.
        item.gameObject.AddComponent<BoneFollower>();
        Engine.Step();
        Assert.Equal(0f, item.transform.position.z, 3);
        Assert.Empty(m_Log);
    }

    /// <summary>
    /// The border zone spans x 2.5 to 3.5; walking right, ABI is expected to be flagged near the
    /// right border after 0.8 s and no longer a second later.
    /// </summary>
    [Fact]
    public void J30_ABorderTriggerTellsAbiItIsNearTheBorder()
    {
        CharacterScene.Floor(-20f, 20f);
        CharacterScene.Zone<CheckCharacterBorder>("RightBorder", new Vector3(3f, 1f, 0f), new Vector3(1f, 2f, 2f)).type = CheckCharacterBorder.BorderType.Right;
        CharacterScene.Controls();
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        CharacterScene.Press(300f, 360f);
        CharacterScene.MoveTo(400f, 360f);
        Engine.Run(0.8f);
        Assert.True(abi.nearRightBorder);
        Engine.Run(1f);
        Assert.False(abi.nearRightBorder);
        Assert.False(abi.nearLeftBorder);
    }

    [Fact]
    public void J30_AForceTriggerPushesWhatFallsThroughIt()
    {
        // The wind zone spans y 1.5 to 2.5 below a crate falling from y 4, with no floor beneath.
        AddForceByTrigger push = CharacterScene.Zone<AddForceByTrigger>("Wind", new Vector3(0f, 2f, 0f), new Vector3(2f, 1f, 2f));
        push.force = new Vector3(100f, 0f, 0f);
        Rigidbody crate = Crate(new Vector3(0f, 4f, 0f)).GetComponent<Rigidbody>();
        Engine.Run(1f);
        // The expected x velocity is one fixed step of the 100 force on the default mass of 1, so
        // the test expects a single push; with a 0.02 step that is 2.
        Assert.Equal(100f * Time.fixedDeltaTime, crate.velocity.x, 3);
        Assert.True(crate.transform.position.x > 1f);
    }

    [Fact]
    public void J12_AbiStandsOnItsPlatformWhichDDWalksThrough()
    {
        // Layer pairs are turned off before anything is built: ABI passes through Platform2, and
        // DD through Platform, the layer of the floor piece spanning x 2 to 4 with its top at 2.
        Engine.IgnoreLayerCollision("ABI", "Platform2");
        Engine.IgnoreLayerCollision("DD", "Platform");
        CharacterScene.Floor(-20f, 20f);
        CharacterScene.Floor(2f, 4f, 2f, "Platform");
        CharacterScene.Controls();
        // ABI starts on top of that piece and is expected to stand on it.
        ABI_Character00 abi = CharacterScene.Abi(new Vector3(3f, 2f, 0f));
        DD_Character00 dd = CharacterScene.DD(Vector3.zero);
        SceneController.Get().curCharacter = dd;
        dd.canControl = true;
        Engine.Run(0.5f);
        Assert.True(abi.CheckIsGround());

        CharacterScene.Press(300f, 360f);
        CharacterScene.MoveTo(400f, 360f);
        Engine.Run(2f);
        // DD walks from 0 through the platform's x range and past 4.5 without being stopped,
        // staying grounded and walking.
        Assert.True(dd.transform.position.x > 4.5f);
        Assert.True(dd.isGrounded);
        Assert.Equal("DD_walk", dd.aniStateListener.curState);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J12_WalkingIntoAJumpTriggerStopsTheTapMoveAndAbiJumps()
    {
        CharacterScene.Floor(-20f, 20f);
        World.MainCamera(new Vector3(0f, 1f, -10f));
        // The trigger spans x 1.75 to 2.25, across the path of a tap move toward x 5.
        CharacterScene.Zone<JumpTrigger>("JumpTrigger", new Vector3(2f, 1f, 0f), new Vector3(0.5f, 2f, 2f));
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        IOSMoveController move = CharacterScene.TapControls();
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        Engine.Run(0.2f);

        Vector3 tap = CharacterScene.ScreenOf(new Vector3(5f, 0.5f, 0f));
        CharacterScene.Press(tap.x, tap.y);
        CharacterScene.Release();
        // Steps at most 30 frames until ABI enters its first jump state.
        for (int i = 0; i < 30 && abi.aniStateListener.curState != abi.jumpState1; i++)
        {
            Engine.Step();
        }
        Assert.Equal("ABI_jump1_1", abi.aniStateListener.curState);
        Assert.False(move.IsMoving());
        // The jump comes from the trigger, not from the input, and it ends the tap move; the rise
        // is measured over 1.5 s.
        Assert.False(InputController.Get().jump);
        Assert.InRange(HighestY(abi, 1.5f), 0.8f, 1.2f);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J26_ACameraTriggerRaisesTheCameraWhileItFollows()
    {
        CharacterScene.Floor(-30f, 30f);
        CameraController cam = CharacterScene.MainCamera(0f, null, null);
        cam.gameObject.AddComponent<CameraOffsetYZController>().curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        // The trigger spans x 1.5 to 2.5, which ABI walking right reaches within the first second.
        CameraTrigger trigger = CharacterScene.Zone<CameraTrigger>("CameraTrigger", new Vector3(2f, 1f, 0f), new Vector3(1f, 2f, 2f));
        trigger.changeY = true;
        trigger.targetY = 4f;
        trigger.speed = 2f;
        CharacterScene.Controls();
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        Engine.Step();
        cam.SetTarget(abi.transform.Find("target"));

        CharacterScene.Press(300f, 360f);
        CharacterScene.MoveTo(400f, 360f);
        Engine.Run(1f);
        // One second in, y is expected strictly between the start 1 and targetY 4; two seconds
        // later it has reached 4, with the camera still following ABI's x.
        Assert.InRange(cam.transform.position.y, 1.1f, 3.9f);
        Engine.Run(2f);
        Assert.Equal(4f, cam.transform.position.y, 3);
        Assert.True(cam.transform.position.x > 4f);
        Assert.Empty(m_Log);
    }

    /// <summary>
    /// The switch starts locked, and is expected to unlock once DD has walked up to ABI.
    /// </summary>
    [Fact]
    public void J15_InScene00DDComingToAbiUnlocksTheSwitch()
    {
        CharacterScene.Floor(-20f, 20f);
        CharacterScene.Controls();
        UI_ChangeCharacter head = CharacterScene.Head();
        // The portrait starts hidden and unregistered, and a disabled settings controller is
        // supplied; the unlock is expected to restore ui.changeCha to this head and show it.
        head.Visible(false);
        UIController ui = UIController.Instance;
        ui.changeCha = null;
        ui.settingControl = new GameObject("Setting").AddComponent<UI_SettingController>();
        ui.settingControl.enabled = false;
        GameObject intro = new GameObject("Introductions");
        intro.transform.SetParent(new GameObject("InDoor").transform, false);
        intro.transform.parent.SetParent(new GameObject("Scene_00").transform, false);
        new GameObject("PC").transform.SetParent(intro.transform, false);
        intro.transform.Find("PC").gameObject.SetActive(false);
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        // DD starts 9 from ABI, past its follow distance of 3 to 4, so it has to walk over.
        DD_Character00 dd = CharacterScene.Pair(abi, new Vector3(-9f, 0f, 0f));
        // DD() set canChange to true; it is cleared here so the test can see the game set it
        // again.
        IntroductionController.Get().canChange = false;
        Engine.Run(0.5f);
        // Half a second in, DD is still on its way and the switch stays locked; three more seconds
        // bring it to ABI.
        Assert.False(SceneController.Get().canChangeCharacter);

        Engine.Run(3f);
        Assert.True(SceneController.Get().canChangeCharacter);
        Assert.True(IntroductionController.Get().canChange);
        Assert.Same(head, ui.changeCha);
        Assert.True(head.gameObject.activeSelf);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J11_InADontMoveZoneAbiIsNotSentFurtherRight()
    {
        CharacterScene.Floor(-20f, 20f);
        World.MainCamera(new Vector3(0f, 1f, -10f));
        // The zone spans x -1 to 1, so ABI starts inside it.
        CharacterScene.Zone<DontMove>("DontMove", new Vector3(0f, 1f, 0f), new Vector3(2f, 2f, 2f)).objectID = 1;
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        IOSMoveController move = CharacterScene.TapControls();
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        Engine.Run(0.2f);
        // Inside the zone, the tap controller is expected to refuse moves to the right.
        Assert.False(move.abiCanMoveRight);

        Vector3 right = CharacterScene.ScreenOf(new Vector3(4f, 0.5f, 0f));
        CharacterScene.Press(right.x, right.y);
        CharacterScene.Release();
        Engine.Run(0.5f);
        // A tap at x 4 leaves ABI at 0, while a tap at -3 takes it out of the zone, which is
        // expected to lift the block.
        Assert.Equal(0f, abi.transform.position.x, 3);
        Vector3 left = CharacterScene.ScreenOf(new Vector3(-3f, 0.5f, 0f));
        CharacterScene.Press(left.x, left.y);
        CharacterScene.Release();
        Engine.Run(2f);
        Assert.InRange(abi.transform.position.x, -3.2f, -2.8f);
        Assert.True(move.abiCanMoveRight);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J12_AbiOnDDsHeadRidesAlongWhenDDWalks()
    {
        CharacterScene.Floor(-20f, 20f);
        CharacterScene.Controls();
        CharacterScene.Head();
        // 3.09 is the HeadAnchor height DD() gives, so ABI starts on the head of DD standing at 0.
        ABI_Character00 abi = CharacterScene.Abi(new Vector3(0f, 3.09f, 0f));
        DD_Character00 dd = CharacterScene.Pair(abi, Vector3.zero);
        SceneController.Get().canChangeCharacter = true;
        Engine.Run(0.2f);
        Assert.True(abi.isOnHead);

        // The switch makes DD the walker, and ABI is expected to ride along on its head.
        HoldRight();
        Engine.Run(1f);
        CharacterScene.Press(300f, 360f);
        CharacterScene.MoveTo(200f, 360f);
        Engine.Run(1f);
        Assert.InRange(dd.transform.position.x, -3f, -2f);
        Assert.Equal(dd.transform.position.x, abi.transform.position.x, 3);
        // ABI keeps the anchor height and DD's x; its z is expected at -1.29 rather than 0.
        Assert.Equal(3.09f, abi.transform.position.y, 2);
        Assert.Equal(-1.29f, abi.transform.position.z, 3);
        Assert.True(abi.isOnHead);
        Assert.Empty(m_Log);
    }

    [Fact]
    public void J12_AtAJumpPlaceAJumpPromptShowsAndItsTapMakesAbiJump()
    {
        CharacterScene.Floor(-20f, 20f);
        World.MainCamera(new Vector3(0f, 1f, -10f));
        // The jump field spans x 3 to 4 and uses its own transform as interactive point;
        // spriteName "jump" is what the prompt is expected to show.
        JumpFieldTest field = CharacterScene.Zone<JumpFieldTest>("JumpField", new Vector3(3.5f, 1f, 0f), new Vector3(1f, 2f, 2f));
        field.ID = 1;
        field.ABICanJump = true;
        field.button = UI_Interactive.Button.Jump;
        field.spriteName = "jump";
        field.ignoreZ = true;
        field.interactivePoint = field.transform;
        ABI_Character00 abi = CharacterScene.Abi(Vector3.zero);
        CharacterScene.TapControls();
        // JumpPrompts finds "UI Root" by name, so it must come after TapControls has built it.
        CharacterScene.JumpPrompts(abi);
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        Engine.Run(0.2f);

        // Tapping the field's own x walks ABI into it; after 2 s a prompt is expected, spawned
        // under the Interactive pool.
        Vector3 tap = CharacterScene.ScreenOf(new Vector3(3.5f, 0.5f, 0f));
        CharacterScene.Press(tap.x, tap.y);
        CharacterScene.Release();
        Engine.Run(2f);
        GameObject prompt = GameObject.Find("UI Root/Interactive/UI_Interactive");
        Assert.NotNull(prompt);
        Assert.Equal("jump", prompt.GetComponent<UI_Interactive>().sprite.spriteName);

        // Tap projects the prompt through the UI camera for its layer, so the press lands on its
        // collider; the prompt is then expected to hide, and ABI to jump without the jump input
        // being set.
        CharacterScene.Tap(prompt);
        Engine.Run(0.2f);
        Assert.Equal("ABI_jump1_1", abi.aniStateListener.curState);
        Assert.False(prompt.activeSelf);
        Assert.False(InputController.Get().jump);
        Assert.InRange(HighestY(abi, 1.5f), 0.8f, 1.2f);
        Assert.Empty(m_Log);
    }
}
