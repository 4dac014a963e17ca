/*
 * Plays a trash pile's push clip when a collider named Collider under a SkeletonAnimation enters
 * its trigger, choosing the direction by which side the passer is on. When each push clip
 * completes, the pile returns to its stay clip.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using WellFired.Shared;
using DarkTonic.MasterAudio;
using Karma.Spine.Unity.Examples;

public sealed class Trash_Trigger : AnimationStateListener
{
	[SpineAnimation("", "")]
	public string leftToRightAni;

	[SpineAnimation("", "")]
	public string rightToLeftAni;

	private void OnTriggerEnter(Collider other)
	{
		SkeletonAnimation passer = other.GetComponentInParent<SkeletonAnimation>();
		// Both checks are needed: the collider must sit under a SkeletonAnimation and be named
		// exactly Collider.
		if (passer != null && other.name == "Collider")
		{
			// Strictly greater x plays rightToLeftAni, and equal x counts as left. For example, a
			// passer at x 5 with the pile at x 3 plays rightToLeftAni.
			if (passer.transform.position.x > transform.position.x)
			{
				ChangeToState(rightToLeftAni, 0, false);
			}
			else
			{
				ChangeToState(leftToRightAni, 0, false);
			}
		}
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);
		string animationName = state.GetCurrent(trackIndex).animation.Name;
		switch (animationName)
		{
		case "trash01_lefttoright":
		case "trash01_righttoleft":
			ChangeToState("trash01_stay", trackIndex, false);
			break;

		case "trash02_lefttoright":
		case "trash02_righttoleft":
			ChangeToState("trash02_stay", trackIndex, false);
			break;

		case "trash03_lefttoright":
		case "trash03_righttoleft":
			ChangeToState("trash03_stay", trackIndex, false);
			break;

		case "trash04_drop":
			ChangeToState("trash04_drop_stay", trackIndex, false);
			// trash04 has a drop clip instead. Afterwards its BoxCollider is disabled, so this
			// collider raises no more trigger entries.
			GetComponent<BoxCollider>().enabled = false;
			break;

		case "trash05_lefttoright":
		case "trash05_righttoleft":
			ChangeToState("trash05_stay", trackIndex, false);
			break;

		case "trash06_lefttoright":
		case "trash06_righttoleft":
			ChangeToState("trash06_stay", trackIndex, false);
			break;
		}
	}
}
