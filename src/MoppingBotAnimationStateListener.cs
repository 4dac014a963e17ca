/*
 * Runs the mopping bot's animation cycle. Getmop, talk and pressed each return to the looping
 * stay, and getmop also sets hasMop. Once hasMop is set, each completed stay moves on to mop
 * unless lockState holds the bot. hasPressed is set when pressed starts.
 */
using UnityEngine;
using Spine;

public sealed class MoppingBotAnimationStateListener : AnimationStateListener
{
    [HideInInspector]
    public bool lockState;
    [HideInInspector]
    public bool hasPressed;
    [HideInInspector]
    public bool hasMop;

    public void ChangeIdle()
    {
        ChangeToState("moppingbot_stay", 0, true);
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "moppingbot_pressed":
                hasPressed = true;
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "moppingbot_getmop":
                hasMop = true;
                ChangeToState("moppingbot_stay", trackIndex, true);
                break;
            case "moppingbot_talk":
            case "moppingbot_pressed":
                ChangeToState("moppingbot_stay", trackIndex, true);
                break;
            case "moppingbot_stay":
                // While lockState is set the bot keeps idling with the mop; after it is cleared,
                // the next stay completion starts mopping.
                if (!lockState && hasMop)
                {
                    ChangeToState("moppingbot_mop", trackIndex, true);
                }
                break;
        }
    }
}
