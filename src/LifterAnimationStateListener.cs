using UnityEngine;
using Spine;

// the lifter DD raises in the farm (spine 7104): rised once its "up" has played through, until it goes "down"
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
