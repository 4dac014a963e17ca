using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Xunit;
using C = Chapter0607Scene;

public class Chapter07Tests
{
    public Chapter07Tests() { World.Reset(); }

    static Scene07Condition Step(Scene07Condition.Condition condition)
    {
        return new Scene07Condition { condition = condition };
    }

    // the carriage home: ABI by the pipe (7108), its water socket (7109) and the pipe machine (7111)
    static ABI_Character07 CarriageHome()
    {
        C.Floor("Floor", -10f, 10f);
        World.Object("Items", World.Object("DynamicObjects", World.Object("Scene").transform).transform);
        GameObject points = World.Object("Points", World.Object("Puzzle-1", World.Object("Puzzles", GameObject.Find("Scene").transform).transform).transform);
        World.Object("LinkWaterPoint", points.transform).transform.position = new Vector3(3f, 1f, 0f);
        ABI_Character07 abi = C.Character<ABI_Character07, ABI_AnimationStateListener07>(1, 0f);
        Transform pipe = C.Item("Pipe", 7108, new Vector3(0.5f, 0.5f, 0f), GameObject.Find("Scene/DynamicObjects/Items").transform);
        pipe.GetComponent<Rigidbody>().isKinematic = false;
        pipe.GetComponent<Rigidbody>().useGravity = false;
        C.Trigger(7109, null, new Vector3(0f, 1f, 0f), new Vector3(2f, 3f, 4f));
        C.Trigger(7111, null, new Vector3(0f, 1f, 0f), new Vector3(2f, 3f, 4f));
        Engine.DefineAnimation(abi.ani, "ABI_pickup5", 0.5f, (0.2f, "A_Abi_pickup"));
        C.Tree(Step(Scene07Condition.Condition.ABIPickUp), C.Control(1, false), C.Play(1, "ABI_pickup5"), C.Control(1, true));
        C.Tree(Step(Scene07Condition.Condition.ABIPickUp5), C.Control(1, false), C.Play(1, "ABI_pickup5"), C.Control(1, true));
        C.Tree(Step(Scene07Condition.Condition.LinkWaterPipe), C.Control(1, false), C.Play(1, "ABI_pickup5"), C.Control(1, true));
        C.Tree(Step(Scene07Condition.Condition.OperaterPipeMachine));
        Engine.Step();
        return abi;
    }

    // the E hint of an interactive field pressed, as UI_Interactive gives it
    static void PressE(InputController input, int field)
    {
        input.Ebutton = true;
        SceneController.Get().interactiveID = field;
        Engine.Step();
        input.Ebutton = false;
        SceneController.Get().interactiveID = -1;
        Engine.Run(1f);
    }

    [Fact]
    public void J24_07_LinkingTheWaterPipeSetsThePipeStateTheConditionReads()
    {
        InputController input = C.Input();
        ABI_Character07 abi = CarriageHome();

        PressE(input, 7108);
        Assert.True(abi.holdTinyObject);
        Assert.Equal(7108, abi.pickUpItemTriggerID);

        PressE(input, 7109);
        Assert.Equal(CarriageHomePipeState.WaterState, abi.pipeState);
        Assert.False(abi.holdTinyObject);
        Assert.Same(GameObject.Find("Scene/DynamicObjects/Items").transform, SceneController.Get().GetTriggerByID(7108).transform.parent.parent);
        Assert.Equal(TaskStatus.Success, Step(Scene07Condition.Condition.CheckLinkWaterPipe).OnUpdate());
        Assert.Equal(TaskStatus.Failure, Step(Scene07Condition.Condition.CheckLinkLightPipe).OnUpdate());
    }

    [Fact]
    public void J24_07_ThePipeMachineLaunchesWaterOnlyWhileTheWaterPipeIsLinked()
    {
        InputController input = C.Input();
        ABI_Character07 abi = CarriageHome();
        Scene07Condition launched = Step(Scene07Condition.Condition.CheckWaterPipeLunched);

        PressE(input, 7108);
        PressE(input, 7111);
        Assert.Equal(TaskStatus.Failure, launched.OnUpdate());

        PressE(input, 7109);
        PressE(input, 7111);
        Assert.Equal(TaskStatus.Success, launched.OnUpdate());

        PressE(input, 7108);
        Assert.True(abi.holdTinyObject);
        Assert.Equal(0, abi.pipeState);
        Assert.Equal(TaskStatus.Failure, launched.OnUpdate());
        PressE(input, 7111);
        Assert.Equal(TaskStatus.Failure, launched.OnUpdate());
    }
}
