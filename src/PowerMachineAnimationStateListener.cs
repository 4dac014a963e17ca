/*
 * Tracks the left and right switches separately. Each flag follows the last completed on or off
 * animation for its side and keeps its value on any other animation.
 */
using UnityEngine;
using Spine;

public sealed class PowerMachineAnimationStateListener : AnimationStateListener
{
    [HideInInspector]
    public bool leftState;
    [HideInInspector]
    public bool rightState;

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "left_on":
                leftState = true;
                break;
            case "left_off":
                leftState = false;
                break;
            case "right_on":
                rightState = true;
                break;
            case "right_off":
                rightState = false;
                break;
        }
    }
}
