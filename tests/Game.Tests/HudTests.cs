/*
 * Drives the chapter HUD frame by frame with xUnit tests. Each test builds only the pieces it
 * needs through HudScene, moves characters by setting their positions, and simulates taps, drags
 * and pressure touches through Engine, then steps or runs time before asserting. The tests cover
 * the menu's pause, return-to-menu and language choice, interactive prompts and the single E press
 * they give, the throw button, dialogue bubbles and subtitles, hints, tutorials and the robot
 * card. Behavior Designer tasks are created and ticked directly with OnAwake and OnUpdate rather
 * than run by a tree. Many checks depend on the chosen wait lengths, since these decide whether a
 * tween or timer has finished.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HudTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test starts from World.Reset.
    /// </summary>
    public HudTests() { World.Reset(); }

    /// <summary>
    /// GameObject.Find sees only active objects, and these lookups rely on spawned copies carrying
    /// their prefab's name.
    /// </summary>
    static GameObject Spawned(string name) { return GameObject.Find(name); }

    [Fact]
    public void J09_TheMenuPausesAndReturnsToTheMainMenuWithTheSceneCleared()
    {
        HudScene.Build();
        UIController hud = HudScene.Menu();
        // Task 3 and startGame are set beforehand so the last asserts can show that returning to
        // the main menu clears them.
        SceneController.Get().SetTaskComplete(3);
        SceneController.Get().startGame = true;
        Engine.Step();
        HudScene.Tap(hud.settingControl.openMenu.gameObject);
        // One second lets the detail menu open before its ReturnMain button is tapped.
        Engine.Run(1f);
        HudScene.Tap(GameObject.Find("ReturnMain"));
        // Asking to return pauses the game while the confirmation panel is up.
        Assert.Equal(0f, Time.timeScale);
        HudScene.Tap(GameObject.Find("Yes"));
        // After Yes, the main scene is active and time runs again.
        Engine.Run(1.5f);
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(SceneController.Get().GetTaskComplete(3));
        Assert.False(SceneController.Get().startGame);
    }

    [Fact]
    public void J09_CancelResumesTheGame()
    {
        HudScene.Build();
        UIController hud = HudScene.Menu();
        Engine.Step();
        HudScene.Tap(hud.settingControl.openMenu.gameObject);
        Engine.Run(1f);
        HudScene.Tap(GameObject.Find("ReturnMain"));
        // No resumes at once. A second later the panel and the background have faded out and are
        // inactive, and no scene was loaded.
        HudScene.Tap(GameObject.Find("No"));
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(1f);
        Assert.False(hud.settingControl.returanMainScene.gameObject.activeSelf);
        Assert.False(hud.settingControl.background.gameObject.activeSelf);
        Assert.Equal("", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J09_ChoosingALanguageInTheMenuSetsItAndResumes()
    {
        HudScene.Build();
        UI_SettingController s = HudScene.Menu().settingControl;
        Engine.Step();
        HudScene.Tap(s.openMenu.gameObject);
        Engine.Run(1f);
        // This is the detail menu's "Language" button, not an entry of the language panel.
        HudScene.Tap(GameObject.Find("Language"));
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(0.5f);
        // Language1 is the panel entry whose enum value is 1; choosing it stores 1 and resumes the
        // game.
        HudScene.Tap(GameObject.Find("Language1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(1f);
        Assert.False(s.languageCtrl.gameObject.activeSelf);
        Assert.False(s.background.gameObject.activeSelf);
    }

    [Fact]
    public void J18_EnteringAFieldShowsItsPromptAndATapWalksThereAndPressesEOnce()
    {
        HudScene.Build();
        HudScene.TapToMove();
        Transform prompt = HudScene.Prompt();
        Character abi = HudScene.Abi(-5f);
        SceneController.Get().curCharacter = abi;
        HudScene.Field(7, 0f, prompt, true, false);
        // ABI starts at x -5, outside field 7's trigger (x -1..1), so no prompt appears. Moving
        // ABI to x 0 puts it inside.
        Engine.Step();
        Assert.Null(Spawned("UI_Interactive"));
        abi.transform.position = Vector3.zero;
        Engine.Step();
        GameObject shown = Spawned("UI_Interactive");
        Assert.Equal("E", shown.GetComponent<UISprite>().spriteName);

        HudScene.Tap(shown);
        // Counts rising edges of the E flag over 60 frames, so an E held down for several frames
        // still counts once. id records which field was interacting at that edge.
        int presses = 0, id = 0;
        bool was = false;
        for (int i = 0; i < 60; i++)
        {
            Engine.Step();
            bool e = InputController.Get().Ebutton;
            if (e && !was) { presses++; id = SceneController.Get().interactiveID; }
            was = e;
        }
        Assert.Equal(1, presses);
        Assert.Equal(7, id);
        // ABI walked to the field's ABIPoint, 1 unit right of x 0; precision 1 compares to one
        // decimal place.
        Assert.Equal(1f, abi.transform.position.x, 1);
        Assert.False(shown.activeSelf);
        // After the press the prompt is hidden and interactiveID is back to -1.
        Assert.Equal(-1, SceneController.Get().interactiveID);
    }

    [Fact]
    public void J18_OnlyACharacterTheFieldAllowsGetsThePromptAndLeavingRemovesIt()
    {
        HudScene.Build();
        HudScene.TapToMove();
        Transform prompt = HudScene.Prompt();
        Character abi = HudScene.Abi(-5f);
        SceneController.Get().curCharacter = abi;
        // Field 8 allows only DD; field 9, at x 10, allows only ABI.
        HudScene.Field(8, 0f, prompt, false, true);
        HudScene.Field(9, 10f, prompt, true, false);
        Engine.Step();
        abi.transform.position = Vector3.zero;
        Engine.Step();
        // ABI inside field 8 gets no prompt.
        Assert.Null(Spawned("UI_Interactive"));
        abi.transform.position = new Vector3(10f, 0f, 0f);
        Engine.Step();
        GameObject shown = Spawned("UI_Interactive");
        Assert.NotNull(shown);
        // x 20 is outside field 9 (x 9..11), and 0.3 seconds lets the prompt leave.
        abi.transform.position = new Vector3(20f, 0f, 0f);
        Engine.Run(0.3f);
        Assert.False(shown.activeSelf);
    }

    [Fact]
    public void J19_TheThrowButtonShowsWhileABIHoldsAnItemAndATapPressesTOnce()
    {
        HudScene.Build();
        UIController hud = HudScene.Menu();
        HudScene.TapToMove();
        UI_ThrowController throwButton = HudScene.ThrowButton(hud);
        Character abi = HudScene.Abi(0f);
        SceneController.Get().curCharacter = abi;
        Engine.Step();
        abi.holdTinyObject = true;
        // The task is ticked once by hand, and the button is already shown when it returns.
        new IOSPickUp().OnUpdate();
        Assert.True(throwButton.gameObject.activeSelf);
        Engine.Run(0.2f);
        HudScene.Tap(throwButton.gameObject);
        // Tap returns after the release frame with T set, and one more frame clears it, so the
        // press lasts a single frame.
        Assert.True(InputController.Get().Tbutton);
        Engine.Step();
        Assert.False(InputController.Get().Tbutton);
        // Ticking the throw task hides the button within half a second.
        new IOSThrowAway().OnUpdate();
        Engine.Run(0.5f);
        Assert.False(throwButton.gameObject.activeSelf);
    }

    [Fact]
    public void J19_SwitchingToDDHidesTheButtonAndBackToABIShowsIt()
    {
        HudScene.Build();
        UIController hud = HudScene.Menu();
        HudScene.TapToMove();
        UI_ThrowController throwButton = HudScene.ThrowButton(hud);
        UI_ChangeCharacter head = HudScene.SwitchHead(hud);
        Character abi = HudScene.Abi(0f);
        Character dd = HudScene.Dd(1f);
        SceneController.Get().curCharacter = abi;
        SceneController.Get().canChangeCharacter = true;
        Engine.Step();
        abi.holdTinyObject = true;
        new IOSPickUp().OnUpdate();
        Engine.Run(0.2f);
        HudScene.Tap(head.gameObject);
        // While DD is current the button is hidden. Switching back shows it again within the tap's
        // two frames.
        Engine.Run(0.3f);
        Assert.Same(dd, SceneController.Get().curCharacter);
        Assert.False(throwButton.gameObject.activeSelf);
        HudScene.Tap(head.gameObject);
        Assert.Same(abi, SceneController.Get().curCharacter);
        Assert.True(throwButton.gameObject.activeSelf);
    }

    [Fact]
    public void J20_ABubbleShowsTheLineOverTheSpeakerAndPlayDialogueWaitsForIt()
    {
        HudScene.Build();
        DialogueMgr mgr = HudScene.Dialogue();
        Character abi = HudScene.Abi(-3f);
        SceneController.Get().language = 5;
        Engine.Step();
        PlayDialogue task = new PlayDialogue();
        task.dialogue.objectID = 1;
        task.dialogue.dialogueID = 10001;
        task.OnAwake();
        Assert.Equal(TaskStatus.Running, task.OnUpdate());
        // The current bubble is read right after the task starts it.
        DialogueController bubble = mgr.GetCurDialogue();
        // One second lets the typewriter write the whole line.
        Engine.Run(1f);
        Assert.Equal("Hello, DD!", bubble.contentLbl.text);
        Camera ui = NGUITools.FindCameraForLayer(bubble.gameObject.layer);
        // ABI's world position goes to screen space through the main camera and then into
        // UI-camera space. The bubble sits 70 units right of and above that point: a speaker at
        // (x, y) puts it at (x+70, y+70).
        Vector3 speaker = ui.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(abi.transform.position));
        Assert.Equal(speaker.x + 70f, bubble.transform.position.x, 1);
        Assert.Equal(speaker.y + 70f, bubble.transform.position.y, 1);
        // The task is still Running while the bubble is up and returns Success only after it has
        // closed.
        Assert.Equal(TaskStatus.Running, task.OnUpdate());
        Engine.Run(1f);
        Assert.False(bubble.gameObject.activeSelf);
        Assert.Equal(TaskStatus.Success, task.OnUpdate());
    }

    [Fact]
    public void J20_AClickBubbleClosesOnATapOnlyOnceItsArrowIsUp()
    {
        HudScene.Build();
        DialogueMgr mgr = HudScene.Dialogue();
        GameObject left = HudScene.LeftTouch();
        HudScene.Abi(-3f);
        SceneController.Get().language = 1;
        Engine.Step();
        // AddDialogue's last argument is true here, the case whose closing this test's taps
        // exercise. The returned id is what DialogueCompleteByGenID checks.
        int id = mgr.AddDialogue(1, 10001, true);
        DialogueController bubble = mgr.GetCurDialogue();
        Engine.Run(1f);
        HudScene.Tap(left);
        // A tap one second in, before the arrow shows, leaves the line incomplete.
        Assert.False(mgr.DialogueCompleteByGenID(id));
        Assert.Equal("Bonjour, DD !", bubble.contentLbl.text);
        Engine.Run(1f);
        // After another second the arrow is up, and the next tap completes the line and hides the
        // bubble.
        Assert.True(bubble.nextAngle.gameObject.activeSelf);
        HudScene.Tap(left);
        Assert.True(mgr.DialogueCompleteByGenID(id));
        Assert.False(bubble.gameObject.activeSelf);
    }

    [Fact]
    public void J20_ASubtitleShowsItsLineAndEveryLineCompletesEvenReplacedOrWithoutText()
    {
        HudScene.Build();
        DialogueMgr mgr = HudScene.Dialogue();
        HudScene.Abi(-3f);
        SceneController.Get().language = 5;
        Engine.Step();
        int line = mgr.AddSubtitle(1, 10001);
        // The subtitle text is set as soon as AddSubtitle returns.
        Assert.Equal("Hello, DD!", mgr.subtitle.contentLbl.text);
        Engine.Run(0.5f);
        int missing = mgr.AddSubtitle(1, 999);
        Engine.Run(1f);
        Assert.True(mgr.DialogueCompleteByGenID(line));
        Assert.True(mgr.DialogueCompleteByGenID(missing));
    }

    [Fact]
    public void J21_TheHintIconShowsAfterItsTimeAndCompletingMovesToTheNext()
    {
        HudScene.Build();
        UI_SettingController s = HudScene.Menu().settingControl;
        Engine.Step();
        // Hint 1 runs first, then GetPhone.
        s.StartHint(new List<int> { 1, UIController.EHintType.GetPhone });
        Engine.Run(9.5f);
        // At 9.5 seconds the icon is still hidden; by 10.5 seconds it shows and can be tapped.
        Assert.False(s.hint.gameObject.activeSelf);
        Engine.Run(1f);
        HudScene.Tap(s.hint.gameObject);
        Assert.Equal("switch", s.hintPic.mainTexture.name);
        // Completing hint 1 marks it complete, and the icon is hidden within half a second.
        new CompleteHint { hintID = 1 }.OnUpdate();
        Assert.True(GameController.Get().GetHintByID(1).complete);
        Engine.Run(0.5f);
        Assert.False(s.hint.gameObject.activeSelf);
        // Fifteen more seconds bring the icon back for the next hint, whose picture is "phone".
        Engine.Run(15f);
        HudScene.Tap(s.hint.gameObject);
        Assert.Equal("phone", s.hintPic.mainTexture.name);
        new CompleteHint { hintID = UIController.EHintType.GetPhone }.OnUpdate();
        // With the last hint complete, the icon stays hidden.
        Engine.Run(20f);
        Assert.False(s.hint.gameObject.activeSelf);
    }

    [Fact]
    public void J21_ABubbleHintOverTheCharacterEndsAfterItsTime()
    {
        HudScene.Build();
        HudScene.Hints();
        HudScene.Abi(0f);
        Engine.Step();
        PlayHint task = new PlayHint();
        task.hint.objectID = 1;
        task.hint.hintName = "jump";
        // A 2-second hint with needWait set. The task stays Running until the bubble hides, which
        // is checked at 2.1 seconds.
        task.hint.time = 2f;
        task.hint.needWait = true;
        task.OnAwake();
        Assert.Equal(TaskStatus.Running, task.OnUpdate());
        GameObject bubble = Spawned("HintBubble");
        Assert.Equal("jump", bubble.GetComponent<HintController>().content.spriteName);
        Engine.Run(2.1f);
        Assert.False(bubble.activeSelf);
        Assert.Equal(TaskStatus.Success, task.OnUpdate());
    }

    /// <summary>
    /// The trigger box reaches 2 units either side of its object and 2 units up. It uses object 1
    /// and follows the given character.
    /// </summary>
    static IntroductionTrigger TutorialTrigger(int triggerID, Character cha)
    {
        GameObject go = World.Object("Tutorial" + triggerID);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 1f, 0f);
        box.size = new Vector3(4f, 2f, 2f);
        IntroductionTrigger trigger = go.AddComponent<IntroductionTrigger>();
        trigger.triggerID = triggerID;
        trigger.objectID = 1;
        trigger.followTrans = cha.transform;
        return trigger;
    }

    [Fact]
    public void J22_TheMoveTutorialShowsInItsFieldAndGoesWhenThePlayerMoves()
    {
        HudScene.Build();
        GameObject left = HudScene.LeftTouch();
        IntroductionController intro = HudScene.Tutorial();
        Character abi = HudScene.Abi(-5f);
        SceneController.Get().curCharacter = abi;
        TutorialTrigger(1, abi);
        Engine.Step();
        Assert.False(intro.gameObject.activeSelf);
        // ABI starts at x -5, outside the trigger, and moving it to x 0 puts it inside.
        abi.transform.position = Vector3.zero;
        // The tutorial waits before showing: it is hidden at 1.5 seconds and shown and fully faded
        // in by 2.5 seconds.
        Engine.Run(1.5f);
        Assert.False(intro.gameObject.activeSelf);
        Engine.Run(1f);
        Assert.True(intro.gameObject.activeSelf);
        Assert.Equal("move", intro.GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal(1f, intro.tween.value);
        // Dragging the left stick 60 pixels right for 0.3 seconds counts as moving, and half a
        // second later the picture has faded out.
        HudScene.Hold(left, new Vector3(60f, 0f, 0f), 0.3f);
        Assert.True(intro.hasMove);
        Engine.Run(0.5f);
        Assert.Equal(0f, intro.tween.value);
    }

    [Fact]
    public void J22_TheInteractTutorialGoesWhenThePlayerPressesE()
    {
        HudScene.Build();
        GameObject left = HudScene.LeftTouch();
        IntroductionController intro = HudScene.Tutorial();
        Character abi = HudScene.Abi(0f);
        SceneController.Get().curCharacter = abi;
        IntroductionTrigger trigger = TutorialTrigger(2, abi);
        // ABI starts inside trigger 2, so half a second is enough for the interact picture to
        // show.
        Engine.Run(0.5f);
        Assert.Equal("interact", intro.GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal(1f, intro.tween.value);
        // A short tap on the left half fades the picture and deactivates the trigger.
        HudScene.Tap(left);
        Engine.Run(0.5f);
        Assert.Equal(0f, intro.tween.value);
        Assert.False(trigger.gameObject.activeSelf);
    }

    [Fact]
    public void J23_APressureTouchOnARobotShowsItsCardAndATapClosesIt()
    {
        HudScene.Build();
        HudScene.Menu();
        IOSMoveController move = HudScene.TapToMove();
        HudScene.RobotCard();
        SceneController.Get().curCharacter = HudScene.Abi(0f);
        SceneController.Get().language = 5;
        GameObject robot = World.Object("CleaningRobot");
        // The robot stands on the PressureTouch layer with a box 1 unit wide and 2 tall, centred
        // at (3, 1, 0).
        robot.layer = LayerMask.NameToLayer("PressureTouch");
        robot.transform.position = new Vector3(3f, 0f, 0f);
        BoxCollider box = robot.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, 1f, 0f);
        box.size = new Vector3(1f, 2f, 1f);
        robot.AddComponent<PressureTouchTrigger>().id = 401;
        Engine.Run(0.2f);

        // The touch is aimed at that centre on screen through the main camera.
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(3f, 1f, 0f));
        Engine.SetTouchPressureSupported(true);
        Engine.SetMousePosition(screen);
        // A single touch with pressure 6 is given for one frame with pressure support on, then the
        // touches are cleared.
        Engine.SetTouches(new Touch { position = screen, pressure = 6f });
        Engine.Step();
        Engine.SetTouches();
        // Half a second later the card shows the robot's text, and the move controller has
        // recorded the pressure touch.
        Engine.Run(0.5f);
        UI_ThirdTouchController card = Spawned("UI_ThirdTouch").GetComponent<UI_ThirdTouchController>();
        Assert.Equal("Cleaning Robot", card.robotName.text);
        Assert.Equal("Karma", card.company.text);
        Assert.Equal("Cleaner", card.type.text);
        Assert.Equal("Sweeps the streets", card.usage.text);
        Assert.True(move.hasTriggerThirdTouch);

        // Tapping the card's 600 by 400 collider closes it and clears the flag.
        HudScene.Tap(card.gameObject);
        Engine.Run(0.2f);
        Assert.False(card.gameObject.activeSelf);
        Assert.False(move.hasTriggerThirdTouch);
    }
}
