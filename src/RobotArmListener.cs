/*
 * Sets a flag as each robot-arm animation completes and chains to a looping rest. On leads to
 * robotarm_stay, while ready and backwarehouse both lead to robotarm_readystay. Nothing in this
 * class clears any of the flags.
 */
using UnityEngine;
using Spine;

public sealed class RobotArmListener : AnimationStateListener
{
    [HideInInspector]
    public bool on;
    [HideInInspector]
    public bool ready;
    [HideInInspector]
    public bool tryBackWarehouse;

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "robotarm_on":
                on = true;
                ChangeToState("robotarm_stay", trackIndex, true);
                break;
            case "robotarm_ready":
                ready = true;
                ChangeToState("robotarm_readystay", trackIndex, true);
                break;
            case "robotarm_backwarehouse":
                tryBackWarehouse = true;
                ChangeToState("robotarm_readystay", trackIndex, true);
                break;
        }
    }
}
