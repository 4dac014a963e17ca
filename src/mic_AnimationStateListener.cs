/*
 * Plays the microphone noise when the Spine animation "mic" starts on a track, then removes this
 * listener.
 */
using UnityEngine;

public sealed class mic_AnimationStateListener : AnimationStateListener
{
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
      base.HandleStart(state, trackIndex);
      switch (state.GetCurrent(trackIndex).animation.Name)
      {
        case "mic":
          AudioController.Play("microphone_noise", base.transform.position, null);
          // Destroying only this component, not its GameObject, means later starts of "mic" stay
          // silent.
          global::UnityEngine.Object.Destroy(this);
          return;
      }
    }
}
