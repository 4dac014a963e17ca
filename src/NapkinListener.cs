/*
 * Plays one-shot grab and throw animations for ABI or DD on track 0. After either throw completes,
 * the napkin returns to the looping napkin_stay; a completed grab is left as it is.
 */
using UnityEngine;
using Spine;

public sealed class NapkinListener : AnimationStateListener
{
	public void GrabByABI()
	{
		ChangeToState("napkin_abi_grab", 0, false);
	}

	public void GrabByDD()
	{
		ChangeToState("napkin_dd_grab", 0, false);
	}

	public void ABIThrow()
	{
		ChangeToState("napkin_abi_throw", 0, false);
	}

	public void DDThrow()
	{
		ChangeToState("napkin_dd_throw", 0, false);
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		case "napkin_abi_throw":
		case "napkin_dd_throw":
			ChangeToState("napkin_stay", trackIndex, true);
			break;
		}
	}
}
