/*
 * Returns Jamie's skeleton to looping idles: the awaken and talk one-shots go to "jamie_stay", and
 * destroy variants 01, 03 and 04 go to "jamie_destroy_02_stay". Starting any talk animation plays
 * the talk sound at Jamie's position. The "A_Jamie_checkonarmor" event sets skeletons 40 and 41 to
 * "stay_down2" without looping.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
public sealed class Jamie_AnimationStateListener : AnimationStateListener {
    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount) {
        base.HandleComplete(state, trackIndex, loopCount);
        switch(state.GetCurrent(trackIndex).animation.Name) {
            case "jamie_awaken":
            case "jamie_talk1":
            case "jamie_talk2":
            case "jamie_talk3":
            case "jamie_talk4":
                ChangeToState("jamie_stay", trackIndex, true);
                break;
            case "jamie_destroy_01":
            case "jamie_destroy_03":
            case "jamie_destroy_04":
                ChangeToState("jamie_destroy_02_stay", trackIndex, true);
                break;
        }
    }
    protected override void HandleEvent(AnimationState state, int trackIndex, Event e) {
        base.HandleEvent(state, trackIndex, e);
        switch(e.Data.Name) {
            case "A_Jamie_checkonarmor":
                SceneController.Get().PlayAnimation(40, "stay_down2", false);
                SceneController.Get().PlayAnimation(41, "stay_down2", false);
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
