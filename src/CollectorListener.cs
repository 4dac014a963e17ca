/*
 * When clean or goodbye completes, sets ddPartCleaned or goodbyeToDD and returns to looping stay
 * on that track. Nothing here clears either flag again, so readers see each clip's end as a
 * lasting fact.
 */
using UnityEngine;
using Spine;

public sealed class CollectorListener : AnimationStateListener
{
    [HideInInspector]
    public bool ddPartCleaned;
    [HideInInspector]
    public bool goodbyeToDD;

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "collector_clean":
                ddPartCleaned = true;
                ChangeToState("collector_stay", trackIndex, true);
                break;
            case "collector_goodbye":
                goodbyeToDD = true;
                ChangeToState("collector_stay", trackIndex, true);
                break;
        }
    }
}
