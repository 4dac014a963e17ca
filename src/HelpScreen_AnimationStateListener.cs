/*
 * Returns a help-screen skeleton to a looping idle when a one-shot finishes: "helpscreen_interact"
 * goes to its own idle, while variants 2 and 3 go to "helpscreen_stay".
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
public sealed class HelpScreen_AnimationStateListener : AnimationStateListener {
    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount) {
        base.HandleComplete(state, trackIndex, loopCount);
        switch(state.GetCurrent(trackIndex).animation.Name) {
            case "helpscreen_interact":
                ChangeToState("helpscreen_interact_stay", trackIndex, true);
                break;
            case "helpscreen_interact2":
            case "helpscreen_interact3":
                ChangeToState("helpscreen_stay", trackIndex, true);
                break;
        }
    }
}
