/*
 * Adds sounds to an animated object: "paperdrop" on the "S_destroy_down" event, and on animation
 * start either an alarm or the "abi_stick" sound.
 */
using Spine;
using UnityEngine;


public sealed class destroy_AnimationStateListener : AnimationStateListener
{
    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "S_destroy_down":
                AudioController.Play("paperdrop", transform.position);
                break;
        }
    }
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "start2":
                // Starting "start2" also plays the "alarm_1" clip on a lab02 alarm light, which is
                // found by its path each time.
                GameObject.Find("Scene_03/Lights/lab02/alarm").GetComponent<Animation>().Play("alarm_1");
                AudioController.Play("common_alarm_long", transform.position);
                break;
            case "push":
                AudioController.Play("abi_stick", transform.position);
                break;
        }
    }
}
