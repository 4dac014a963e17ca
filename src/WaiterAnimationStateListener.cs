using UnityEngine;
using Spine;

public sealed class WaiterAnimationStateListener : AnimationStateListener
{
    // stage of the talk with the robots: 0 before the first talk, then 1 and 2 in turn
    [HideInInspector]
    public int talkState;

    // ABI overturned the coffee: the waiter bends down to pick it up
    public void PickCoffee()
    {
        ChangeToState("waiter_pickcoffee", 0, false);
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "waiter_talk":
            case "waiter_talk2":
            case "waiter_talk3":
                AudioController.Play("waiter_talk", transform.position);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "waiter_pickcoffee":
            case "waiter_talk":
            case "waiter_talk2":
            case "waiter_talk3":
                ChangeToState("waiter_stay", trackIndex, true);
                break;
        }
    }
}
