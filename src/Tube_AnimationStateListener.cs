/*
 * Listens to the cleaner tube's Spine animations. Its events cue ABI's push and happy animations
 * on object 1, dust effects and the fall sound. Completions chain each cleaner animation into its
 * holding animation on track 0, and two start cases raise wind through WindMgr and schedule its
 * stop.
 */
using Spine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class Tube_AnimationStateListener : AnimationStateListener
{
    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch (e.Data.Name)
        {
            case "A_ABIdoingpushtube02":
                SceneController.Get().PlayAnimation(1, "ABI_pushtube02", false, true, 1f, 0);
                break;
            case "A_ABIhappy":
                SceneController.Get().PlayAnimation(1, "ABI_happyafterseeingbeingrescued", false, true, 1f, 0);
                break;

            case "E_tube_dust01":
                EffectMgr.Get().AddEffect(10003, Vector3.zero);
                break;
            case "E_tube_dust02":
                EffectMgr.Get().AddEffect(10004, Vector3.zero);
                break;

            case "S_tube_fall":
                AudioController.Play("Lajiche_down", this.transform.position);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "CLEANER_abiinteract":
                // Chained states always go to track 0, whichever track completed.
                this.ChangeToState("CLEANER_stayup", 0, true);
                break;
            case "CLEANER_stay_fnl":
                this.ChangeToState("CLEANER_stay_fnl2", 0, true);
                break;
            case "CLEANER_stay_fnl3":
                this.ChangeToState("CLEANER_stay_fnl2", 0, true);
                break;
            case "CLEANER_standup":
            case "CLEANER_standup2":
                this.ChangeToState("CLEANER_standup_stay", 0, true);
                break;
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "CLEANER_stay02":
                // Invokes StartWind directly, so every subscribed windcontrol reacts: 0.5 takes
                // windscale's small branch and 1 the big one. Unlike WindMgr.DoStartWind, this
                // needs at least one subscriber to be present.
                WindMgr.Get().StartWind.Invoke(0.5f);
                StartCoroutine(StopWind());
                break;
            case "CLEANER_standup3":
                WindMgr.Get().StartWind.Invoke(1f);
                StartCoroutine(StopWind());
                break;
        }
    }

    /// <summary>
    /// Stops the wind 5 seconds after the start in scaled time; each start schedules its own stop,
    /// so with overlapping starts the first timer ends the wind.
    /// </summary>
    private IEnumerator StopWind()
    {
        yield return new WaitForSeconds(5f);

        WindMgr.Get().StopWind.Invoke();
    }
}
