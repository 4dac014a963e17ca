/*
 * Plays elevator sounds when the lifter's animations start. "up" and "down" start a one-shot and
 * the looping motor sound, and "stay", the two stop animations and "clash" each play their own
 * one-shot and stop that loop.
 */
using UnityEngine;
using Spine;
public sealed class Lifter_AnimationStateListener: AnimationStateListener
{
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "up":
            case "down":
                AudioController.Play("elevator_start", transform.position);
                // The start one-shot and the loop are played together; the loop keeps going until
                // a non-moving animation starts.
                AudioController.Play("elevator_loop", transform.position);
                break;

            case "stay":
                AudioController.Play("abi_stick", transform.position);
                // Each non-moving case stops elevator_loop so the motor sound does not carry on
                // after the motion ends.
                AudioController.Stop("elevator_loop");
                break;

            case "stop up":
            case "stop down":
                AudioController.Play("elevator_stop", transform.position);
                AudioController.Stop("elevator_loop");
                break;

            case "clash":
                AudioController.Play("elevator_crash", transform.position);
                AudioController.Stop("elevator_loop");
                break;
        }
    }
}
