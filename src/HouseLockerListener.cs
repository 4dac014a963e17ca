/*
 * Marks the house locker as opened once its open animation completes, then requests the looping
 * houselocker_openstay animation on the same track.
 */
using UnityEngine;
using Spine;

public sealed class HouseLockerListener : AnimationStateListener
{
    [HideInInspector]
    public bool opened;

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        if (state.GetCurrent(trackIndex).animation.Name == "houselocker_open")
        {
            // Nothing in this class sets opened back to false.
            opened = true;
            ChangeToState("houselocker_openstay", trackIndex, true);
        }
    }
}
