/*
 * Adds Jamie's talk sound and return to rest on top of the Spine listener, with the base handler
 * running first each time. When any of the four talk animations starts on a track, the jamie_talk
 * sound plays at Jamie's position. When one of them or jamie_sleep_rescue completes, that same
 * track switches to jamie_stay, looped.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
public sealed class Jamie_AnimationStateListener07 : AnimationStateListener {
    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount) {
        base.HandleComplete(state, trackIndex, loopCount);
        switch(state.GetCurrent(trackIndex).animation.Name) {
            case "jamie_sleep_rescue":
            case "jamie_talk1":
            case "jamie_talk2":
            case "jamie_talk3":
            case "jamie_talk4":
                ChangeToState("jamie_stay", trackIndex, true);
                break;
        }
    }
    protected override void HandleStart(AnimationState state, int trackIndex) {
        base.HandleStart(state, trackIndex);
        switch(state.GetCurrent(trackIndex).animation.Name) {
            case "jamie_talk1":
            case "jamie_talk2":
            case "jamie_talk3":
            case "jamie_talk4":
                AudioController.Play("jamie_talk", transform.position);
                break;
        }
    }
}
