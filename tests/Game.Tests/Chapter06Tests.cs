/*
 * Tests of chapter 06's story conditions: the kitchen pot that needs four foods before the cook
 * bot can cook, pipeline 17 whose loose end springs back and can be installed on its socket, and
 * the magnet bot that waits for the memory pipes. Each test builds its scene with
 * Chapter0607Scene, registers Behaviour trees led by a Scene06Condition step, feeds presses
 * through Press and then checks character and scene state. A condition is also read directly by
 * calling OnUpdate on a new Scene06Condition, which returns that step's current Success or
 * Failure.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Xunit;
using C = Chapter0607Scene;

public class Chapter06Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset gives every test an empty world.
    /// </summary>
    public Chapter06Tests() { World.Reset(); }

    /// <summary>
    /// A condition task for one story step, used as the first node of a tree and, in asserts,
    /// evaluated directly.
    /// </summary>
    static Scene06Condition Step(Scene06Condition.Condition condition)
    {
        return new Scene06Condition { condition = condition };
    }

    static void Press(InputController input, int field)
    {
        // E is held for one engine step with interactiveID naming the field, then both are cleared
        // so the press is seen only once; the one-second run after it lets a triggered tree
        // finish, e.g. a 0.5 s pickup animation with its lock and unlock of control.
        input.Ebutton = true;
        SceneController.Get().interactiveID = field;
        Engine.Step();
        input.Ebutton = false;
        SceneController.Get().interactiveID = -1;
        Engine.Run(1f);
    }

    // the restaurant kitchen: ABI by the cook bot (6410) and its pot (UI Root/UI/Hamburg), the items lying around
    static UI_Hamburg Kitchen(params int[] items)
    {
        C.Floor("Floor", -10f, 10f);
        // The pot UI hangs under UI Root/UI, beside the throw button that is reached through
        // UIController.Instance.
        Transform ui = World.Object("UI", World.Object("UI Root").transform).transform;
        ui.gameObject.AddComponent<UIController>();
        GameObject throwButton = World.Object("Throw", ui);
        throwButton.AddComponent<TweenScale>();
        throwButton.AddComponent<TweenAlpha>();
        UIController.Instance.throwCtrl = throwButton.AddComponent<UI_ThrowController>();
        World.Object("IOSMoveController").AddComponent<IOSMoveController>().enabled = false;
        GameObject pot = World.Object("Hamburg", ui);
        // Kept inactive until its button label and four food skeletons are assigned.
        pot.SetActive(false);
        UI_Hamburg hamburg = pot.AddComponent<UI_Hamburg>();
        hamburg.btnLab = World.Object("Button", pot.transform).AddComponent<UILabel>();
        hamburg.items = new List<SkeletonAnimation>();
        for (int i = 0; i < 4; i++)
        {
            hamburg.items.Add(World.Object("Food" + i, pot.transform).AddComponent<SkeletonAnimation>());
        }
        pot.SetActive(true);

        Transform scene = World.Object("Scene").transform;
        Transform lying = World.Object("Items", World.Object("DynamicObjects", scene).transform).transform;
        // ABI stands at x 0: items at x 0.5 have triggers 2 wide (x -0.5 to 1.5) and the cook
        // bot's trigger at x 1 is 4 wide (x -1 to 3), so ABI is inside all of them.
        ABI_Character06 abi = C.Character<ABI_Character06, ABI_AnimationStateListener06>(1, 0f);
        Engine.DefineAnimation(abi.ani, "ABI_pickup", 0.5f, (0.2f, "A_Abi_pickup"));
        foreach (int id in items)
        {
            Rigidbody body = C.Item("Item" + id, id, new Vector3(0.5f, 0.2f, 0f), lying, id == 6407).GetComponent<Rigidbody>();
            // Movable but without gravity, so a lying item stays at y 0.2 until it is picked up.
            body.isKinematic = false;
            body.useGravity = false;
        }
        // The napkin 6407 has a skeleton only when it is among the items, hence the
        // null-conditional.
        SceneController.Get().GetSkeletonAnimationByID(6407)?.gameObject.AddComponent<NapkinListener>();
        C.Spine(6410, "CookBot", new Vector3(1f, 0f, 0f));
        C.Trigger(6410, null, new Vector3(1f, 1f, 0f), new Vector3(4f, 3f, 4f));
        // The pickup tree locks ABI, plays the 0.5 s pickup and gives control back; the second
        // tree needs InteractChefRobot before OpenHumburg.
        World.Tree("Behaviour", Step(Scene06Condition.Condition.ABIPickUp), C.Control(1, false), C.Play(1, "ABI_pickup"), C.Control(1, true));
        World.Tree("Behaviour", Step(Scene06Condition.Condition.InteractChefRobot), Step(Scene06Condition.Condition.OpenHumburg));
        // One step so the scene's start-up runs before any press.
        Engine.Step();
        return hamburg;
    }

    [Fact]
    public void J24_06_AllFourFoodsInThePotLetTheCookBotCook()
    {
        InputController input = C.Input();
        UI_Hamburg hamburg = Kitchen(6405, 6401, 6403, 6407);
        ABI_Character06 abi = (ABI_Character06)SceneController.Get().GetCharacterByID(1);

        // Each food is picked up and put in the pot in turn; once it is in, the item carrying its
        // trigger is deactivated.
        foreach (int food in new int[] { 6405, 6401, 6403, 6407 })
        {
            Press(input, food);
            Assert.True(abi.holdTinyObject);
            Press(input, 6410);
            Assert.False(abi.holdTinyObject);
            Assert.False(SceneController.Get().GetTriggerByID(food).transform.parent.gameObject.activeSelf);
        }
        // After the fourth food the last food skeleton plays "1", the complete check passes and
        // the button shows the label the test expects for a full recipe.
        Assert.Equal("1", hamburg.items[3].state.GetCurrent(0).Animation.Name);
        Assert.Equal(TaskStatus.Success, Step(Scene06Condition.Condition.CheckHumburgComplete).OnUpdate());
        Assert.Equal("制作", hamburg.btnLab.text);

        // OnClick is sent as the UI button would send it; with a full pot the cook bot starts
        // cookbot_cook.
        hamburg.btnLab.gameObject.SendMessage("OnClick");
        Assert.Equal("cookbot_cook", C.Playing(6410));
    }

    [Fact]
    public void J24_06_AFoodNotOfTheRecipeStaysInHandAndThePotOnlyCloses()
    {
        InputController input = C.Input();
        UI_Hamburg hamburg = Kitchen(6402);
        ABI_Character06 abi = (ABI_Character06)SceneController.Get().GetCharacterByID(1);

        // 6402 is not one of the four recipe foods, so after the pot press ABI still holds it and
        // neither check passes.
        Press(input, 6402);
        Press(input, 6410);
        Assert.True(abi.holdTinyObject);
        Assert.Equal(TaskStatus.Failure, Step(Scene06Condition.Condition.CheckHumburgComplete).OnUpdate());
        Assert.Equal(TaskStatus.Failure, Step(Scene06Condition.Condition.ChefCookNapkin).OnUpdate());
        Assert.Equal("关闭", hamburg.btnLab.text);

        // With this label the click leaves the cook bot's track 0 empty.
        hamburg.btnLab.gameObject.SendMessage("OnClick");
        Assert.Null(C.Playing(6410));
    }

    // the electric room pipeline 17 (Puzzles/Puzzle-2/Interactions/Pipeline17): from its start to its loose end at rest,
    // whose trigger ABI catches in the air; its installed place on the socket
    static DrawBezierPipeline Pipeline()
    {
        // Pipeline17 sits at (0, 3, 0), so Start is at world (-4, 0, 0), End at (1, 3, 0) and
        // Installed at (2, 1, 0).
        Transform interactions = World.Object("Interactions", World.Object("Puzzle-2", World.Object("Puzzles", World.Object("Scene").transform).transform).transform).transform;
        GameObject go = World.Object("Pipeline17", interactions);
        go.SetActive(false);
        go.transform.position = new Vector3(0f, 3f, 0f);
        World.Object("Start", go.transform).transform.localPosition = new Vector3(-4f, -3f, 0f);
        GameObject end = World.Object("End", go.transform);
        end.transform.localPosition = new Vector3(1f, 0f, 0f);
        end.AddComponent<SpriteRenderer>();
        // A body without gravity, so the end stays in the air where it is placed.
        end.AddComponent<Rigidbody>().useGravity = false;
        World.Object("Installed", go.transform).transform.localPosition = new Vector3(2f, -2f, 0f);
        GameObject element = Engine.Prefab("Element");
        element.AddComponent<SpriteRenderer>();
        DrawBezierPipeline pipeline = go.AddComponent<DrawBezierPipeline>();
        pipeline.m_startPoint = go.transform.Find("Start");
        pipeline.m_endPoint = end.transform;
        pipeline.content = World.Object("Content", go.transform).transform;
        pipeline.elementPrefab = element;
        // One prefab serves as both element and head.
        pipeline.headPrefab = element;
        pipeline.type = DrawBezierPipeline.BezierType.Two;
        go.SetActive(true);
        // Trigger 17 is a child of the end, so the pick-up area moves with it.
        C.Trigger(17, end.transform, end.transform.position, new Vector3(2f, 3f, 4f));
        return pipeline;
    }

    [Fact]
    public void J31_ThePipelineFollowsItsCurveAndItsLooseEndSpringsBack()
    {
        C.Input();
        C.Floor("Floor", -10f, 10f);
        // ABI at x -8 is far from trigger 17 (x 0 to 2), so nothing is picked up here.
        C.Character<ABI_Character06, ABI_AnimationStateListener06>(1, -8f);
        DrawBezierPipeline pipeline = Pipeline();
        Engine.Step();

        Vector3 start = pipeline.m_startPoint.position, end = pipeline.m_endPoint.position;
        // the first control point: a fifth of the way along x, half the way along y
        Vector3 control = new Vector3(start.x + (end.x - start.x) / 5f, start.y + (end.y - start.y) / 2f, start.z);
        // With start (-4, 0, 0) and end (1, 3, 0) the control point is (-3, 1.5, 0); the 34
        // elements begin at the start, and element 17 is checked against the quadratic curve at t
        // = 0.51.
        Assert.Equal(34, pipeline.content.childCount);
        Assert.Equal(start, pipeline.content.GetChild(0).position);
        Assert.True(Vector3.Distance(BezierUtil.BezierCurve(start, control, end, 0.51f), pipeline.content.GetChild(17).position) < 1E-3f);

        // The end is pulled 3 units out; after one step it has moved back by 50/30 to x ≈ 2.333,
        // and 0.1 s later it is at rest again.
        pipeline.m_endPoint.localPosition = new Vector3(4f, 0f, 0f);
        Engine.Step();
        Assert.True(Vector3.Distance(new Vector3(4f - 50f / 30f, 0f, 0f), pipeline.m_endPoint.localPosition) < 1E-3f);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(1f, 0f, 0f), pipeline.m_endPoint.localPosition);
        // start and end were read before the pull, so this checks the curve is redrawn for the
        // rest position.
        Assert.True(Vector3.Distance(BezierUtil.BezierCurve(start, control, end, 0.51f), pipeline.content.GetChild(17).position) < 1E-3f);
    }

    [Fact]
    public void J31_AnEndCaughtInTheAirAndThrownOnItsSocketIsInstalledAndStays()
    {
        InputController input = C.Input();
        C.Floor("Floor", -10f, 10f);
        DrawBezierPipeline pipeline = Pipeline();
        ABI_Character06 abi = C.Character<ABI_Character06, ABI_AnimationStateListener06>(1, 0.5f);
        // Lifted to (0.5, 2.5, 0), ABI's body trigger at y 3.5 falls inside trigger 17's box (x 0
        // to 2, y 1.5 to 4.5), so the catch happens in the air.
        abi.transform.position = new Vector3(0.5f, 2.5f, 0f);
        C.Trigger(22, null, new Vector3(0.5f, 1f, 0f), new Vector3(2f, 3f, 4f));
        Engine.DefineAnimation(abi.ani, "ABI_electricroom_throwtube", 0.5f, (0.2f, "A_Abi_throwtube"));
        World.Tree("Behaviour", Step(Scene06Condition.Condition.ABIPickUpPipeline));
        World.Tree("Behaviour", Step(Scene06Condition.Condition.ABIInstallPipeline), C.Control(1, false), C.Play(1, "ABI_electricroom_throwtube"), C.Control(1, true));

        Engine.Run(1f);
        Assert.True(abi.holdTinyObject);
        Assert.Equal(17, abi.pickUpItemTriggerID);
        // Once caught, the end follows ABI's x.
        Assert.Equal(abi.transform.position.x, pipeline.m_endPoint.position.x, 3);

        // Pressing interactive id 21 with the end in hand runs the install tree's 0.5 s throw; the
        // end ends on Installed's local (2, -2, 0).
        Press(input, 21);
        Assert.False(abi.holdTinyObject);
        Assert.True(abi.CheckPipelineComplete(17));
        Assert.Equal(new Vector3(2f, -2f, 0f), pipeline.m_endPoint.localPosition);
        // ABI's own check for pipeline 17 passes, while the scene condition still returns Failure.
        Assert.Equal(TaskStatus.Failure, Step(Scene06Condition.Condition.CheckPipelineComplete).OnUpdate());
    }

    [Fact]
    public void J24_06_TheMagnetBotLiftsABIOnlyOnceTheMemoryPipesAreJoined()
    {
        C.Input();
        C.Floor("Floor", -10f, 10f);
        // Both carry Scene06FollowObject; DD, built last, ends as the scene's current character.
        ABI_Character06 abi = C.Character<ABI_Character06, ABI_AnimationStateListener06>(1, 0f, typeof(Scene06FollowObject));
        DD_Character06 dd = C.Character<DD_Character06, DD_AnimationStateListener06>(2, -3f, typeof(Scene06FollowObject));
        Transform bot = World.Object("MagnetBot", World.Object("Interactions", World.Object("Puzzle-3", World.Object("Puzzles", World.Object("Scene").transform).transform).transform).transform).transform;
        foreach (string part in new string[] { "Left", "Right", "Rescuing" })
        {
            World.Object(part, bot);
        }
        GameObject magnet = World.Object("magnetbot", bot);
        magnet.AddComponent<SkeletonAnimation>();
        magnet.AddComponent<MagnetBot>();
        // The memory pipe hangs under ABI's tinyObject, and ABI is marked as holding it directly,
        // with no pickup press.
        Transform longPipe = C.Item("MemoryPipe", 6304, Vector3.zero, abi.tinyObject);
        longPipe.gameObject.AddComponent<BoneFollower>();
        Transform shortPipe = C.Item("ShortPipe", 6303, new Vector3(3f, 0f, 0f));
        abi.pickUpItemTriggerID = 6304;
        abi.holdTinyObject = true;
        World.Tree("Behaviour", Step(Scene06Condition.Condition.ABIRescuedReady), Step(Scene06Condition.Condition.DDRescueABI));

        // With the short pipe apart, after 0.5 s the pipes are not connected and Rescuing stays
        // active.
        Engine.Run(0.5f);
        Assert.False(abi.HasPipeConnect);
        Assert.True(bot.Find("Rescuing").gameObject.activeSelf);

        // the short pipe joined to the long one, as ABI's throw joins them
        shortPipe.SetParent(longPipe);
        // One step after the join is enough: Left and Rescuing turn off, DD is not set rescuing,
        // ABI's controller is disabled and the magnet plays rescueABI1.
        Engine.Step();
        Assert.True(abi.HasPipeConnect);
        Assert.False(bot.Find("Left").gameObject.activeSelf);
        Assert.False(bot.Find("Rescuing").gameObject.activeSelf);
        Assert.False(dd.beginRescuingABI);
        Assert.False(abi.controller.enabled);
        Assert.Equal("rescueABI1", magnet.GetComponent<SkeletonAnimation>().state.GetCurrent(0).Animation.Name);
    }
}
