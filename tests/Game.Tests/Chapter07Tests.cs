/*
 * Tests of chapter 07's story conditions: going down onto a ladder, linking the water pipe in the
 * carriage home and running the pipe machine from it, and laying bridge tiles from the bank into
 * the river. Scenes come from Chapter0607Scene; each test registers Behaviour trees led by a
 * Scene07Condition step, drives them through its own Press and reads conditions by calling
 * OnUpdate on a new Scene07Condition. Unlike chapter 06's Press, field 0 here presses T instead of
 * E.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Xunit;
using C = Chapter0607Scene;

public class Chapter07Tests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test starts from an empty world.
    /// </summary>
    public Chapter07Tests() { World.Reset(); }

    static Scene07Condition Step(Scene07Condition.Condition condition)
    {
        return new Scene07Condition { condition = condition };
    }

    // the carriage home: ABI by the pipe (7108), its water socket (7109) and the pipe machine (7111)
    static ABI_Character07 CarriageHome()
    {
        C.Floor("Floor", -10f, 10f);
        // Items is built before GameObject.Find("Scene") runs below, and the pipe is parented to
        // it.
        World.Object("Items", World.Object("DynamicObjects", World.Object("Scene").transform).transform);
        GameObject points = World.Object("Points", World.Object("Puzzle-1", World.Object("Puzzles", GameObject.Find("Scene").transform).transform).transform);
        World.Object("LinkWaterPoint", points.transform).transform.position = new Vector3(0.5f, 1f, 0f);
        ABI_Character07 abi = C.Character<ABI_Character07, ABI_AnimationStateListener07>(1, 0f);
        // The pipe's trigger at x 0.5 is 2 wide (x -0.5 to 1.5) and covers ABI at x 0.
        Transform pipe = C.Item("Pipe", 7108, new Vector3(0.5f, 0.5f, 0f), GameObject.Find("Scene/DynamicObjects/Items").transform);
        // Movable but without gravity, so the pipe stays where it lies.
        pipe.GetComponent<Rigidbody>().isKinematic = false;
        pipe.GetComponent<Rigidbody>().useGravity = false;
        // The water socket and the pipe machine overlap ABI at the same spot; the press's id
        // chooses between them.
        C.Trigger(7109, null, new Vector3(0f, 1f, 0f), new Vector3(2f, 3f, 4f));
        C.Trigger(7111, null, new Vector3(0f, 1f, 0f), new Vector3(2f, 3f, 4f));
        Engine.DefineAnimation(abi.ani, "ABI_pickup5", 0.5f, (0.2f, "A_Abi_pickup"));
        // Three trees lock ABI, play the same 0.5 s pickup and give control back; the pipe machine
        // tree has no animation.
        World.Tree("Behaviour", Step(Scene07Condition.Condition.ABIPickUp), C.Control(1, false), C.Play(1, "ABI_pickup5"), C.Control(1, true));
        World.Tree("Behaviour", Step(Scene07Condition.Condition.ABIPickUp5), C.Control(1, false), C.Play(1, "ABI_pickup5"), C.Control(1, true));
        World.Tree("Behaviour", Step(Scene07Condition.Condition.LinkWaterPipe), C.Control(1, false), C.Play(1, "ABI_pickup5"), C.Control(1, true));
        World.Tree("Behaviour", Step(Scene07Condition.Condition.OperaterPipeMachine));
        Engine.Step();
        return abi;
    }

    // the E hint of an interactive field pressed, as UI_Interactive gives it (0: the T button)
    static void Press(InputController input, int field)
    {
        // Field 0 stands for the T button with interactive id -1; any other field is an E press
        // with that id.
        input.Ebutton = field != 0;
        input.Tbutton = field == 0;
        SceneController.Get().interactiveID = field != 0 ? field : -1;
        Engine.Step();
        input.Ebutton = false;
        input.Tbutton = false;
        SceneController.Get().interactiveID = -1;
        // The one-second run covers the 0.5 s animations the trees play.
        Engine.Run(1f);
    }

    [Fact]
    public void J13_07_DownAtTheTopOfTheThirdLadderClimbsIt()
    {
        InputController input = C.Input();
        C.Floor("Floor", -10f, 10f);
        ABI_Character07 abi = C.Character<ABI_Character07, ABI_AnimationStateListener07>(1, 0f);
        // Trigger 16 covers ABI at x 0.
        C.Trigger(16, null, new Vector3(0f, 1f, 0f), new Vector3(2f, 3f, 4f));
        GameObject ladder = Chapter0809Scene.Path("StaticObject/Section-7/Points/Ladder2");
        // Task 9 completes only after OnTheDownField and then ClimbLadder have passed.
        World.Tree("Behaviour", Step(Scene07Condition.Condition.OnTheDownField), Step(Scene07Condition.Condition.ClimbLadder),
            new CompleteTask { taskID = 9 });
        // Holding down (y = -1) for 0.2 s is the whole input; no button is pressed.
        input.y = -1f;
        Engine.Run(0.2f);
        Assert.Equal(ladder, abi.curInteractive);
        Assert.True(SceneController.Get().GetTaskComplete(9));
    }

    [Fact]
    public void J24_07_LinkingTheWaterPipeSetsThePipeStateTheConditionReads()
    {
        InputController input = C.Input();
        ABI_Character07 abi = CarriageHome();

        Press(input, 7108);
        Assert.True(abi.holdTinyObject);
        Assert.Equal(7108, abi.pickUpItemTriggerID);

        // Fitting the pipe into the water socket sets WaterState, empties ABI's hands and puts the
        // pipe back under Items, the trigger's grandparent.
        Press(input, 7109);
        Assert.Equal(CarriageHomePipeState.WaterState, abi.pipeState);
        Assert.False(abi.holdTinyObject);
        Assert.Same(GameObject.Find("Scene/DynamicObjects/Items").transform, SceneController.Get().GetTriggerByID(7108).transform.parent.parent);
        Assert.Equal(TaskStatus.Success, Step(Scene07Condition.Condition.CheckLinkWaterPipe).OnUpdate());
        // Only the water link is made, so the light pipe check fails.
        Assert.Equal(TaskStatus.Failure, Step(Scene07Condition.Condition.CheckLinkLightPipe).OnUpdate());
    }

    [Fact]
    public void J24_07_ThePipeMachineLaunchesWaterOnlyWhileTheWaterPipeIsLinked()
    {
        InputController input = C.Input();
        ABI_Character07 abi = CarriageHome();
        // One condition instance is read after every stage.
        Scene07Condition launched = Step(Scene07Condition.Condition.CheckWaterPipeLunched);

        Press(input, 7108);
        // The machine pressed before any link leaves the condition failing.
        Press(input, 7111);
        Assert.Equal(TaskStatus.Failure, launched.OnUpdate());

        Press(input, 7109);
        Press(input, 7111);
        Assert.Equal(TaskStatus.Success, launched.OnUpdate());

        // Picking the pipe up again resets pipeState to 0, so the condition fails, even after
        // another machine press.
        Press(input, 7108);
        Assert.True(abi.holdTinyObject);
        Assert.Equal(0, abi.pipeState);
        Assert.Equal(TaskStatus.Failure, launched.OnUpdate());
        Press(input, 7111);
        Assert.Equal(TaskStatus.Failure, launched.OnUpdate());
    }

    [Fact]
    public void J24_07_ATileLaidFromTheBankTakesTheFirstSlotOfTheRiver()
    {
        InputController input = C.Input();
        // The floor ends at x 0; the bridge points begin at x 1 and end at x 9.
        C.Floor("Floor", -10f, 0f);
        Transform scene = World.Object("Scene").transform;
        Transform items = World.Object("Items", World.Object("DynamicObjects", scene).transform).transform;
        Transform points = World.Object("BridgePoints", World.Object("Points", World.Object("Puzzle-2", World.Object("Puzzles", scene).transform).transform).transform).transform;
        World.Object("Point", points);
        World.Object("Point-0", points).transform.position = new Vector3(1f, 0f, 0f);
        World.Object("Point-N", points).transform.position = new Vector3(9f, 0f, 0f);
        BridgeTile[] tiles = new BridgeTile[2];
        for (int i = 0; i < 2; i++)
        {
            // Tile 7201 lies at x -0.5 and 7202 at x -1.5; each 2-wide trigger covers DD at x -1,
            // and intro is the tile's field found by its name.
            Transform tile = C.Item("Bridge-" + (i + 1), 7201 + i, new Vector3(-0.5f - i, 0.1f, 0f), items);
            tiles[i] = tile.gameObject.AddComponent<BridgeTile>();
            tiles[i].intro = tile.Find("Field" + (7201 + i));
        }
        C.Trigger(7207, null, new Vector3(-1f, 1f, 0f), new Vector3(2f, 3f, 4f));
        // DD is built last, so the presses drive DD as the current character.
        DD_Character07 dd = C.Character<DD_Character07, DD_AnimationStateListener07>(2, -1f);
        Engine.DefineAnimation(dd.ani, "DD_pickupobject", 0.5f, (0.2f, "A_DD_pickup"));
        Engine.DefineAnimation(dd.ani, "DD_putdown", 0.5f, (0.2f, "A_DD_putdown"));
        World.Tree("Behaviour", Step(Scene07Condition.Condition.DDPickUp3), C.Control(2, false), C.Play(2, "DD_pickupobject"), C.Control(2, true));
        World.Tree("Behaviour", Step(Scene07Condition.Condition.BuildBridge), C.Control(2, false), C.Play(2, "DD_putdown"), C.Control(2, true));
        World.Tree("Behaviour", Step(Scene07Condition.Condition.DDPutDown2), C.Control(2, false), C.Play(2, "DD_putdown"), C.Control(2, true));
        Engine.Step();

        Press(input, 7201);
        Assert.True(dd.holdTinyObject);
        // A T press with the first tile in hand lays it: slot 1, body held still, intro priority
        // 3, and a tile is now on the water.
        Press(input, 0);
        Assert.False(dd.holdTinyObject);
        Assert.Equal(1, tiles[0].index);
        Assert.True(tiles[0].GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(3, tiles[0].intro.GetComponent<InteractiveFieldTest>().priority);
        Assert.True(dd.HasBridgeOnWater());

        // With the second tile in hand CheckBuildBridge is false; the T press puts it down at slot
        // 0 with its body free and priority 4.
        Press(input, 7202);
        Assert.False(dd.CheckBuildBridge());
        Press(input, 0);
        Assert.False(dd.holdTinyObject);
        Assert.Equal(0, tiles[1].index);
        Assert.False(tiles[1].GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(4, tiles[1].intro.GetComponent<InteractiveFieldTest>().priority);
    }
}
