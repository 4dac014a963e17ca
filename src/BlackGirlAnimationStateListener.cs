/*
 * When blackgirl_talk completes, sets hasInteracted and returns to looping stay. Other completions
 * are ignored, and nothing here clears the flag again.
 */
using UnityEngine;
using Spine;

public sealed class BlackGirlAnimationStateListener : AnimationStateListener
{
    [HideInInspector]
    public bool hasInteracted;

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "blackgirl_talk":
                hasInteracted = true;
                ChangeToState("blackgirl_stay", trackIndex, true);
                break;
        }
    }
}
