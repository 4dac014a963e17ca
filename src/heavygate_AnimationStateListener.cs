/*
 * Plays the door-opening sound at this object's position whenever the Spine animation "door_open"
 * starts on a track; other animations get only base handling.
 */
using UnityEngine;

public sealed class heavygate_AnimationStateListener : AnimationStateListener
{
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
      base.HandleStart(state, trackIndex);
      switch (state.GetCurrent(trackIndex).animation.Name)
      {
        case "door_open":
          AudioController.Play("jamie_door_open", base.transform.position, null);
          return;
      }
    }
}
