/*
 * Plays the common handle sound when the S_czg_start Spine event fires; every other event only
 * reaches the base handler.
 */
using UnityEngine;
using Spine;
public sealed class Ptczg_AnimationStateListener : AnimationStateListener
{

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch (e.Data.Name)
        {
            case "S_czg_start":
                AudioController.Play("common_handle", transform.position);
                break;
        }
    }
}
