using UnityEngine;
using Spine;

public sealed class Jamie_AnimationStateListener06 : AnimationStateListener
{
	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		case "jamie_flystay":
			ForceChangeToState("jamie_flytail", 1, true);
			break;
		case "jamie_sit":
			StopState(1);
			break;
		}
	}

	// Jamie leaves the characters and sits on the theater seat
	public void SitInTheater()
	{
		JamieFollowController follow = GetComponent<JamieFollowController>();
		follow.StopFollow();
		follow.m_CurState = JamieFollowController.State.Animator;
		ChangeToState("jamie_sit", 0, true);
	}

	// Jamie gets up from the seat and follows again
	public void LeaveTheater()
	{
		JamieFollowController follow = GetComponent<JamieFollowController>();
		follow.m_CurState = JamieFollowController.State.Idle;
		follow.follow = true;
		ChangeToState("jamie_flystay", 0, true);
	}
}
