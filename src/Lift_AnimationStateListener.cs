/*
 * Mirrors the lift's animations into LiftController.up and scene jump fields 3 to 6. Finishing the
 * raise disables those fields, and finishing the lowering enables them again. The raise and lower
 * sounds start with their animations.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public sealed class Lift_AnimationStateListener : AnimationStateListener
{
    private LiftController m_Controller;

    private void Awake()
    {
        m_Controller = GetComponent<LiftController>();
    }

    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "liftup":
                // up changes only when an animation completes, so while either animation is still
                // playing it holds the previous position.
                m_Controller.up = true;
                SceneController.Get().SetJumpFieldByID(3, false);
                SceneController.Get().SetJumpFieldByID(4, false);
                SceneController.Get().SetJumpFieldByID(5, false);
                SceneController.Get().SetJumpFieldByID(6, false);
                break;
            case "put down":
                m_Controller.up = false;
                SceneController.Get().SetJumpFieldByID(3, true);
                SceneController.Get().SetJumpFieldByID(4, true);
                SceneController.Get().SetJumpFieldByID(5, true);
                SceneController.Get().SetJumpFieldByID(6, true);
                break;
        }
    }

    protected override void HandleStart(AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "liftup":
                AudioController.Play("liftcontroller_up", transform.position);
                break;
            case "put down":
                AudioController.Play("liftcontroller_down", transform.position);
                break;
        }
    }
}
