// What a chapter scene holds for the HUD, built as the scene holds it: the main camera with its fade, "UI Root" (its
// camera, pools and panels: in-game menu, hints, dialogue, prompts, throw button, robot card, pay dialog), the
// InputController, the touch controls, and ABI/DD standing on a floor; and the taps and drags a player gives.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public static class HudScene
{
    /// <summary>
    /// Set by Build and read by Pool, UIPrefab, Menu and the other HUD builders, so Build has to
    /// run first in each test.
    /// </summary>
    public static Transform uiRoot;

    /// <summary>
    /// Builds the frame every HUD test needs: a main camera that fades through its SceneSplash
    /// curves, the UI root with its own orthographic camera, and the InputController.
    /// </summary>
    public static void Build()
    {
        Camera main = World.MainCamera(new Vector3(0f, 1f, -10f));
        SceneSplash splash = main.gameObject.AddComponent<SceneSplash>();
        // The start curve rises from 0 to 1 and the end curve falls from 1 to 0, both linearly
        // over 0..1.
        splash._SceneStartCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        splash._SceneEndCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
        GameObject root = World.Object("UI Root");
        root.layer = LayerMask.NameToLayer("UI");
        // Lifts the UI tree to y 5000, far above the floor and characters, which are built around
        // the origin.
        root.transform.position = new Vector3(0f, 5000f, 0f);
        uiRoot = root.transform;
        Camera ui = Add<Camera>("Camera", uiRoot, new Vector3(0f, 0f, -100f));
        ui.orthographic = true;
        // orthographicSize is half the view height, so 360 gives a view 720 units tall, the height
        // the full-screen colliders (1280 by 720) are sized for.
        ui.orthographicSize = 360f;
        // Culls every layer but UI, so this camera draws only the objects Child puts on that
        // layer.
        ui.cullingMask = 1 << root.layer;
        // UICamera makes this the camera NGUI raycasts from, which is where Press's taps arrive.
        ui.gameObject.AddComponent<UICamera>();
        // The fade's black mask is a sprite directly under the UI root.
        splash.blackMask = Add<UISprite>("BlackMask", uiRoot, Vector3.zero);
        // The InputController gets its own object at the world root, outside the UI tree.
        World.Object("InputController").AddComponent<InputController>();
    }

    /// <summary>
    /// Every HUD object is built through here. It inherits the parent's layer, so anything under
    /// uiRoot lands on the UI layer and NGUITools.FindCameraForLayer in Press resolves to the UI
    /// camera. pos is local to the parent.
    /// </summary>
    public static GameObject Child(string name, Transform parent, Vector3 pos)
    {
        GameObject go = World.Object(name, parent);
        go.layer = parent.gameObject.layer;
        go.transform.localPosition = pos;
        return go;
    }

    public static T Add<T>(string name, Transform parent, Vector3 pos) where T : Component
    {
        // Returns only the added component; reach the object through its gameObject.
        return Child(name, parent, pos).AddComponent<T>();
    }

    // tweens wait until the game plays them
    public static T Tween<T>(GameObject go, float duration) where T : UITweener
    {
        T t = go.AddComponent<T>();
        t.duration = duration;
        t.enabled = false;
        return t;
    }

    /// <summary>
    /// Returns a 0.2-second fade from alpha 0 to 1 that is not yet playing. An object with no
    /// UIRect gets a UISprite first so the tween has a widget to act on. Objects that already hold
    /// a UIPanel or a sprite (Tutorial, Dialog, RobotCard) keep what they have.
    /// </summary>
    public static TweenAlpha Fade(GameObject go)
    {
        if (go.GetComponent<UIRect>() == null) go.AddComponent<UISprite>();
        TweenAlpha ta = Tween<TweenAlpha>(go, 0.2f);
        ta.from = 0f;
        ta.to = 1f;
        return ta;
    }

    // an NGUI button: a collider under the UI camera, and what the inspector bound to its click (if any)
    public static GameObject Button(string name, Transform parent, Vector3 pos, UIEventListener.VoidDelegate onClick)
    {
        GameObject go = Child(name, parent, pos);
        // The collider is what NGUI's raycast hits: 100 by 60 UI units centred on pos.
        go.AddComponent<BoxCollider>().size = new Vector3(100f, 60f, 1f);
        // UIEventListener.Get adds a listener when the object has none. A null handler attaches
        // nothing, so callers whose handler needs something built afterwards attach it themselves
        // later (Yes and No in Menu).
        if (onClick != null) UIEventListener.Get(go).onClick = onClick;
        return go;
    }

    public static SpawnPool Pool(string poolName)
    {
        // The pool object takes poolName as its name and sits under uiRoot. Managers refer to it
        // later by the same string, as DialogueMgr.poolName = "Dialogue" does.
        return Add<SpawnPool>(poolName, uiRoot, Vector3.zero);
    }

    public static GameObject UIPrefab(string name)
    {
        GameObject go = Engine.Prefab(name);
        // The prefab is not built through Child, so its layer is set by hand to the UI layer. This
        // keeps it inside the UI camera's culling mask.
        go.layer = uiRoot.gameObject.layer;
        return go;
    }

    // ---------------------------------------------------------------- what the player does
    public static void Press(GameObject go)
    {
        // Aims at the object's centre through the camera that renders its layer, so objects under
        // uiRoot are hit through the UI camera.
        Camera ui = NGUITools.FindCameraForLayer(go.layer);
        Engine.SetMousePosition(ui.WorldToScreenPoint(go.transform.position));
        Engine.PressKey(KeyCode.Mouse0);
        // One step lets the pressed state be seen; the button stays down until Release.
        Engine.Step();
    }

    public static void Release()
    {
        Engine.ReleaseKey(KeyCode.Mouse0);
        Engine.Step();
    }

    /// <summary>
    /// A tap spans two frames, the press frame and the release frame.
    /// </summary>
    public static void Tap(GameObject go)
    {
        Press(go);
        Release();
    }

    // holds the left-side stick pushed by (dx, dy) pixels for a while
    public static void Hold(GameObject leftTouch, Vector3 delta, float seconds)
    {
        Press(leftTouch);
        // Moves relative to Input.mousePosition, which Press has just set to the collider's screen
        // point, so the drag starts on the touch area. J22 drags 60 pixels right from there.
        Engine.SetMousePosition(Input.mousePosition + delta);
        Engine.Run(seconds);
        Release();
    }

    // ---------------------------------------------------------------- the world
    public static Character Abi(float x)
    {
        // ABI gets globalID 1 and DD gets 2. Both use a flat velocity curve that stays at 0 over
        // 0..1.
        GameObject go = Body("ABI", 1, x);
        ABI_Character02_01 cha = go.AddComponent<ABI_Character02_01>();
        cha.velocityCurve = AnimationCurve.Linear(0f, 0f, 1f, 0f);
        return Finish(cha);
    }

    public static Character Dd(float x)
    {
        GameObject go = Body("DD", 2, x);
        DD_Character02_01 cha = go.AddComponent<DD_Character02_01>();
        cha.velocityCurve = AnimationCurve.Linear(0f, 0f, 1f, 0f);
        return Finish(cha);
    }

    static GameObject Body(string name, int id, float x)
    {
        // The floor is made once per scene, so a second character reuses it. Its box spans x
        // -100..100, y -1..0 and z -10..10, which puts its top at y 0, where the characters stand.
        if (GameObject.Find("Floor") == null)
        {
            GameObject floor = World.Object("Floor");
            floor.layer = LayerMask.NameToLayer("Floor");
            BoxCollider box = floor.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, -0.5f, 0f);
            box.size = new Vector3(200f, 1f, 20f);
        }
        GameObject go = World.Object(name);
        // The object stays inactive while components are added and configured. Awake and OnEnable
        // of the added scripts then run only when Finish activates it, with every field already
        // set.
        go.SetActive(false);
        go.transform.position = new Vector3(x, 0f, 0f);
        go.AddComponent<SkeletonAnimation>().globalID = id;
        // The controller's centre and the child box both sit 1 unit up. The 2-unit-tall box spans
        // y 0..2, resting on the floor's top.
        go.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        BoxCollider body = World.Object("Collider", go.transform).AddComponent<BoxCollider>();
        body.center = new Vector3(0f, 1f, 0f);
        body.size = new Vector3(1f, 2f, 1f);
        FollowObject follow = go.AddComponent<FollowObject>();
        // FollowObject distances are set to 2 and 3.
        follow.followDistanceMin = 2f;
        follow.followDistanceMax = 3f;
        return go;
    }

    static Character Finish(Character cha)
    {
        // Both child points sit at the character's own origin.
        cha.interactivePoint = World.Object("InteractivePoint", cha.transform).transform;
        cha.cameraTargetTrans = World.Object("target", cha.transform).transform;
        cha.Weight = new List<int>();
        cha.canControl = true;
        // Activation comes last, after every reference is set (see Body).
        cha.gameObject.SetActive(true);
        return cha;
    }

    // ---------------------------------------------------------------- the HUD
    // UIController with the settings: open-menu button, detail page, hint icon, hint picture, return-to-menu panel
    public static UIController Menu()
    {
        // Built under an inactive object so no controller wakes before every reference below is
        // wired. The object is switched on only at the end.
        GameObject go = Child("UI", uiRoot, Vector3.zero);
        go.SetActive(false);
        UIController hud = go.AddComponent<UIController>();
        UI_SettingController s = hud.settingControl = Add<UI_SettingController>("Setting", go.transform, Vector3.zero);
        // A full-screen 1280 by 720 collider at z 40 that starts disabled.
        s.mainUICollider = s.gameObject.AddComponent<BoxCollider>();
        s.mainUICollider.center = new Vector3(0f, 0f, 40f);
        s.mainUICollider.size = new Vector3(1280f, 720f, 1f);
        s.mainUICollider.enabled = false;
        // openMenu sits at (580, 300), near the top-right corner of a layout whose edges are at
        // ±640 and ±360.
        s.openMenu = Button("OpenMenu", go.transform, new Vector3(580f, 300f, 0f), null).AddComponent<UI_OpenMenuController>();
        s.openMenu.mainController = s;

        UI_DetailController d = s.detailMenu = Add<UI_DetailController>("Detail", go.transform, Vector3.zero);
        d.gameObject.SetActive(false);
        d.mainController = s;
        d.tweenAlpha = Fade(d.gameObject);
        d.tweenPos = Tween<TweenPosition>(d.gameObject, 0.2f);
        // ReturnMain, Privacy and Language call the matching setting method on click; Hints gets
        // no handler here.
        d.returnMain = Button("ReturnMain", d.transform, new Vector3(0f, 100f, 0f), b => s.showReturnMainScene()).GetComponent<BoxCollider>();
        d.hints = Button("Hints", d.transform, new Vector3(0f, 0f, 0f), null).GetComponent<BoxCollider>();
        d.privacy = Button("Privacy", d.transform, new Vector3(0f, -100f, 0f), b => s.ShowPrivacy()).GetComponent<BoxCollider>();
        d.language = Button("Language", d.transform, new Vector3(0f, -200f, 0f), b => s.chooseLanguage()).GetComponent<BoxCollider>();
        // All four detail buttons start with their colliders turned off.
        foreach (BoxCollider c in new[] { d.returnMain, d.hints, d.privacy, d.language }) c.enabled = false;

        // The hint icon and its spark share the spot (580, 200) just below openMenu. Both, and the
        // Center holder of the hint picture, start hidden with a fade attached.
        s.hint = Button("Hint", go.transform, new Vector3(580f, 200f, 0f), null).AddComponent<UI_HintController>();
        s.hint.detailController = d;
        Fade(s.hint.gameObject);
        s.hint.gameObject.SetActive(false);
        s.hintSpark = Child("HintSpark", go.transform, new Vector3(580f, 200f, 0f));
        Fade(s.hintSpark);
        s.hintSpark.SetActive(false);
        s.center = Child("Center", go.transform, Vector3.zero);
        Fade(s.center);
        s.center.SetActive(false);
        s.hintPic = Add<UITexture>("Picture", s.center.transform, Vector3.zero);

        // Fade returns the tween, so background holds the TweenAlpha rather than the object. At z
        // 30 it lies in front of the z 40 setting collider as seen from the UI camera at z -100.
        s.background = Fade(Child("Background", go.transform, new Vector3(0f, 0f, 30f)));
        s.background.gameObject.SetActive(false);
        LanguageController panel = s.returanMainScene = Panel("ReturnMainPanel", go.transform);
        s.returnMainSprite = panel.GetComponent<UISprite>();
        // Yes is built with no handler because its handler passes the TweenScale that this line
        // creates around it. The handler is attached once yes exists, and No is wired the same
        // way.
        TweenScale yes = Tween<TweenScale>(Button("Yes", panel.transform, new Vector3(-100f, -50f, 0f), null), 0.2f);
        UIEventListener.Get(yes.gameObject).onClick = b => s.returnMainScene(yes);
        TweenScale no = Tween<TweenScale>(Button("No", panel.transform, new Vector3(100f, -50f, 0f), null), 0.2f);
        UIEventListener.Get(no.gameObject).onClick = b => s.cancelReturnMainScene(no);
        LanguageController languages = s.languageCtrl = Panel("LanguagePanel", go.transform);
        s.languageSprite = languages.GetComponent<UISprite>();
        foreach (LanguageController.Language l in new[] { LanguageController.Language.french, LanguageController.Language.english })
        {
            // Each entry is named "Language" plus the enum's number and is stacked by that number,
            // 50 units apart. An entry with value 1 is "Language1" at y = 50*1 - 150 = -100, the
            // name J09's language test taps. None of these names match the detail menu's plain
            // "Language" button.
            GameObject entry = Button("Language" + (int)l, languages.transform, new Vector3(300f, 50f * (int)l - 150f, 0f), null);
            Tween<TweenScale>(entry, 0.2f);
            LanguageType type = entry.AddComponent<LanguageType>();
            type.type = l;
            // type is declared inside the loop body, so each click handler captures its own
            // LanguageType.
            UIEventListener.Get(entry).onClick = b => languages.SelectLanguage(type);
        }
        // Activating the root now wakes UIController and its children with everything wired.
        go.SetActive(true);
        return hud;
    }

    // a panel of the menu that fades in and out (LanguageController.Active)
    static LanguageController Panel(string name, Transform parent)
    {
        LanguageController panel = Add<LanguageController>(name, parent, Vector3.zero);
        panel.gameObject.SetActive(false);
        panel.ta = Fade(panel.gameObject);
        // The panel starts inactive with a fade. ta_Start ramps from 0 to 1 and ta_Close from 1 to
        // 0, both over 0.3 seconds.
        panel.ta_Start = AnimationCurve.Linear(0f, 0f, 0.3f, 1f);
        panel.ta_Close = AnimationCurve.Linear(0f, 1f, 0.3f, 0f);
        return panel;
    }

    // the left half of the screen: a short tap presses E, a drag pushes the stick
    public static GameObject LeftTouch()
    {
        // Centred at x -320 with width 640, the collider covers x -640..0, the left half of the
        // 1280-wide layout. At z 50 it lies in front of TapToMove's full-screen collider at z 60
        // as seen from the UI camera at z -100.
        GameObject go = Child("LeftTouch", uiRoot, new Vector3(-320f, 0f, 50f));
        go.AddComponent<BoxCollider>().size = new Vector3(640f, 720f, 1f);
        go.AddComponent<LeftTouchController>();
        return go;
    }

    // the whole screen taps to move (pool "Circle" for the ripple)
    public static IOSMoveController TapToMove()
    {
        // The "Circle" pool is created under uiRoot alongside the ripple prefab that the move
        // controller receives.
        Pool("Circle");
        GameObject circle = UIPrefab("UI_Circle");
        circle.AddComponent<UISprite>();
        circle.AddComponent<TweenScale>();
        circle.AddComponent<TweenAlpha>();
        circle.AddComponent<UI_Circle>();
        // A full 1280 by 720 collider at z 60, behind LeftTouch's z 50 as seen from the UI camera.
        GameObject go = Child("FullScreen", uiRoot, new Vector3(0f, 0f, 60f));
        go.AddComponent<BoxCollider>().size = new Vector3(1280f, 720f, 1f);
        IOSMoveController move = go.AddComponent<IOSMoveController>();
        move.circlePrefab = circle.transform;
        return move;
    }

    // pool "Interactive" and its prompt prefab
    public static Transform Prompt()
    {
        // Returns only the prefab, which Field hands to each field as interactivePrefab. The 80 by
        // 80 collider makes a spawned prompt tappable, which J18 relies on.
        Pool("Interactive");
        GameObject p = UIPrefab("UI_Interactive");
        UISprite sprite = p.AddComponent<UISprite>();
        p.AddComponent<TweenScale>();
        p.AddComponent<TweenAlpha>();
        p.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
        p.AddComponent<UI_Interactive>().sprite = sprite;
        return p.transform;
    }

    // an interactive field the player uses with E; ABI walks to its point (offset from the field) first
    public static InteractiveFieldTest Field(int id, float x, Transform prompt, bool abi, bool dd)
    {
        GameObject go = World.Object("Field" + id);
        // Kept inactive until every field below is set, then activated at the end.
        go.SetActive(false);
        go.transform.position = new Vector3(x, 0f, 0f);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 1f, 0f);
        // A trigger 2 units on each side, centred 1 unit up. For a field at x it spans x-1..x+1
        // and y 0..2, so ABI at -5 is outside a field at 0 and ABI at 0 is inside.
        box.size = new Vector3(2f, 2f, 2f);
        // The anchor sits 2.5 units up, above the trigger's top at y 2.
        World.Object("Anchor", go.transform).transform.localPosition = new Vector3(0f, 2.5f, 0f);
        InteractiveFieldTest field = go.AddComponent<InteractiveFieldTest>();
        field.ID = id;
        field.interactivePrefab = prompt;
        // "E" is the sprite the spawned prompt shows; J18 reads it back.
        field.spriteName = "E";
        field.button = UI_Interactive.Button.E;
        field.InitOpen = true;
        field.ABICanInteractive = abi;
        field.DDCanInteractive = dd;
        field.ABIInteractivePoint = World.Object("ABIPoint", go.transform).transform;
        // ABI's walk-to point is 1 unit to the right of the field, so for a field at 0, J18
        // expects ABI to end near x 1.
        field.ABIInteractivePoint.localPosition = new Vector3(1f, 0f, 0f);
        go.SetActive(true);
        return field;
    }

    public static UI_ThrowController ThrowButton(UIController hud)
    {
        // The button sits at (500, -250), lower right, under the HUD object, and starts hidden.
        GameObject go = Button("Throw", hud.transform, new Vector3(500f, -250f, 0f), null);
        go.SetActive(false);
        UI_ThrowController t = go.AddComponent<UI_ThrowController>();
        t.sprite = go.AddComponent<UISprite>();
        go.AddComponent<TweenScale>();
        go.AddComponent<TweenAlpha>();
        // Registers the button on the HUD; J19 sees it appear once ABI holds an item.
        hud.throwCtrl = t;
        return t;
    }

    public static UI_ChangeCharacter SwitchHead(UIController hud)
    {
        // The button sits at (-560, 280), top left, with both heads placed on the same spot.
        GameObject go = Button("SwitchHead", hud.transform, new Vector3(-560f, 280f, 0f), null);
        UI_ChangeCharacter head = go.AddComponent<UI_ChangeCharacter>();
        head.abiHead = Child("ABIHead", go.transform, Vector3.zero);
        head.ddHead = Child("DDHead", go.transform, Vector3.zero);
        hud.changeCha = head;
        return head;
    }

    // DialogueMgr with its pool, bubble prefab (the typewriter's end bound to Complete) and subtitle line
    public static DialogueMgr Dialogue()
    {
        // The pool and the prefab are both named "Dialogue", and poolName below repeats that name.
        Pool("Dialogue");
        GameObject p = UIPrefab("Dialogue");
        p.AddComponent<TweenScale>();
        DialogueController bubble = p.AddComponent<DialogueController>();
        bubble.border = Add<UISprite>("Border", p.transform, Vector3.zero);
        bubble.contentLbl = Add<UILabel>("Content", p.transform, Vector3.zero);
        TypewriterEffect typewriter = bubble.contentLbl.gameObject.AddComponent<TypewriterEffect>();
        // When the typewriter has written the whole line it calls the bubble's Complete.
        typewriter.onFinished.Add(new EventDelegate(bubble.Complete));
        bubble.angle = Child("Angle", p.transform, new Vector3(-30f, -20f, 0f)).transform;
        bubble.anchor = Child("Anchor", p.transform, new Vector3(-40f, -40f, 0f)).transform;
        bubble.nextAngle = Add<UISprite>("Next", p.transform, Vector3.zero);
        // The next arrow starts hidden; J20 expects it to appear once the line is fully written.
        bubble.nextAngle.gameObject.SetActive(false);
        // The curve rises from 0 to 5 over 0.5 seconds.
        bubble.angelCurve = AnimationCurve.Linear(0f, 0f, 0.5f, 5f);

        DialogueMgr mgr = Add<DialogueMgr>("DialogueMgr", uiRoot, Vector3.zero);
        mgr.poolName = "Dialogue";
        mgr.dialoguePrefab = p.transform;
        // The subtitle line sits 300 units below centre with its label on the same object, and it
        // starts hidden.
        mgr.subtitle = Add<SubtitleController>("Subtitle", uiRoot, new Vector3(0f, -300f, 0f));
        mgr.subtitle.contentLbl = mgr.subtitle.gameObject.AddComponent<UILabel>();
        mgr.subtitle.gameObject.SetActive(false);
        return mgr;
    }

    // HintMgr with its pool and hint-bubble prefab
    public static HintMgr Hints()
    {
        Pool("Hint");
        GameObject p = UIPrefab("HintBubble");
        p.AddComponent<TweenScale>();
        HintController bubble = p.AddComponent<HintController>();
        // Here border is a plain Transform, and content is the sprite whose spriteName names the
        // hint (J21 reads "jump").
        bubble.border = Child("Border", p.transform, Vector3.zero).transform;
        bubble.content = Add<UISprite>("Content", p.transform, Vector3.zero);
        bubble.anchor = Child("Anchor", p.transform, Vector3.zero).transform;
        HintMgr mgr = Add<HintMgr>("HintMgr", uiRoot, Vector3.zero);
        mgr.poolName = "Hint";
        mgr.hintPrefab = p.transform;
        return mgr;
    }

    // the tutorial picture (IntroductionController hides itself on Awake until a trigger shows it)
    public static IntroductionController Tutorial()
    {
        GameObject go = Child("Introduction", uiRoot, Vector3.zero);
        go.SetActive(false);
        // UIPanel is itself a UIRect, so Fade below adds no sprite to this object. The only
        // UISprite is the Picture child, the one the tests read with GetComponentInChildren.
        go.AddComponent<UIPanel>();
        Add<UISprite>("Picture", go.transform, Vector3.zero);
        IntroductionController intro = go.AddComponent<IntroductionController>();
        intro.tween = Fade(go);
        // Activation wakes the controller with its tween already set.
        go.SetActive(true);
        return intro;
    }

    // ThirdTouchMgr with pool "ThirdTouch" and the robot card prefab
    public static ThirdTouchMgr RobotCard()
    {
        Pool("ThirdTouch");
        GameObject p = UIPrefab("UI_ThirdTouch");
        // A 600 by 400 collider, so a tap on the card reaches it; J23 closes the card this way.
        p.AddComponent<BoxCollider>().size = new Vector3(600f, 400f, 1f);
        UI_ThirdTouchController card = p.AddComponent<UI_ThirdTouchController>();
        card.background = p.AddComponent<UISprite>();
        // This scale tween is turned off at once. Fade then finds the background sprite already
        // there and adds no second one.
        p.AddComponent<TweenScale>().enabled = false;
        Fade(p);
        card.content = Child("Content", p.transform, Vector3.zero).transform;
        card.robotName = Add<UILabel>("Name", card.content, Vector3.zero);
        // The name, company, type and usage labels stack 40 units apart, at y 0, -40, -80 and
        // -120.
        card.company = Add<UILabel>("Company", card.content, new Vector3(0f, -40f, 0f));
        card.type = Add<UILabel>("Type", card.content, new Vector3(0f, -80f, 0f));
        card.usage = Add<UILabel>("Usage", card.content, new Vector3(0f, -120f, 0f));
        ThirdTouchMgr mgr = Add<ThirdTouchMgr>("ThirdTouchMgr", uiRoot, Vector3.zero);
        mgr.introPrefab = p.transform;
        return mgr;
    }

    // the common dialog with its OK and Cancel buttons
    public static CommonDialog Dialog()
    {
        // At z -10 the dialog lies nearer the UI camera than the other HUD pieces built here,
        // which sit at z 0 or further back.
        GameObject go = Child("CommonDialog", uiRoot, new Vector3(0f, 0f, -10f));
        // The dialog stays inactive; nothing in this builder switches it on.
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        Fade(go);
        CommonDialog dialog = go.AddComponent<CommonDialog>();
        dialog.title = Add<UILabel>("Title", go.transform, new Vector3(0f, 100f, 0f));
        // The handlers capture dialog, which is assigned on the line before, so clicks reach its
        // OnConfirm and OnCancel.
        dialog.confirm = Button("Confirm", go.transform, new Vector3(-150f, -100f, 0f), b => dialog.OnConfirm()).transform;
        dialog.cancel = Button("Cancel", go.transform, new Vector3(150f, -100f, 0f), b => dialog.OnCancel()).transform;
        foreach (Transform t in new[] { dialog.confirm, dialog.cancel })
        {
            t.gameObject.AddComponent<UILabel>();
            // Each button also gets a label and a 0.2-second scale tween.
            Tween<TweenScale>(t.gameObject, 0.2f);
        }
        return dialog;
    }

    // the pay gate: a trigger in front of an obstacle on the way on; and the object native code sends its answers to
    public static FenvebexPay PayGate(float x, CommonDialog dialog)
    {
        // PlatformAsync gets an object of its own at the world root.
        World.Object("PlatformAsync").AddComponent<PlatformAsync>();
        GameObject go = World.Object("FenvebexPay");
        go.SetActive(false);
        go.transform.position = new Vector3(x, 0f, 0f);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 1f, 0f);
        // The trigger is 3 units wide, centred on x. It spans x-1.5..x+1.5 and y 0..2.
        box.size = new Vector3(3f, 2f, 2f);
        GameObject wall = World.Object("PayObstacle", go.transform);
        wall.transform.localPosition = new Vector3(1f, 0f, 0f);
        BoxCollider solid = wall.AddComponent<BoxCollider>();
        solid.center = new Vector3(0f, 2f, 0f);
        // The obstacle's box sits 1 unit past x, spanning x+0.5..x+1.5 along x and y 0..4. It
        // fills the far third of the trigger and stands taller than the 2-unit-tall characters.
        solid.size = new Vector3(1f, 4f, 2f);
        FenvebexPay pay = go.AddComponent<FenvebexPay>();
        pay.payObstacle = wall.transform;
        pay.dialog = dialog;
        // Activated only after payObstacle and dialog are set.
        go.SetActive(true);
        return pay;
    }
}
