/*
 * Only the start of bridge_act has an effect, playing the hook sound at this position.
 */
using UnityEngine;

public sealed class Audio_AnimationStateListener : AnimationStateListener
    {
    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        // Each named event case is empty, so events get only the base handling.
        switch(e.Data.Name)
        {
            case "S_bridge_pull":
                break;
            case "S_bridge_boxhitground":
                break;
            case "S_adboardbutton":
                break;
            case "S_buttonshopfirstfloor":
                break;
            case "S_buttonshopfinaldoor":
                break;
            case "S_happyrobothomebutton":
                break;
            default:
                break;
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch(state.GetCurrent(trackIndex).animation.Name)
        {
            case "bridge_act":
                AudioController.Play("hook_move", transform.position);
                break;
        }
    }
}
