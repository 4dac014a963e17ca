/*
 * Tests how SceneController finds Spine skeletons by globalID and drives their
 * AnimationStateListener: playing, stopping, restoring the default and checking completion, plus
 * the listener's own state changes. Each test builds objects with Prop, advances the engine, then
 * reads the listener's curState or the skeleton's track 0 entry. xUnit makes a new instance per
 * test, so World.Reset in the constructor runs before every test.
 */
using UnityEngine;
using Xunit;

public class SpineTests
{
    public SpineTests() { World.Reset(); }

    // a Spine object of the scene: its SkeletonAnimation (registered by globalID on Awake) and its listener
    static T Prop<T>(int globalID, string name) where T : AnimationStateListener
    {
        GameObject go = new GameObject(name);
        // The object stays inactive while its components are added, so the Awake that registers
        // the skeleton runs only on SetActive(true). By then globalID already holds the wanted id
        // rather than its default.
        go.SetActive(false);
        go.AddComponent<SkeletonAnimation>().globalID = globalID;
        T listener = go.AddComponent<T>();
        go.SetActive(true);
        Engine.Step();
        return listener;
    }

    [Fact]
    public void J03_AnimationPlayedByIdIsFollowedByItsListener()
    {
        Tube_AnimationStateListener tube = Prop<Tube_AnimationStateListener>(3, "Tube");
        SceneController.Get().PlayAnimation(3, "CLEANER_abiinteract");
        Assert.Equal("CLEANER_abiinteract", tube.curState);
        // The interact clip has not finished yet, so completion is false. After 1.1 s the listener
        // has moved on to the looping CLEANER_stayup and the same check turns true.
        Assert.False(SceneController.Get().CompleteAnimation(3, "CLEANER_abiinteract"));
        Engine.Run(1.1f);
        Assert.Equal("CLEANER_stayup", tube.curState);
        Assert.True(SceneController.Get().GetSkeletonAnimationByID(3).state.GetCurrent(0).Loop);
        Assert.True(SceneController.Get().CompleteAnimation(3, "CLEANER_abiinteract"));
    }

    [Fact]
    public void J03_UnknownIdsAreIgnored()
    {
        SceneController sc = SceneController.Get();
        // Id 999 is never registered, so the test expects play and stop to do nothing and each
        // lookup to give null or false.
        sc.PlayAnimation(999, "open");
        sc.StopAnimation(999);
        Assert.Null(sc.GetSkeletonAnimationByID(999));
        Assert.False(sc.CompleteAnimation(999, "open"));
        Assert.False(sc.DefaultAnimation(999));
    }

    [Fact]
    public void J03_PlayingAnInactiveObjectShowsItAndForceDecidesARestart()
    {
        Tube_AnimationStateListener tube = Prop<Tube_AnimationStateListener>(3, "Tube");
        tube.gameObject.SetActive(false);
        SceneController.Get().PlayAnimation(3, "CLEANER_stay_fnl2", true);
        Assert.True(tube.gameObject.activeSelf);
        Engine.Run(0.5f);
        Spine.TrackEntry entry = tube.GetAnimation().state.GetCurrent(0);
        // With the fourth argument false, replaying the animation already on track 0 keeps the
        // same TrackEntry. The next call, with the default, starts a new entry.
        SceneController.Get().PlayAnimation(3, "CLEANER_stay_fnl2", true, false);
        Assert.Same(entry, tube.GetAnimation().state.GetCurrent(0));
        SceneController.Get().PlayAnimation(3, "CLEANER_stay_fnl2", true);
        Assert.NotSame(entry, tube.GetAnimation().state.GetCurrent(0));
        SceneController.Get().StopAnimation(3);
        Assert.Null(tube.GetAnimation().state.GetCurrent(0));
        Assert.True(SceneController.Get().DefaultAnimation(3));
    }

    [Fact]
    public void J03_RegistryKeepsTheFirstOfAnIdAndClearForgetsAll()
    {
        Tube_AnimationStateListener first = Prop<Tube_AnimationStateListener>(3, "Tube");
        // A second object with id 3 does not replace the first one in the registry.
        Prop<Tube_AnimationStateListener>(3, "Tube2");
        Assert.Same(first.GetAnimation(), SceneController.Get().GetSkeletonAnimationByID(3));
        SceneController.Get().interactiveID = 5;
        // While interactiveID is 5, judging 4 against 6 fails and against 5 passes. After Clear,
        // id 3 is forgotten and the one-argument judgement of 4 passes.
        Assert.False(SceneController.Get().JudgeInteractiveByID(4, 6));
        Assert.True(SceneController.Get().JudgeInteractiveByID(4, 5));
        SceneController.Get().Clear();
        Assert.Null(SceneController.Get().GetSkeletonAnimationByID(3));
        Assert.True(SceneController.Get().JudgeInteractiveByID(4));
    }

    [Fact]
    public void J25_SeesawSoundsOnItsEventAndTellsTheStoryWhichSideIsDown()
    {
        Seesaw_AnimationStateListener seesaw = Prop<Seesaw_AnimationStateListener>(12, "Seesaw");
        // Worked timing: touch_left lasts 0.5 s with an event at 0.2 s. At 0.3 s the event has
        // played the move sound but right is still true. At 0.6 s the clip has ended and right is
        // false, so the side changes on completion, not on the event.
        Engine.DefineAnimation(seesaw.GetAnimation(), "touch_left", 0.5f, (0.2f, "S_seesaw_left"));
        Assert.True(seesaw.right);
        SceneController.Get().PlayAnimation(12, "touch_left");
        Engine.Run(0.3f);
        Assert.Contains("seesaw_move01", Engine.audioPlayed);
        Assert.True(seesaw.right);
        Engine.Run(0.3f);
        Assert.False(seesaw.right);
    }

    [Fact]
    public void ChangeToStateKeepsAPlayingStateAndRestartsAFinishedOne()
    {
        Seesaw_AnimationStateListener seesaw = Prop<Seesaw_AnimationStateListener>(12, "Seesaw");
        seesaw.ChangeToState("touch_right");
        Engine.Run(0.5f);
        Spine.TrackEntry entry = seesaw.GetAnimation().state.GetCurrent(0);
        seesaw.ChangeToState("touch_right");
        // Asking for the state that is already playing keeps its entry. Once the clip has run out
        // at 1.5 s, track 0 is empty, and the same request starts it again.
        Assert.Same(entry, seesaw.GetAnimation().state.GetCurrent(0));
        Engine.Run(1f);
        Assert.Null(seesaw.GetAnimation().state.GetCurrent(0));
        seesaw.ChangeToState("touch_right");
        Assert.NotNull(seesaw.GetAnimation().state.GetCurrent(0));
        seesaw.ForceChangeToState("touch_right");
        // Forcing touch_right while it is current leaves it as lastState, and stopping track 0
        // empties curState.
        Assert.Equal("touch_right", seesaw.lastState);
        seesaw.StopState(0);
        Assert.Equal(string.Empty, seesaw.curState);
    }
}
