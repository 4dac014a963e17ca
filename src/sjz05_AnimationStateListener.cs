/*
 * Plays a crash sound at this object's position when a Spine animation named "attack 1" through
 * "attack 6" or "dd" starts on a track.
 */
using UnityEngine;

public sealed class sjz05_AnimationStateListener : AnimationStateListener
{
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
      base.HandleStart(state, trackIndex);
      switch (state.GetCurrent(trackIndex).animation.Name)
      {
        case "attack 1":
        case "attack 2":
        case "attack 3":
        case "attack 4":
        case "attack 5":
        case "attack 6":
        case "dd":
          // All seven names share one clip id, so every start of any of them plays the same sound.
          AudioController.Play("wood_crashed metal_crashed", base.transform.position, null);
          return;
      }
    }
}
