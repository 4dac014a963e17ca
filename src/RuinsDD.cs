/*
 * falling is raised when ruinsdd_fall starts and lowered when it completes. Other animations do
 * not touch it.
 */
using UnityEngine;
using Spine;

public sealed class RuinsDD : AnimationStateListener
{
    [HideInInspector]
    public bool falling;

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        // The name is read from the current entry of the track that raised the event.
        if (state.GetCurrent(trackIndex).animation.Name == "ruinsdd_fall")
        {
            falling = true;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        if (state.GetCurrent(trackIndex).animation.Name == "ruinsdd_fall")
        {
            falling = false;
        }
    }
}
