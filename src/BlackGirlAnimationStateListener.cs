using UnityEngine;
using Spine;

// NPC 8109 in the street of chapter 08; she counts as met once she has talked to the robots
public sealed class BlackGirlAnimationStateListener : AnimationStateListener
{
    [HideInInspector]
    public bool hasInteracted;

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "blackgirl_talk":
                hasInteracted = true;
                ChangeToState("blackgirl_stay", trackIndex, true);
                break;
        }
    }
}
