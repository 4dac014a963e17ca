/*
 * Story tests for chapter 09 with FollowObject robots: the third ladder, the bonfire's stoke
 * count, DD's sleigh jump and DD's shield against the storm. Each test builds the scene with
 * Chapter0809Scene and wires a "SceneController" tree of Scene09Condition steps and tasks. It then
 * drives input or UI messages and checks flags, counts and animation states.
 */
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Xunit;
using C9 = BehaviorDesigner.Runtime.Tasks.Custom.Scene09Condition.Condition;

public class Chapter09Tests
{
    /// <summary>
    /// A fresh world per test, since xUnit builds a new instance for each.
    /// </summary>
    public Chapter09Tests() { World.Reset(); }

    static Scene09Condition Step09(C9 condition)
    {
        return new Scene09Condition { condition = condition };
    }

    [Fact]
    public void J13_09_DownAtTheTopOfTheThirdLadderClimbsIt()
    {
        InputController input = Chapter0809Scene.Input();
        Chapter0809Scene.Robot<ABI_Character09, ABI_AnimationStateListener09, FollowObject>(1, Vector3.zero).canControl = true;
        Chapter0809Scene.Trigger(16, Vector3.zero);
        // CompleteTask 9 follows the ladder condition, so task 9 being complete shows that the
        // condition passed.
        World.Tree("SceneController", Step09(C9.ClimbLadder), new CompleteTask { taskID = 9 });
        // A y of -1 is down, held for the whole 0.2 seconds.
        input.y = -1f;
        Engine.Run(0.2f);
        Assert.True(SceneController.Get().GetTaskComplete(9));
    }

    [Fact]
    public void J24_09_StokingTheBonfireCountsUpAndAtItsCountABILightsTheFire()
    {
        InputController input = Chapter0809Scene.Input();
        ABI_Character09 abi = Chapter0809Scene.Robot<ABI_Character09, ABI_AnimationStateListener09, FollowObject>(1, Vector3.zero);
        Chapter0809Scene.Trigger(9109, Vector3.zero);
        BonFire fire = Chapter0809Scene.Path("Scene/Puzzles/Puzzle-1/Interactions/BonFire").AddComponent<BonFire>();
        // The count check needs 3 stokes before the fire animation and the fired check can run.
        World.Tree("SceneController", Step09(C9.InteractBonFire), Step09(C9.FireStoke), new Scene09CheckBonFireCount { stokeCount = 3 },
            Chapter0809Scene.Play(1, "ABI_campfire_fire", true), Step09(C9.CheckFired));
        Engine.Step();

        // Two presses, each followed by a step with E released, so the next press is a new one.
        for (int i = 0; i < 2; i++)
        {
            input.Ebutton = true;
            Engine.Step();
            input.Ebutton = false;
            Engine.Step();
        }
        Assert.True(abi.isInteractBonFire);
        Assert.Equal(2, fire.stokeCount);
        // After two stokes the fire animation has not started, because the count check wants 3.
        Assert.NotEqual("ABI_campfire_fire", abi.aniStateListener.curState);

        input.Ebutton = true;
        Engine.Step();
        input.Ebutton = false;
        Assert.Equal(3, fire.stokeCount);
        Assert.Equal("ABI_campfire_fire", abi.aniStateListener.curState);
        // The third stoke starts "ABI_campfire_fire", but isFire turns true only once it
        // completes, by 1.1 seconds later.
        Assert.False(abi.isFire);

        Engine.Run(1.1f);
        Assert.True(abi.isFire);
        Assert.Equal(3, fire.stokeCount);
    }

    [Fact]
    public void OnTheSleighTheJumpButtonMakesDDJumpOnlyWhileHeGlides()
    {
        World.MainCamera(new Vector3(0f, 0f, -10f)).gameObject.AddComponent<CameraController>();
        DD_Character09 dd = Chapter0809Scene.Robot<DD_Character09, DD_AnimationStateListener09, FollowObject>(2, Vector3.zero);
        dd.gameObject.AddComponent<Rigidbody>();
        World.Object("Sleigh", dd.transform).SetActive(false);
        World.Object("ParticleSkiing", dd.transform);
        // DD_run lasts 10 seconds, so it is still DD's state when the clicks are checked.
        Engine.DefineAnimation(dd.ani, "DD_run", 10f);
        GameObject ski = World.Object("SkiingController", Chapter0809Scene.Path("UI Root/UI").transform);
        // The jump controller is added while its object is inactive, and the assert below expects
        // SleighInit to have activated it.
        ski.SetActive(false);
        ski.AddComponent<UISkiingJumpController>();
        BehaviorDesigner.Runtime.BehaviorTree tree = World.Tree("SceneController", Step09(C9.SleighInit));
        Engine.Step();
        // The tree is stopped after one step, so the checks below see SleighInit's work without
        // the tree running again.
        tree.DisableBehavior();

        Assert.True(ski.activeSelf);
        Assert.True(dd.transform.Find("Sleigh").gameObject.activeSelf);
        Assert.Equal("DD_run", dd.aniStateListener.curState);
        Assert.True(AudioController.IsPlaying("BGM_Skiing"));

        // A click while DD runs leaves him in "DD_run"; only the glide lets the jump through.
        ski.SendMessage("OnClick");
        Assert.Equal("DD_run", dd.aniStateListener.curState);

        SceneController.Get().PlayAnimation(2, "DD_walk_glide2", true);
        ski.SendMessage("OnClick");
        Assert.Equal("DD_walk_glide_jump", dd.aniStateListener.curState);
        Assert.Contains("DD_SkiingJump", Engine.audioPlayed);
        // 1.1 seconds later the jump has ended and DD is back in "DD_walk_glide2".
        Engine.Run(1.1f);
        Assert.Equal("DD_walk_glide2", dd.aniStateListener.curState);
    }

    [Fact]
    public void DDProtectsABIFromTheStormOnlyOnceSheCarriesJamie()
    {
        InputController input = Chapter0809Scene.Input();
        World.MainCamera(new Vector3(0f, 0f, -10f)).gameObject.AddComponent<CameraController>();
        ABI_Character09 abi = Chapter0809Scene.Robot<ABI_Character09, ABI_AnimationStateListener09, FollowObject>(1, Vector3.zero);
        abi.canControl = true;
        abi.tinyObject = abi.transform.Find("tinyObject");
        DD_Character09 dd = Chapter0809Scene.Robot<DD_Character09, DD_AnimationStateListener09, FollowObject>(2, new Vector3(1f, 0f, 0f));
        Jamie_AnimationStateListener09 jamie = Chapter0809Scene.Prop<Jamie_AnimationStateListener09>(20, "Scene/Puzzles/Puzzle-2/Interactions/Jamie");
        Chapter0809Scene.Trigger(9111, Vector3.zero);
        // Both triggers sit at the origin under ABI, with the field where the two robots meet.
        Chapter0809Scene.Trigger(9110, Vector3.zero);
        Chapter0809Scene.EachOtherField();
        Engine.DefineAnimation(abi.ani, "ABI_pickup", 1f, (0.5f, "A_Abi_pickup"));
        World.Tree("SceneController", Step09(C9.ABIRescueJamie), Chapter0809Scene.Lock(1), Chapter0809Scene.Play(1, "ABI_pickup", true));
        // The protect condition is kept outside the tree and polled before and after the rescue.
        Scene09Condition protect = Step09(C9.DDProtectABI);
        Engine.Step();
        Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure, protect.OnUpdate());

        input.Ebutton = true;
        Engine.Step();
        input.Ebutton = false;
        Engine.Run(1f);
        Assert.Same(abi.tinyObject, jamie.transform.parent);
        Assert.Equal("jamie_dying_legdown", jamie.curState);
        Assert.True(abi.holdTinyObject);

        Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Success, protect.OnUpdate());
        // Success also hands control to DD and sets isTakeAbi.
        Assert.Same(dd, SceneController.Get().curCharacter);
        Assert.True(dd.isTakeAbi);
    }
}
