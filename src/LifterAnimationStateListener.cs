/*
 * rised is true only between the completion of up and the start of the next up or down, so it
 * reads false while the lifter is moving.
 */
using UnityEngine;
using Spine;

public sealed class LifterAnimationStateListener : AnimationStateListener
{
	public bool rised;

	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		case "up":
		case "down":
			rised = false;
			break;
		}
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		case "up":
			rised = true;
			break;
		}
	}
}
