/*
 * Plays the "machine_mechanicalarm_jump" sound at this object's position on the Spine event
 * "S_armor_move"; other events only reach the base handler.
 */
using Spine;
using UnityEngine;


public sealed class superarmor_AnimationStateListener : AnimationStateListener
{
    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "S_armor_move":
                AudioController.Play("machine_mechanicalarm_jump", transform.position);
                break;
        }
    }

}
