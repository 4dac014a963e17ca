using UnityEngine;
using Spine;

// the gramophone in Tommy's house (10305): playing while its record turns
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
