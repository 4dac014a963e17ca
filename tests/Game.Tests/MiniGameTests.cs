using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
    public MiniGameTests() { World.Reset(); }

    [Fact]
    public void J33_TheLabTimerRunsOutStopsTheStoryAndTheRetryPutsTheLabBack()
    {
        ABI_Character03 abi = StoryScene.Lab();
        BehaviorTree tree = StoryScene.Tree(new Scene03Condition { condition = Scene03Condition.Condition.JudgeMachineStart });
        Engine.Step();
        TimerController timer = GameObject.Find("UI Root/UI").transform.Find("Timer").GetComponent<TimerController>();
        AudioController.PlayMusic("Boom");
        timer.Init(2.5f);
        Assert.Equal("00:02", timer.curTime.text);
        Engine.Run(1f);
        Assert.Equal("00:01", timer.curTime.text);

        Engine.Run(2f);
        Assert.False(timer.gameObject.activeSelf);
        Assert.False(tree.enabled);
        Assert.False(AudioController.IsPlaying("Boom"));
        Engine.Run(1.2f);
        Assert.True(UIController.Instance.retry.activeSelf);

        abi.transform.position = new Vector3(140f, 0f, -1.25f);
        abi.needChangeCameraY = false;
        ElevatorController.Instance.curFloor = 3;
        timer.ReStart();
        Assert.Equal(new Vector3(114f, 11.321f, -1.25f), abi.transform.position);
        Assert.True(abi.needChangeCameraY);
        Assert.Equal(1, ElevatorController.Instance.curFloor);
        Assert.True(tree.enabled);
        Assert.False(UIController.Instance.retry.activeSelf);
        Engine.Run(1.05f);
        Assert.Equal("01:00", timer.curTime.text);
        Assert.True(AudioController.IsPlaying("Boom"));
    }
}
