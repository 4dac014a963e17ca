/*
 * Plays the "machine_mechanicalarm" sound at this object's position when the Spine event
 * "S_db_down" fires; other events only reach the base handler.
 */
using Spine;
using UnityEngine;


public sealed class lab04_kjdb_AnimationStateListener : AnimationStateListener
{
    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "S_db_down":
                AudioController.Play("machine_mechanicalarm", transform.position);
                break;
        }
    }

}
