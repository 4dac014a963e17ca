/*
 * When fatwoman_talk completes, sets hasInteracted and returns to looping stay. Other completions
 * are ignored, and nothing here clears the flag again.
 */
using UnityEngine;
using Spine;

public sealed class FatWomanAnimationStateListener : AnimationStateListener
{
    [HideInInspector]
    public bool hasInteracted;

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "fatwoman_talk":
                hasInteracted = true;
                ChangeToState("fatwoman_stay", trackIndex, true);
                break;
        }
    }
}
