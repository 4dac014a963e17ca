/*
 * Story tests for chapter 10, built with Chapter10Scene: UI choices made through MainScene.Click
 * on panel buttons, Jamie taking and carrying ABI, and Jamie's move tasks. Each test wires a named
 * behaviour tree whose conditions come from Scene10Condition or Scene10Condition2, usually ending
 * in a play task. A state or position checked after Engine.Run therefore shows how far the tree
 * got.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Xunit;

public class Chapter10Tests
{
    public Chapter10Tests() { World.Reset(); }

    static Scene10Condition2 Condition2(Scene10Condition2.Condition c) { return new Scene10Condition2 { condition = c }; }
    static Scene10Condition Condition(Scene10Condition.Condition c) { return new Scene10Condition { condition = c }; }

    /// <summary>
    /// One PlayAnimation task for one object that waits for the animation to complete, which the
    /// asserts after Engine.Run rely on.
    /// </summary>
    static PlayAnimation Play(int id, string name)
    {
        PlayAnimation play = new PlayAnimation();
        play.animationDataList = new List<PlayAnimation.AnimationData>
        {
            new PlayAnimation.AnimationData { objectID = id, animationName = name, waitComplete = true }
        };
        return play;
    }

    [Fact]
    public void J24_10_TommyDrawsOnceTheOrangePencilIsPicked()
    {
        Transform ui = Chapter10Scene.UI();
        Transform panel = World.Child("PencilPanel", ui, Vector3.zero).transform;
        // The three buttons sit at x -200, 0 and 200 under the panel.
        Chapter10Scene.Panel<PencilBoxUI>(panel, "PencilBox", "Yellow", "Orange", "Blue");
        TommyAnimationStateListener tommy = Chapter10Scene.Prop<TommyAnimationStateListener>(10304, "Tommy");
        World.Tree("DrawWithOrange", Condition2(Scene10Condition2.Condition.SelectOrangePecil), Play(10304, "draw"));
        Engine.Run(0.5f);
        Assert.Null(tommy.curState);

        // A blue pencil does not satisfy the condition, so Tommy stays without a state.
        MainScene.Click("Blue");
        Engine.Run(0.5f);
        Assert.Null(tommy.curState);

        MainScene.Click("Orange");
        // The click alone starts "draw", and drawingBoardPlayed turns true only within the next
        // 1.1 seconds.
        Assert.Equal("draw", tommy.curState);
        Assert.False(tommy.drawingBoardPlayed);
        Engine.Run(1.1f);
        Assert.True(tommy.drawingBoardPlayed);
    }

    [Fact]
    public void J24_10_JamieTakesABIOnlyWithABIInItsField()
    {
        // ABI starts at x 10, far outside Jamie's field, a 3 by 4 by 2 trigger centred one below
        // Jamie at (0, 1, 0).
        Jamie_Character10 jamie = Chapter10Scene.Trio(new Vector3(10f, 0f, 0f), new Vector3(0f, 2f, 0f));
        ABI_Character10 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
        SceneController.Get().curCharacter = jamie;
        jamie.canControl = true;
        jamie.canFollow = true;
        World.Tree("JamieTakeABI", Condition(Scene10Condition.Condition.JamieInteractABI));
        Engine.Step();

        // C is held as Jamie's interaction button, but with ABI away nothing is taken.
        InputController.Get().Cbutton = true;
        Engine.Run(0.2f);
        Assert.False(abi.pickedByJamie);

        // An x of 0.5 lies inside the field's x range of -1.5 to 1.5.
        abi.transform.position = new Vector3(0.5f, 0f, 0f);
        Engine.Run(0.2f);
        Assert.True(abi.pickedByJamie);
        Assert.False(jamie.canFollow);
        Assert.False(ABIJamieEachOther.Get().interactive);

        // carried: ABI no longer walks by itself
        InputController.Get().Cbutton = false;
        // Control passes to the carried ABI; with an x input of 1 for half a second she stays at x
        // 0.5.
        SceneController.Get().curCharacter = abi;
        abi.canControl = true;
        InputController.Get().x = 1f;
        Engine.Run(0.5f);
        Assert.Equal(0.5f, abi.transform.position.x, 3);
    }

    [Fact]
    public void J24_10_TheChoiceInTheCorridorDecidesWhoGoesBack()
    {
        Transform ui = Chapter10Scene.UI();
        Chapter10Scene.Panel<JamieSelect>(ui, "JamieSelect", "Jamie", "Human");
        AnimationStateListener human = Chapter10Scene.Prop<AnimationStateListener>(30, "hanabi");
        World.Tree("AfterChoice", Condition2(Scene10Condition2.Condition.CheckJamieHasSelected),
            Condition(Scene10Condition.Condition.CheckSelectHuman), Play(30, "walk"));
        Engine.Run(0.5f);
        Assert.Null(human.curState);

        // Choosing Jamie passes the has-selected check but not the human check, so the walk never
        // plays.
        MainScene.Click("Jamie");
        Engine.Run(0.5f);
        Assert.False(SceneController.Get().selectHuman);
        Assert.Null(human.curState);

        MainScene.Click("Human");
        Assert.True(SceneController.Get().selectHuman);
        Assert.Equal("walk", human.curState);
    }

    [Fact]
    public void J24_10_Jamie10MoveToRunsUntilJamieArrives()
    {
        Jamie_Character10 jamie = Chapter10Scene.Trio(new Vector3(-5f, 0f, 0f), new Vector3(0f, 2f, 0f));
        GameObject point = World.Child("JamiePoint", null, new Vector3(4f, 3f, 0f));
        // Jamie starts at (0, 2, 0) and must end exactly on JamiePoint at (4, 3, 0) with its final
        // flip applied.
        World.Tree("JamieToPoint", new Jamie10MoveTo { positionName = "JamiePoint", checkFinalFlip = true, finalFlip = true },
            Play(20, "jamie_talk1"));
        Engine.Run(0.5f);
        Assert.Equal(Jamie_Character10.State.Move, jamie.curState);
        Assert.False(jamie.ani.Skeleton.FlipX);

        Engine.Run(1f);
        Assert.Equal(Jamie_Character10.State.Stop, jamie.curState);
        Assert.Equal(point.transform.position, jamie.transform.position);
        // The flip set by finalFlip shows only once Jamie has stopped; while moving, FlipX was
        // false.
        Assert.True(jamie.ani.Skeleton.FlipX);
        Assert.Equal("jamie_talk1", jamie.aniStateListener.curState);
    }

    [Fact]
    public void J24_10_Jamie10MoveOffsetRunsUntilJamieStops()
    {
        Jamie_Character10 jamie = Chapter10Scene.Trio(new Vector3(-5f, 0f, 0f), new Vector3(0f, 2f, 0f));
        World.Tree("JamieAside", new Jamie10MoveOffset { offset = new Vector3(3f, 0f, 0f), toABI = true },
            Play(20, "jamie_talk1"));
        Engine.Run(0.5f);
        Assert.Equal(Jamie_Character10.State.Move, jamie.curState);
        Assert.NotEqual("jamie_talk1", jamie.aniStateListener.curState);

        Engine.Run(1f);
        // The expected position is Jamie's start at x 0 moved 3 towards ABI at x -5, with its
        // height of 2 kept.
        Assert.Equal(new Vector3(-3f, 2f, 0f), jamie.transform.position);
        Assert.Equal("jamie_talk1", jamie.aniStateListener.curState);
    }
}
