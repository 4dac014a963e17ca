/*
 * Tracks which side the seesaw last came down on and plays its movement sounds on animation
 * events. right starts true and changes only when a touch animation, or the robots leaving,
 * completes.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;

public sealed class Seesaw_AnimationStateListener : AnimationStateListener
{
    public bool right;

    private void Awake()
    {
        right = true;
    }

    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            // Short and full variants both count. While a touch is still playing, right keeps the
            // previous side.
            case "touch_left":
            case "touch_left_short":
                right = false;
                break;
            case "touch_right":
            case "touch_right_short":
            case "right_supportingrobotsleave":
                right = true;
                break;
        }
    }

    protected override void HandleEvent(AnimationState state, int trackIndex, Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "S_seesaw_left":
                AudioController.Play("seesaw_move01", transform.position);
                break;
            case "S_seesaw_right":
                AudioController.Play("seesaw_move02", transform.position);
                break;
        }
    }
}
