/*
 * Plays the drawer-open sound at the wardrobe's position whenever its animation fires the
 * S_wardrobe_open event.
 */
using UnityEngine;
using Spine;

public sealed class Wardrobe_AnimationStateListener : AnimationStateListener {

	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e) {
		base.HandleEvent(state, trackIndex, e);
		switch(e.Data.Name){
		case "S_wardrobe_open":
			AudioController.Play("DrawerOpen", this.transform.position);
			break;
		default:
			break;
		}
	}
}
