/*
 * Cycles a screen through stages p1, p2 and p3 on track 0 and shows the next stage's hold pose
 * when each finishes. p1 leads to p2_stay, p2 to p3_stay and p3 back to p1_stay. Finishing p1 or
 * p2 also queues a dialogue line for character 1.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
public sealed class JamieScreen_AnimationStateListener : AnimationStateListener {
    public int stage;
    /// <summary>
    /// Each flag is set on first use, so dialogues 30131 and 30132 are queued at most once per
    /// component.
    /// </summary>
    bool talkDialogue1, talkDialogue2;
    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount) {
        base.HandleComplete(state, trackIndex, loopCount);
        switch(state.GetCurrent(trackIndex).animation.Name) {
            case "p1":
                ChangeToState("p2_stay", trackIndex, false);
                if(!talkDialogue1) {
                    talkDialogue1 = true;
                    DialogueMgr.Get().AddDialogue(1, 30131, false);
                }
                break;
            case "p2":
                ChangeToState("p3_stay", trackIndex, false);
                if(!talkDialogue2) {
                    talkDialogue2 = true;
                    DialogueMgr.Get().AddDialogue(1, 30132, false);
                }
                break;
            case "p3":
                ChangeToState("p1_stay", trackIndex, false);
                break;
        }
    }
    public void ChangeStage() {
        switch(stage) {
            case 0:
                ChangeToState("p1", 0, false);
                break;
            case 1:
                ChangeToState("p2", 0, false);
                break;
            case 2:
                ChangeToState("p3", 0, false);
                break;
        }
        // Advances and wraps: stage 2 plays "p3" and then returns to 0.
        stage++;
        if(stage == 3)
            stage = 0;
    }
}
