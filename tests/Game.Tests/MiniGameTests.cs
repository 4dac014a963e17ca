/*
 * Plays the story's mini-games through the test harness and checks their visible outcomes: the lab
 * countdown and its retry, the slide key judge, the touch-screen QTE, the collector's pooled
 * shots, the shop board's overload, the collector's taunts and the paw. Each test starts from a
 * world cleared by the constructor, builds its scene through shared helpers, then advances time
 * with Engine.Step or Engine.Run and asserts on state. Several helpers create an object inactive,
 * add and configure components, then activate it. That way the activation callbacks see the
 * assigned fields.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so World.Reset here gives each test an empty
    /// world.
    /// </summary>
    public MiniGameTests() { World.Reset(); }

    [Fact]
    public void J33_TheLabTimerRunsOutStopsTheStoryAndTheRetryPutsTheLabBack()
    {
        ABI_Character03 abi = StoryScene.Lab();
        // The scene-03 condition that waits for the judge machine to start is the only task in the
        // tree; the test later checks that the tree is switched off and back on.
        BehaviorTree tree = World.Tree("SceneController", new Scene03Condition { condition = Scene03Condition.Condition.JudgeMachineStart });
        // One step lets the tree and the freshly built scene run their first update before the
        // timer is found.
        Engine.Step();
        TimerController timer = GameObject.Find("UI Root/UI").transform.Find("Timer").GetComponent<TimerController>();
        AudioController.PlayMusic("Boom");
        // With 2.5 seconds the label reads "00:02", so the display drops the fraction; after one
        // more second 1.5 remains and it reads "00:01".
        timer.Init(2.5f);
        Assert.Equal("00:02", timer.curTime.text);
        Engine.Run(1f);
        Assert.Equal("00:01", timer.curTime.text);

        // Two more seconds put the total at 3 seconds, past the 2.5 given to Init. The timer must
        // then have hidden itself, stopped the story tree and silenced the music started above.
        Engine.Run(2f);
        Assert.False(timer.gameObject.activeSelf);
        Assert.False(tree.enabled);
        Assert.False(AudioController.IsPlaying("Boom"));
        // The retry button only appears after a further delay, so 1.2 seconds pass before it is
        // checked.
        Engine.Run(1.2f);
        Assert.True(UIController.Instance.retry.activeSelf);

        // Moves ABI, clears the camera flag and changes the elevator floor so the asserts below
        // can show that ReStart resets all three.
        abi.transform.position = new Vector3(140f, 0f, -1.25f);
        abi.needChangeCameraY = false;
        ElevatorController.Instance.curFloor = 3;
        timer.ReStart();
        // ReStart puts ABI back at the lab's fixed start point, sets the camera flag again and
        // returns the elevator to floor 1.
        Assert.Equal(new Vector3(114f, 11.321f, -1.25f), abi.transform.position);
        Assert.True(abi.needChangeCameraY);
        Assert.Equal(1, ElevatorController.Instance.curFloor);
        Assert.True(tree.enabled);
        Assert.False(UIController.Instance.retry.activeSelf);
        Engine.Run(1.05f);
        // About a second after ReStart the label reads "01:00". The restarted countdown therefore
        // uses a longer span than the 2.5 seconds passed to Init, and the music plays again.
        Assert.Equal("01:00", timer.curTime.text);
        Assert.True(AudioController.IsPlaying("Boom"));
    }

    // the slide: ABI and DD glide right; ABI's slip collider meets the triggers of the track
    static ABI_Character02_01 Slide()
    {
        // The QTE object stays inactive while its controller is added and given its tips, border,
        // shine and curve, so its activation code never sees those fields unset.
        StoryScene.Basics();
        GameObject qte = World.Object("SlideQTE");
        qte.SetActive(false);
        Scene0201Controller ctrl = qte.AddComponent<Scene0201Controller>();
        ctrl.tips = World.Object("Tips", qte.transform);
        ctrl.border = World.Object("Border", qte.transform);
        ctrl.shine = World.Object("Shine", qte.transform);
        ctrl.curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        qte.SetActive(true);
        StoryScene.Floor(0f, 80f);
        // ABI starts at the origin; its speed falls linearly from 5 to 0 over the curve's unit
        // range, and its collider gets the slip trigger that reacts to the track triggers.
        ABI_Character02_01 abi = StoryScene.Character<ABI_Character02_01, ABI_AnimationStateLisener02_01>("ABI", 1, Vector3.zero, c =>
        {
            c.velocityCurve = AnimationCurve.Linear(0f, 5f, 1f, 0f);
            World.Object("target", c.cameraTargetTrans);
            c.transform.Find("Collider").gameObject.AddComponent<ABI_Slip_Trigger>();
        });
        // DD starts three units behind ABI with the same falling speed curve.
        StoryScene.Character<DD_Character02_01, DD_AnimationStateLisener02_01>("DD", 2, new Vector3(-3f, 0f, 0f), c => c.velocityCurve = AnimationCurve.Linear(0f, 5f, 1f, 0f));
        // Track triggers sit at x = 5, 9 and 10, in that order along ABI's path; the key press in
        // SlideToTheJudgeAndPress happens once ABI is past the first one.
        StoryScene.Trigger(2, new Vector3(5f, 1f, 0f), 0.5f);
        StoryScene.Trigger(11, new Vector3(9f, 1f, 0f), 0.5f);
        StoryScene.Trigger(12, new Vector3(10f, 1f, 0f), 0.5f);
        // Running 1.1 seconds lets the slide get under way before a test inspects it.
        Engine.Run(1.1f);
        return abi;
    }

    /// <summary>
    /// Steps until ABI is past x = 6, holds the key for exactly one frame, then steps until ABI
    /// reaches x = 10.5 or loses control, whichever comes first.
    /// </summary>
    static void SlideToTheJudgeAndPress(ABI_Character02_01 abi, KeyCode key)
    {
        while (abi.transform.position.x < 6f) Engine.Step();
        Engine.PressKey(key);
        Engine.Step();
        Engine.ReleaseKey(key);
        while (abi.transform.position.x < 10.5f && abi.canControl) Engine.Step();
    }

    [Fact]
    public void J32_TheRightKeyInTimeGivesTheSlideSuccess()
    {
        ABI_Character02_01 abi = Slide();
        // During the slide the player's normal input is locked, so only the judged key press
        // counts.
        Assert.True(InputController.Get().lockInput);
        SlideToTheJudgeAndPress(abi, KeyCode.UpArrow);
        // Up arrow is the expected key; the listener then reports the success animation of the
        // event.
        Assert.Equal("ABI_walk_event02_start", abi.aniStateListener.curState);
    }

    [Fact]
    public void J32_AWrongKeyGivesTheSlideFail()
    {
        ABI_Character02_01 abi = Slide();
        SlideToTheJudgeAndPress(abi, KeyCode.S);
        // Any other key, here S, plays the fail animation and takes control away from ABI.
        Assert.Equal("ABI_walk_event02_fail", abi.aniStateListener.curState);
        Assert.False(abi.canControl);
    }

    // the QTE of the scene-04 deadlock: a touch screen the player taps, started and closed by the story
    static UI_TouchScreenController TouchScreen()
    {
        // The QTE reads taps through InputController, so one must exist before the screen is
        // built.
        World.Object("InputController").AddComponent<InputController>();
        GameObject screen = World.Object("TouchScreen", StoryScene.UI().transform);
        // The screen is built inactive so the controller sees its collider, tweens, inner circle
        // and icon before it is switched on.
        screen.SetActive(false);
        screen.layer = LayerMask.NameToLayer("UI");
        // A 300 by 300 box collider on the UI layer gives MainScene.Click something to hit.
        screen.AddComponent<BoxCollider>().size = new Vector3(300f, 300f, 1f);
        screen.AddComponent<TweenAlpha>().enabled = false;
        screen.AddComponent<TweenScale>().enabled = false;
        UI_TouchScreenController qte = screen.AddComponent<UI_TouchScreenController>();
        qte.innerCircle = World.Object("Inner", screen.transform).transform;
        qte.innerCircle.gameObject.AddComponent<TweenScale>().enabled = false;
        qte.icon = World.Object("Icon", screen.transform);
        // Setting the save point to 0 matches the SavePointOnce task below, so the tree goes on to
        // start the deadlock QTE.
        PlayerPrefs.SetInt("SavePoint", 0);
        // The tree runs in order: the save-point check, the QTE start, the wait for completion,
        // then marking task 1 done.
        World.Tree("SceneController", new SavePointOnce { savePointID = 0 },
            new Scene04Condition { condition = Scene04Condition.Condition.DeadlockQTE },
            new Scene04Condition { condition = Scene04Condition.Condition.QTEComplete },
            new CompleteTask { taskID = 1 });
        // After one step the tree has started the QTE, so the caller gets a visible, running
        // screen.
        Engine.Step();
        return qte;
    }

    [Fact]
    public void J32_TappingTheTouchScreenFillsTheQTEToSuccess()
    {
        UI_TouchScreenController qte = TouchScreen();
        Assert.True(qte.gameObject.activeSelf);
        Assert.True(qte.icon.activeSelf);
        while (!qte.QTEComplete()) MainScene.Click("TouchScreen");
        Assert.True(qte.QTESuccess());
        Assert.True(qte.m_QTEEnergy >= 8f);
        // The screen and its icon close a little after completion; 0.6 seconds is enough for that.
        Engine.Run(0.6f);
        Assert.False(qte.gameObject.activeSelf);
        Assert.False(qte.icon.activeSelf);
    }

    [Fact]
    public void J32_AnUntouchedQTEDrainsToFail()
    {
        UI_TouchScreenController qte = TouchScreen();
        // Without taps the QTE is still running after 3 seconds but has ended by 3.5 seconds, and
        // it ends as a failure.
        Engine.Run(3f);
        Assert.False(qte.QTEComplete());
        Engine.Run(0.5f);
        Assert.True(qte.QTEComplete());
        Assert.False(qte.QTESuccess());
        Engine.Run(0.6f);
        Assert.False(qte.gameObject.activeSelf);
    }

    // the collector (5) with its bullet and alarm pools, facing DD across the ruins
    static Collector_Controller Collector(out DD_Character04 dd)
    {
        StoryScene.Basics();
        // The collector spawns through the pools named BulletPool and AlarmPool, which the test
        // later looks up in PoolManager.Pools by those names.
        World.Object("BulletPool").AddComponent<PathologicalGames.SpawnPool>();
        World.Object("AlarmPool").AddComponent<PathologicalGames.SpawnPool>();
        // The floor is placed at height 7.5 so DD can stand on it at x = 169.
        StoryScene.Floor(169f, 6f, 7.5f);
        dd = StoryScene.Character<DD_Character04, DD_AnimationStateListener04>("DD_S04(Clone)", 2, new Vector3(169f, 7.5f, 0f));
        GameObject bullet = Engine.Prefab("Bullet");
        bullet.AddComponent<Rigidbody>().useGravity = false;
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        bullet.AddComponent<Bullet_Controller>();
        GameObject alarm = Engine.Prefab("Alarm");
        alarm.AddComponent<SpriteRenderer>();
        alarm.AddComponent<Alarm_Controller>();
        // The collector gets id 5. Its bullet list, alarm prefab, bullet speed of 10 and attack
        // interval of 0.5 are set inside the callback, so they are in place before the prop is
        // handed back.
        Collector_Controller cc = StoryScene.Prop<Collector_AnimationStateListener>(5, "Collector", null, go =>
        {
            Collector_Controller c = go.AddComponent<Collector_Controller>();
            c.bulletPrefabList1 = new System.Collections.Generic.List<Transform> { bullet.transform };
            c.alarmPrefab = alarm.transform;
            c.bullet1Speed = 10f;
            c.attackInterval = 0.5f;
        }).GetComponent<Collector_Controller>();
        // The collector stands 5 units left of DD, so a bullet at speed 10 needs at least half a
        // second to reach DD.
        cc.transform.position = new Vector3(164f, 8.06f, 0f);
        // The one-second attack animation fires its wait event at 0.1 and its attack event at 0.3;
        // these events drive the alarm and the shot.
        Engine.DefineAnimation(cc.GetComponent<SkeletonAnimation>(), "collector_attack", 1f, (0.1f, "A_attackwait"), (0.3f, "A_attack"));
        return cc;
    }

    [Fact]
    public void J34_TheCollectorShootsFromItsPoolAndTheHitStopsDD()
    {
        DD_Character04 dd;
        Collector_Controller cc = Collector(out dd);
        // The scene-04 condition waiting for a hit runs before the lock task for character 2, so a
        // hit on DD ends in DD losing control.
        World.Tree("SceneController", new Scene04Condition { condition = Scene04Condition.Condition.HitCharacter }, StoryTests.Lock(2));
        cc.attack = true;
        // At 0.85 seconds the attack animation is playing and exactly one bullet and one alarm
        // have come out of their pools.
        Engine.Run(0.85f);
        Assert.Equal("collector_attack", cc.GetComponent<AnimationStateListener>().curState);
        PathologicalGames.SpawnPool bullets = PathologicalGames.PoolManager.Pools["BulletPool"];
        Assert.Single(bullets.prefabPools["Bullet"].spawned);
        Assert.Single(PathologicalGames.PoolManager.Pools["AlarmPool"].prefabPools["Alarm"].spawned);

        // By 1.15 seconds the bullet has hit DD. The collector records the hit, the hit sound
        // plays and the tree has locked DD.
        Engine.Run(0.3f);
        Assert.True(cc.hitCharacter);
        Assert.True(AudioController.IsPlaying("collector_attack_hit"));
        Assert.False(dd.canControl);
        // Shortly after the hit the bullet has been returned to its pool, leaving no spawned
        // bullet.
        Engine.Run(0.2f);
        Assert.Empty(bullets.prefabPools["Bullet"].spawned);
    }

    [Fact]
    public void J34_DDHoldingTheShellShrugsTheHitOff()
    {
        DD_Character04 dd;
        Collector_Controller cc = Collector(out dd);
        World.Tree("SceneController", new Scene04Condition { condition = Scene04Condition.Condition.HitCharacter }, StoryTests.Lock(2));
        dd.canControl = true;
        // Holding the small object with control on is the case under test: the hit sound still
        // plays, but the hit is not recorded and DD keeps control.
        dd.holdTinyObject = true;
        cc.attack = true;
        Engine.Run(1.2f);
        Assert.False(cc.hitCharacter);
        Assert.True(AudioController.IsPlaying("collector_attack_hit"));
        Assert.True(dd.canControl);
    }

    static string State(int id)
    {
        // Reads the name of the animation on track 0 of the skeleton registered under the given
        // id.
        return SceneController.Get().GetSkeletonAnimationByID(id).state.GetCurrent(0).Animation.Name;
    }

    [Fact]
    public void J35_TheShopBoardOpensWithTheHandleAndOverloadsAfterSevenSeconds()
    {
        // Lights the board drives are registered as props under these ids; 91 and 93 are checked
        // below.
        foreach (int id in new[] { 86, 88, 89, 91, 92, 93 }) StoryScene.Prop<AnimationStateListener>(id, "Light" + id);
        GameObject board = World.Object("Board");
        board.SetActive(false);
        ElectricButtonsController ctrl = board.AddComponent<ElectricButtonsController>();
        ctrl.buttonList = new System.Collections.Generic.List<ElectricButtonState>();
        // Seven buttons are made; only button 4 gets a skeleton, whose "red" animation marks the
        // overload, and the rest get hidden sprites.
        for (int i = 0; i < 7; i++)
        {
            GameObject button = World.Object("Button" + i, board.transform);
            if (i == 4) button.AddComponent<SkeletonAnimation>();
            else button.AddComponent<SpriteRenderer>().enabled = false;
            ctrl.buttonList.Add(button.AddComponent<ElectricButtonState>());
        }
        // The board is activated only after its button list is filled.
        board.SetActive(true);
        // Switches use ids 81 to 85, so PressSwitch(4) below affects id 85.
        for (int i = 0; i < 5; i++) StoryScene.Prop<AnimationStateListener>(81 + i, "Switch" + i);

        // Opening the board turns handle 93 on and light 91 to "overdrive", shows the buttons and
        // lets the paw be controlled.
        ctrl.StartScreen();
        Assert.True(ctrl.open);
        Assert.Equal("handle_on", State(93));
        Assert.Equal("overdrive", State(91));
        Assert.True(ctrl.buttonList[0].GetComponent<SpriteRenderer>().enabled);
        Assert.True(ctrl.CanControlPaw());
        // Left alone for just over seven seconds the board overloads: it closes, button 4 turns
        // red and the other buttons hide.
        Engine.Run(7.1f);
        Assert.True(ctrl.overload);
        Assert.False(ctrl.open);
        Assert.Equal("red", ctrl.buttonList[4].GetComponent<SkeletonAnimation>().state.GetCurrent(0).Animation.Name);
        Assert.False(ctrl.buttonList[0].GetComponent<SpriteRenderer>().enabled);
        // Two seconds after the overload the board resets and the handle is back off.
        Engine.Run(2f);
        Assert.False(ctrl.overload);
        Assert.Equal("handle_off", State(93));

        ctrl.StartScreen();
        // Pressing switch 4 sets switch 85 to "onoff2" and light 91 to "off"; after that the seven
        // seconds pass with no overload and the board stays open.
        ctrl.PressSwitch(4);
        Assert.Equal("onoff2", State(85));
        Assert.Equal("off", State(91));
        Engine.Run(7.1f);
        Assert.True(ctrl.open);
        Assert.False(ctrl.overload);
    }

    [Fact]
    public void J35_TheCollectorTauntsDDFromTheShippedConfigWhileTheMoveTriggerRuns()
    {
        HudScene.Build();
        DialogueMgr mgr = HudScene.Dialogue();
        StoryScene.Character<DD_Character04, DD_AnimationStateListener04>("DD", 2, Vector3.zero);
        DDMoveTrigger trigger = World.Object("DDMoveTrigger").AddComponent<DDMoveTrigger>();
        // Starting the trigger begins DD's move; the collector's lines then follow on their own
        // timing.
        trigger.SetStartUp(true);
        Engine.Run(9f);
        // The label text is compared as it stands: the first line shows within 9 seconds and the
        // next within 8 more.
        Assert.Equal("#40079", mgr.GetCurDialogue().contentLbl.text);
        Engine.Run(8f);
        Assert.Equal("#40080", mgr.GetCurDialogue().contentLbl.text);
    }

    [Fact]
    public void J35_ThePawFollowsTheStickBetweenItsPointsAndGrabsOnlyWhenStill()
    {
        World.Object("InputController").AddComponent<InputController>();
        PawController paw = StoryScene.Prop<Paw_AnimationStateListener>(90, "Paw", null, go =>
        {
            PawController p = go.AddComponent<PawController>();
            // The paw may move only between x = 0 and x = 2.
            p.leftPoint = 0f;
            p.rightPoint = 2f;
        }).GetComponent<PawController>();
        paw.canControl = true;
        InputController.Get().x = 1f;
        // One second of full right input carries the paw to the right bound; it must stay within 2
        // to 2.2.
        Engine.Run(1f);
        Assert.InRange(paw.transform.position.x, 2f, 2.2f);
        InputController.Get().jump = true;
        Engine.Step();
        // Jumping while still pushed against the bound is ignored, so the grab state "2" is not
        // entered.
        Assert.NotEqual("2", paw.GetComponent<AnimationStateListener>().curState);
        InputController.Get().x = -1f;
        InputController.Get().jump = false;
        // Two tenths of a second moving left brings the paw from about 2 to between 0.9 and 1.3.
        Engine.Run(0.2f);
        Assert.InRange(paw.transform.position.x, 0.9f, 1.3f);
        InputController.Get().x = 0f;
        // One step with no horizontal input makes the paw still, which the grab requires.
        Engine.Step();
        InputController.Get().jump = true;
        Engine.Step();
        Assert.Equal("2", paw.GetComponent<AnimationStateListener>().curState);
        InputController.Get().jump = false;
        float x = paw.transform.position.x;
        // During the grab, right input must not move the paw; its x stays exactly where it was.
        InputController.Get().x = 1f;
        Engine.Run(0.5f);
        Assert.Equal(x, paw.transform.position.x);
    }
}
