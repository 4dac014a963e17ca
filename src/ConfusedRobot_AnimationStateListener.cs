/*
 * Returns the confused robot to its looping stay clip after any of its three interact clips, and
 * plays the confused sound when each one starts.
 */
using UnityEngine;

public sealed class ConfusedRobot_AnimationStateListener : AnimationStateListener
    {
    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        // All three interact clips share one case, so each ends in the same looping stay.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "confused_interact":
            case "confused_interact2":
            case "confused_interact3":
                ChangeToState("confused_stay", trackIndex, true);
                break;
            default:
                break;
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch(state.GetCurrent(trackIndex).animation.Name)
        {
            case "confused_interact":
                AudioController.Play("confusedrobot", transform.position);
                break;
            case "confused_interact2":
                AudioController.Play("confusedrobot", transform.position);
                break;
            case "confused_interact3":
                AudioController.Play("confusedrobot", transform.position);
                break;
            default:
                break;
        }
    }
}
