/*
 * Chains Spine animations on a track: starting zacker_angry sets isAngry, a completed zacker_talk
 * or zacker_angry goes back to looping zacker_stay, and ChangeIdle puts track 0 on zacker_stay.
 */
using UnityEngine;
using Spine;

public sealed class ZackerAnimationStateListener : AnimationStateListener
{
    [HideInInspector]
    public bool lockState;
    [HideInInspector]
    public bool isAngry;

    public void ChangeIdle()
    {
        ChangeToState("zacker_stay", 0, true);
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "zacker_angry":
                isAngry = true;
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "zacker_talk":
            case "zacker_angry":
                ChangeToState("zacker_stay", trackIndex, true);
                break;
            // Spine raises Complete at the end of each loop of zacker_stay, so unless lockState is
            // set, a finished pass switches to looping zacker_play.
            case "zacker_stay":
                if (!lockState)
                {
                    ChangeToState("zacker_play", trackIndex, true);
                }
                break;
        }
    }
}
