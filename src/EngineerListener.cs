/*
 * When engineer_guide completes, sets hasMoving and returns to looping engineer_stay on that
 * track. Other completions are ignored.
 */
using UnityEngine;
using Spine;

public sealed class EngineerListener : AnimationStateListener
{
    [HideInInspector]
    public bool hasMoving;

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        if (state.GetCurrent(trackIndex).animation.Name == "engineer_guide")
        {
            hasMoving = true;
            ChangeToState("engineer_stay", trackIndex, true);
        }
    }
}
