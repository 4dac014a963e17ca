/*
 * When door_open starts on any track, plays two positional sounds at the door: the rolling gate
 * movement and the wind.
 */
using UnityEngine;
using Spine;
public sealed class shop2fdoor_AnimationStateListener : AnimationStateListener {
	protected override void HandleStart(Spine.AnimationState state, int trackIndex) {
		base.HandleStart(state, trackIndex);
		switch(state.GetCurrent(trackIndex).animation.Name){
		case "door_open":
			AudioController.Play("rollinggate_move", this.transform.position);
			AudioController.Play("secondFloorWind", this.transform.position);
			break;
		default:
			break;
		}
	}
}
