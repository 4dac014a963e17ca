/*
 * When one of five encounter clips starts, adds a speaker-1 subtitle and plays the talk sound at
 * this object's position.
 */
using UnityEngine;

public sealed class ABItherealone_AnimationStateListener : AnimationStateListener
    {
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        // Unlisted animation names, including those between encounterabi2 and encounterabi5, fall
        // to default and add nothing.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_encounterabi":
                DialogueMgr.Get().AddSubtitle(1, 20002);
                AudioController.Play("ABI_talk", transform.position);
                break;
            case "ABI_encounterabi2":
                DialogueMgr.Get().AddSubtitle(1, 20004);
                AudioController.Play("ABI_talk", transform.position);
                break;
            case "ABI_encounterabi5":
                DialogueMgr.Get().AddSubtitle(1, 20008);
                AudioController.Play("ABI_talk", transform.position);
                break;
            case "ABI_encounterabi6":
                DialogueMgr.Get().AddSubtitle(1, 20009);
                AudioController.Play("ABI_talk", transform.position);
                break;
            case "ABI_encounterabi7":
                DialogueMgr.Get().AddSubtitle(1, 20010);
                AudioController.Play("ABI_talk", transform.position);
                break;
            default:
                break;
        }
    }
}
