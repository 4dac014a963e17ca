/*
 * FlyAaway requests the one-shot flyaway animation; when flyaway completes, the leaf's GameObject
 * is deactivated.
 */
using UnityEngine;
using Spine;

public sealed class LeafAnimationStateListener : AnimationStateListener
{
	public void FlyAaway()
	{
		ChangeToState("flyaway", 0, false);
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		case "flyaway":
			gameObject.SetActive(false);
			break;
		}
	}
}
