/*
 * Plays a chime touch animation chosen by which side a collider named "Collider" under a
 * SkeletonAnimation entered from, with a "chimes" sound at the chime's position each time, and
 * then switches to "chimes_stay" when that animation completes.
 */
using UnityEngine;
using Spine;

public sealed class Chimes_AnimationStateListener : AnimationStateListener {

	void OnTriggerEnter(Collider other) {
		SkeletonAnimation enemy	=	other.GetComponentInParent<SkeletonAnimation>();
		if (enemy != null && other.name == "Collider") {
			if (enemy.transform.position.x > transform.position.x) {
				ChangeToState("chimes_touch_fromright", 0, false);
			}
			else {
				ChangeToState("chimes_touch_fromleft", 0, false);
			}
			AudioController.Play("chimes", transform.position);
		}
	}

	protected override void HandleComplete (Spine.AnimationState state, int trackIndex, int loopCount) {
		base.HandleComplete (state, trackIndex, loopCount);

		switch(state.GetCurrent(trackIndex).animation.Name) {
		case "chimes_touch_fromright":
		case "chimes_touch_fromleft":
			// Unlike the two touch animations, "chimes_stay" is started with true as the third
			// argument.
			ChangeToState("chimes_stay", trackIndex, true);
			break;
		}
	}
}
