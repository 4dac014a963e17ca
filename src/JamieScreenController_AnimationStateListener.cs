/*
 * Cycles a screen through three stages on track 0. ChangeStage plays mp1, mp2 or mp3 for the
 * current stage, and when each finishes the next stage's hold pose is shown, not looped: mp1 leads
 * to mp2_stay, mp2 to mp3_stay, and mp3 to mp1_stay.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
public sealed class JamieScreenController_AnimationStateListener : AnimationStateListener {
    public int stage;
    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount) {
        base.HandleComplete(state, trackIndex, loopCount);
        switch(state.GetCurrent(trackIndex).animation.Name) {
            case "mp1":
                ChangeToState("mp2_stay", trackIndex, false);
                break;
            case "mp2":
                ChangeToState("mp3_stay", trackIndex, false);
                break;
            case "mp3":
                ChangeToState("mp1_stay", trackIndex, false);
                break;
        }
    }
    public void ChangeStage() {
        switch(stage) {
            case 0:
                ChangeToState("mp1", 0, false);
                break;
            case 1:
                ChangeToState("mp2", 0, false);
                break;
            case 2:
                ChangeToState("mp3", 0, false);
                break;
        }
        // Wraps after the third stage. For example, stage 2 plays "mp3" and the counter returns to
        // 0.
        stage++;
        if(stage == 3)
            stage = 0;
    }
}
