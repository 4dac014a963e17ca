/*
 * Tracks whether the gramophone is playing: each time HandleStart runs, it checks whether the
 * started track's animation is gramophone_play.
 */
using UnityEngine;
using Spine;

public sealed class GramophoneAnimationStateListener : AnimationStateListener
{
    [HideInInspector]
    public bool playing;

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        playing = state.GetCurrent(trackIndex).animation.Name == "gramophone_play";
    }
}
