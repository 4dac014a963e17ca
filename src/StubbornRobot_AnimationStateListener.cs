/*
 * Plays a positional sound when each of the three interact animations starts. When any of them
 * completes, it returns that track to the looping stubborn_stay.
 */
using UnityEngine;
using Spine;

public sealed class StubbornRobot_AnimationStateListener : AnimationStateListener {

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		base.HandleComplete(state, trackIndex, loopCount);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "stubborn_interact":
		case "stubborn_interact2":
		case "stubborn_interact3":
			// Staying on trackIndex resumes the idle on the same track the interaction ran on.
			this.ChangeToState("stubborn_stay", trackIndex, true);
			break;
		default:
			break;
		}
	}

	protected override void HandleStart(Spine.AnimationState state, int trackIndex) {
		base.HandleStart(state, trackIndex);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "stubborn_interact":
			AudioController.Play("stubbornrobot_move_01", this.transform.position);
			break;
		case "stubborn_interact2":
			AudioController.Play("stubbornrobot_move_02", this.transform.position);
			break;
		case "stubborn_interact3":
			AudioController.Play("stubbornrobot_poweroff", this.transform.position);
			break;
		default:
			break;
		}
	}
}
