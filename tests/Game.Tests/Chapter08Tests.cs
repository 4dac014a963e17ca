/*
 * Story tests for chapter 08. Each test builds a small scene with Chapter0809Scene and usually
 * wires a "SceneController" behaviour tree of Scene08Condition steps and tasks. It then presses E
 * for single steps or runs the engine for some seconds, and checks the waiter, the electric box,
 * ABI's hand and DD's follow. Some conditions are built outside any tree and polled with OnUpdate,
 * so their Success or Failure can be asserted at chosen moments.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Xunit;
using C8 = BehaviorDesigner.Runtime.Tasks.Custom.Scene08Condition.Condition;

public class Chapter08Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so World.Reset here gives every test an empty
    /// world.
    /// </summary>
    public Chapter08Tests() { World.Reset(); }

    /// <summary>
    /// Wraps one Scene08Condition value as a task, for the trees and for the direct OnUpdate calls.
    /// </summary>
    static Scene08Condition Step08(C8 condition)
    {
        return new Scene08Condition { condition = condition };
    }

    [Fact]
    public void J24_08_TalkingToTheWaiterMovesHisTalkOnAndHeTalks()
    {
        InputController input = Chapter0809Scene.Input();
        Chapter0809Scene.Robot<ABI_Character08, ABI_AnimationStateListener08, Scene08FollowObject>(1, Vector3.zero);
        Chapter0809Scene.Trigger(8205, Vector3.zero);
        WaiterAnimationStateListener waiter = Chapter0809Scene.Prop<WaiterAnimationStateListener>(8205, "Scene/Puzzles/Puzzle-3/Interactions/Waiter");
        // The trigger and the waiter share id 8205, and the play task waits for "waiter_talk" to
        // complete.
        World.Tree("SceneController", Step08(C8.InteractWaiter), Step08(C8.CheckWaiterTalkState0), Chapter0809Scene.Play(8205, "waiter_talk", true));
        Engine.Step();

        // E is held for exactly one step and then released, so it counts as a single press.
        input.Ebutton = true;
        Engine.Step();
        input.Ebutton = false;
        Assert.Equal(1, waiter.talkState);
        Assert.Equal("waiter_talk", waiter.curState);
        Assert.Contains("waiter_talk", Engine.audioPlayed);

        // 1.1 seconds later the waiter is back in "waiter_stay" while talkState keeps its value of
        // 1.
        Engine.Run(1.1f);
        Assert.Equal("waiter_stay", waiter.curState);
        Assert.Equal(1, waiter.talkState);
    }

    [Fact]
    public void TheElectricBoxLinksOnlyWhenBothCircuitsAreSwitched()
    {
        InputController input = Chapter0809Scene.Input();
        ABI_Character08 abi = Chapter0809Scene.Robot<ABI_Character08, ABI_AnimationStateListener08, Scene08FollowObject>(1, Vector3.zero);
        Chapter0809Scene.Trigger(8313, Vector3.zero);
        SceneTrigger socket2 = Chapter0809Scene.Trigger(8315, new Vector3(20f, 0f, 0f));
        ElectricBoxAnimationStateListener box = Chapter0809Scene.Prop<ElectricBoxAnimationStateListener>(8316, "Scene/Puzzles/Puzzle-4/Interactions/ElectricBox");
        World.Tree("SceneController", Step08(C8.InteractElectricBoxCircuit), Step08(C8.SwitchElectricBoxCircuit), Step08(C8.SwitchElectricBoxCircuitComplete));
        Engine.Step();

        input.Ebutton = true;
        Engine.Step();
        input.Ebutton = false;
        // With only the first circuit switched, it is recorded on ABI but the box stays in "stay".
        Assert.Equal(8313, abi.electricBoxCircuit);
        Assert.Equal("stay", box.curState);

        abi.transform.position = socket2.transform.position;
        input.Ebutton = true;
        Engine.Step();
        input.Ebutton = false;
        Assert.Equal(8315, abi.electricBoxCircuit);
        Assert.Equal("linked", box.curState);

        // switching a linked circuit again breaks the line
        abi.transform.position = Vector3.zero;
        input.Ebutton = true;
        Engine.Step();
        Assert.Equal("stay", box.curState);
    }

    [Fact]
    public void TheIceCreamInABIsHandMeltsAndHerFullHandsCannotTakeTheKitchenCard()
    {
        InputController input = Chapter0809Scene.Input();
        ABI_Character08 abi = Chapter0809Scene.Robot<ABI_Character08, ABI_AnimationStateListener08, Scene08FollowObject>(1, Vector3.zero);
        abi.canControl = true;
        abi.tinyObject = abi.transform.Find("tinyObject");
        Transform iceCream = Chapter0809Scene.Item(8102, Vector3.zero);
        Transform card = Chapter0809Scene.Item(8206, Vector3.zero);
        card.GetComponent<Rigidbody>().isKinematic = true;
        // ABI_pickup lasts 1 second with its "A_Abi_pickup" event at 0.5, so Run(1f) covers both
        // the event and the end.
        Engine.DefineAnimation(abi.ani, "ABI_pickup", 1f, (0.5f, "A_Abi_pickup"));
        World.Tree("SceneController", Step08(C8.ABIPickUp), Chapter0809Scene.Lock(1), Chapter0809Scene.Play(1, "ABI_pickup", true));
        Engine.Step();

        input.Ebutton = true;
        Engine.Run(1f);
        input.Ebutton = false;
        Assert.True(abi.holdTinyObject);
        Assert.Same(abi.tinyObject, iceCream.parent);

        // The melt check is polled by hand: it fails at once and succeeds after 30 more seconds.
        Scene08Condition melted = Step08(C8.CheckIceCreamThaw);
        Assert.Equal(TaskStatus.Failure, melted.OnUpdate());
        Engine.Run(30f);
        Assert.Equal(TaskStatus.Success, melted.OnUpdate());

        input.Ebutton = true;
        // With E held the pick step succeeds, yet the check fails and pickUpItemTriggerID stays at
        // the ice cream's 8102, so the full hand never takes the card.
        Assert.Equal(TaskStatus.Success, Step08(C8.ABIPickKitchenCard).OnUpdate());
        Assert.Equal(TaskStatus.Failure, Step08(C8.CheckABIPickKitchenCard).OnUpdate());
        Assert.Equal(8102, abi.pickUpItemTriggerID);
    }

    [Fact]
    public void WithJudgeHeightDDFollowsABIOnlyInsideTheSameArea()
    {
        ABI_Character08 abi = Chapter0809Scene.Robot<ABI_Character08, ABI_AnimationStateListener08, Scene08FollowObject>(1, new Vector3(6f, 0f, 0f));
        DD_Character08 dd = Chapter0809Scene.Robot<DD_Character08, AnimationStateListener, Scene08FollowObject>(2, Vector3.zero);
        Engine.Step();
        dd.follow.SetTarget(abi.ani);
        // With judgeHeight on, ABI in location 1 and DD in location 2, one second of running
        // leaves DD at x 0.
        dd.GetComponent<Scene08FollowObject>().judgeHeight = true;
        abi.locationState = 1;
        dd.locationState = 2;

        Engine.Run(1f);
        Assert.Equal(0f, dd.transform.position.x, 3);

        dd.locationState = 1;
        Engine.Run(2f);
        // ABI stands at x 6 and the follow stops half a metre before its target, near 5.5, hence
        // the range 5 to 5.6.
        Assert.InRange(dd.transform.position.x, 5f, 5.6f);
    }
}
