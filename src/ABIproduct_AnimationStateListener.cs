/*
 * Reacts to this character's Spine animations: the start of each encounter clip adds a speaker-21
 * subtitle and plays a sound, named events trigger further sounds or a subtitle, and two charging
 * clips chain into the next clip when they finish.
 */
using UnityEngine;

public sealed class ABIproduct_AnimationStateListener : AnimationStateListener
    {
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        // The current track entry's animation name selects the case; names with no case do nothing
        // beyond the base handling.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_encounteranotherabi":
                DialogueMgr.Get().AddSubtitle(21, 20001);
                AudioController.Play("abi_start", transform.position);
                break;
            case "ABI_encounteranotherabi2":
                DialogueMgr.Get().AddSubtitle(21, 20003);
                AudioController.Play("ABI_talk", transform.position);
                break;
            case "ABI_encounteranotherabi3":
                DialogueMgr.Get().AddSubtitle(21, 20005);
                AudioController.Play("ABI_talk", transform.position);
                break;
            case "ABI_encounteranotherabi4":
                DialogueMgr.Get().AddSubtitle(21, 20006);
                AudioController.Play("ABI_talk", transform.position);
                break;
            case "ABI_encounteranotherabi5":
                DialogueMgr.Get().AddSubtitle(21, 20007);
                AudioController.Play("abi_poweroff", transform.position);
                break;
            case "ABI_encounteranotherabi_charging":
                AudioController.Play("abi_charging", transform.position);
                break;
            default:
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch (e.Data.Name)
        {
            case "D_ABI2_allgone":
                DialogueMgr.Get().AddSubtitle(21, 20011);
                break;
            case "S_ABI2_open":
                AudioController.Play("abi_start", transform.position);
                break;
            case "S_ABI2_close":
                AudioController.Play("abi_poweroff", transform.position);
                break;
            case "S_ABI2_start":
                // The looping charging sound is stopped before the welcome sound plays so the two
                // do not overlap.
                AudioController.Stop("abi_charging");
                AudioController.Play("abi_welcome", transform.position);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        
        // charging0 leads into the looping charging clip. charging2 leads into
        // ABI_encounteranotherabi, whose start then adds subtitle 20001 through HandleStart.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_encounteranotherabi_charging2":
                ChangeToState("ABI_encounteranotherabi", trackIndex, false);
                break;
            case "ABI_encounteranotherabi_charging0":
                ChangeToState("ABI_encounteranotherabi_charging", trackIndex, true);
                break;
        }
    }
}
