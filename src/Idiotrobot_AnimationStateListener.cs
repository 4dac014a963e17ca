/*
 * Returns the talk and cheer clips to a looping "stay" when they finish, and plays a servo or
 * cheer sound as each of those two clips starts. The base listener handles each callback first.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public sealed class Idiotrobot_AnimationStateListener : AnimationStateListener
{
    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "stay_talk":
            case "cheer":
                // Uses the completing clip's own track, so a clip on any track returns to stay
                // there.
                ChangeToState("stay", trackIndex, true);
                break;
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "stay_talk":
                AudioController.Play("common_robot_servo", transform.position, null);
                break;

            case "cheer":
                AudioController.Play("robot_cheer", transform.position, null);
                break;
        }
    }
}
