/*
 * Plays a heavy fall sound at the turtle's position each time goingdown completes; other clips are
 * ignored.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using WellFired.Shared;
using DarkTonic.MasterAudio;
using Karma.Spine.Unity.Examples;

public sealed class Turtle04_AnimationStateListener : AnimationStateListener
{
	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);

		string animationName = state.GetCurrent(trackIndex).animation.Name;
		if (animationName == "goingdown")
		{
			AudioController.Play("common_falldwon_heavy", transform.position);
		}
	}
}
