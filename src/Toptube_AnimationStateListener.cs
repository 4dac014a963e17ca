/*
 * Whenever the big or small wind animation starts, plays the pipe-shaking sound at the fixed world
 * point (21.4, 5.5, 0).
 */
using Spine;
using UnityEngine;

public sealed class Toptube_AnimationStateListener : AnimationStateListener
{
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "windbig":
            case "windsmall":
                AudioController.Play("Pipeline_shaking", new Vector3(21.4f, 5.5f, 0));
                break;
        }
    }
}
