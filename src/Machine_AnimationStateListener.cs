/*
 * Chains a machine's animations: when "start" completes it loops "stay", and when "warning"
 * completes it loops "warning stay" and switches the ambience to the factory sound. The power
 * restoration sound plays only for the instance whose globalID is 45.
 */
using UnityEngine;
using Spine;

public sealed class Machine_AnimationStateListener : AnimationStateListener 
{
    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "start":
                ChangeToState("stay", trackIndex, true);
                break;

            case "warning":
                ChangeToState("warning stay", trackIndex, true);

                //=============================================
                AudioObject ao = AudioController.GetCurrentAmbienceSound();
                // Switches only when an ambience is playing and it is not already amb_factory; if
                // nothing is playing (null), no ambience is started.
                if (ao != null && ao.name != "amb_factory")
                    AudioController.PlayAmbienceSound("amb_factory", 1, 0, 0);
                //=============================================
                break;
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "start":
                // Only the instance with globalID 45 plays this, so several machines using this
                // listener that start together give one sound.
                if(m_Animation.globalID == 45)
                    AudioController.Play("machine_power_restoration", transform.position);
                break;
        }
    }
}
