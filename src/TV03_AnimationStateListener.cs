/*
 * Plays a signal or a noise sound when either of the help screen's two interact animations starts;
 * other animations only reach the base handler.
 */
using UnityEngine;
using Spine;
public sealed class TV03_AnimationStateListener : AnimationStateListener
{
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "helpscreen_interact":
                AudioController.Play("tv_signal", transform.position);
                break;

            case "helpscreen_interact2":
                AudioController.Play("tv_noise", transform.position);
                break;
        }
    }
}
