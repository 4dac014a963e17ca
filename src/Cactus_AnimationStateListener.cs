/*
 * Plays a touch reaction on a cactus when a collider named "Collider" under a SkeletonAnimation
 * enters, choosing the animation by the side it came from, then returns to "cactus_stay" when
 * either touch animation completes.
 */
using UnityEngine;
using Spine;

public sealed class Cactus_AnimationStateListener : AnimationStateListener {

	void OnTriggerEnter(Collider other) {
		SkeletonAnimation enemy	=	other.GetComponentInParent<SkeletonAnimation>();
		if (enemy != null && other.name == "Collider") {
			// An entrant to the right of the cactus gets "cactus_righttoleft".
			if (enemy.transform.position.x > transform.position.x) {
				ChangeToState("cactus_righttoleft", 0, false);
			}
			else {
				ChangeToState("cactus_touch_lefttoright", 0, false);
			}
		}
	}

	protected override void HandleComplete (Spine.AnimationState state, int trackIndex, int loopCount) {
		base.HandleComplete (state, trackIndex, loopCount);

		switch(state.GetCurrent(trackIndex).animation.Name) {
		case "cactus_righttoleft":
		case "cactus_touch_lefttoright":
			ChangeToState("cactus_stay", trackIndex, false);
			break;
		}
	}
}
