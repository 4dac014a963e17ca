/*
 * Plays the "common_pickup_china" sound at the bird's position whenever its "bluebird_touch"
 * animation starts; other animation starts only reach the base handler.
 */
using Spine;
using UnityEngine;


public sealed class bird_AnimationStateListener : AnimationStateListener
{
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch ( state.GetCurrent(trackIndex).animation.Name)
        {
            case "bluebird_touch":
                AudioController.Play("common_pickup_china",transform.position);
                break;
        }
    }
}
