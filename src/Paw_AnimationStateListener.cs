/*
 * Handles the claw's grab animation. Its HoldObject event attaches character 1 to the claw anchor
 * if the character is close enough. Completing animation "2" returns to "1" and unlocks
 * PawController movement and release.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;

public sealed class Paw_AnimationStateListener : AnimationStateListener
{
    private PawController m_Cha;

    private void Awake()
    {
        m_Cha = GetComponent<PawController>();
    }

    protected override void HandleEvent(AnimationState state, int trackIndex, Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "HoldObject":
                Character character = SceneController.Get().GetCharacterByID(1);
                // The claw grabs only if the character is within 0.5 units of the anchor.
                // Otherwise it closes empty and m_HoldObject stays false.
                if ((m_Cha.anchor.position - character.transform.position).magnitude < 0.5f)
                {
                    // The character is parented at zero local position, with its follow target
                    // cleared and its CharacterController disabled, so it rides on the anchor.
                    character.transform.SetParent(m_Cha.anchor);
                    character.transform.localPosition = Vector3.zero;
                    character.follow.SetTarget(null);
                    character.controller.enabled = false;
                    m_Cha.m_HoldObject = true;
                }
                break;
        }
    }

    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "2":
                ChangeToState("1", 0, false);
                m_Cha.m_CanMove = true;
                m_Cha.m_CanRelease = true;
                break;
        }
    }
}
