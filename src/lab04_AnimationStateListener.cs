/*
 * Plays the "elevator_butoon" sound at this object's position when the animation named "2" starts;
 * other animations only reach the base handler.
 */
using Spine;
using UnityEngine;


public sealed class lab04_AnimationStateListener : AnimationStateListener
{
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "2":
                AudioController.Play("elevator_butoon", transform.position);
                break;
        }
    }

}
