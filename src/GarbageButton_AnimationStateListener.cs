/*
 * Plays a stick sound when the "open" clip starts. When "open" completes, it switches the same
 * track to a looping "stay1". The base listener still receives every callback first.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public sealed class GarbageButton_AnimationStateListener : AnimationStateListener
{
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch(state.GetCurrent(trackIndex).animation.Name)
        {
            case "open":
                AudioController.Play("abi_stick", transform.position, null);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "open":
                ChangeToState("stay1", trackIndex, true);
                break;
        }
    }
}
