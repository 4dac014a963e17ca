/*
 * Chains a cabin shield's animations: "wrong" returns to looping "stay" and "open" goes to looping
 * "stay2". Its Spine events add an effect and play unlock and open sounds.
 */
using UnityEngine;
using Spine;
public sealed class Shield_AnimationStateListener: AnimationStateListener {

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "wrong":
                ChangeToState("stay", trackIndex, true);
                break;

            case "open":
                ChangeToState("stay2", trackIndex, true);
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch (e.Data.Name)
        {
            case "A_cabin_open":
                // The effect is placed at world origin (Vector3.zero), not at the shield's
                // position.
                EffectMgr.Get().AddEffect(30001, Vector3.zero);
                break;

            case "S_cabin_unlock":
                AudioController.Play("cabin_unlock", transform.position);
                break;

            case "S_cabin_open":
                AudioController.Play("cabin_open", transform.position);
                break;
        }
    }
}
