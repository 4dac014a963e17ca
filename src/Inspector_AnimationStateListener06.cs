/*
 * When the inspector's take-hamburger animation completes, sets holdHamburg and requests the
 * looping hold-hamburger animation on the same track.
 */
using UnityEngine;
using Spine;

public sealed class Inspector_AnimationStateListener06 : AnimationStateListener
{
	public bool holdHamburg;

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		case "inspector_takehamburg":
			holdHamburg = true;
			ChangeToState("inspector_holdhamburg", trackIndex, true);
			break;
		}
	}
}
