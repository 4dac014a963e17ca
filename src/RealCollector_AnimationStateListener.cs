/*
 * Drives the real collector's skeleton. It deactivates its GameObject right after the base Start,
 * so it stays hidden until activated again. Completing fnl7 or fnl8 returns it to the looping
 * fnl6. Sweep events start matching clips on collector 5, dialogue events queue speaker-40 lines
 * anchored at bone7, and sound events play cleaning and walking audio.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using WellFired.Shared;
using DarkTonic.MasterAudio;
using Karma.Spine.Unity.Examples;

public sealed class RealCollector_AnimationStateListener : AnimationStateListener
{
	protected override void Start()
	{
		base.Start();
		gameObject.SetActive(false);
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);

		string animationName = state.GetCurrent(trackIndex).animation.Name;
		switch (animationName)
		{
		case "realcollector_fnl7":
		case "realcollector_fnl8":
			// Both one-shot clips fall back to the looping realcollector_fnl6.
			ChangeToState("realcollector_fnl6", trackIndex, true);
			break;
		}
	}

	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);

		string eventName = e.Data.Name;
		switch (eventName)
		{
		case "A_realcollector_sweep1":
			// Sweep events keep skeleton 5 in step: sweep1 plays collector_fnl6 and sweep2 plays
			// collector_fnl7, neither looping.
			SceneController.Get().PlayAnimation(5, "collector_fnl6", false, true, 1f, 0);
			break;

		case "D_realcollector_00001":
			DialogueMgr.Get().AddDialogue(40, 40129, false, 0, 0f, "bone7", false, DialogueMgr.LocationType.None, false);
			break;

		case "A_realcollector_sweep2":
			SceneController.Get().PlayAnimation(5, "collector_fnl7", false, true, 1f, 0);
			break;

		case "D_realcollector_00002":
			DialogueMgr.Get().AddDialogue(40, 40130, false, 0, 0f, "bone7", false, DialogueMgr.LocationType.None, false);
			break;

		case "S_realco_head":
			AudioController.Play("cleanrobot_head", transform.position);
			break;

		case "S_realco_sweep":
			AudioController.Play("cleanrobot_hand", transform.position);
			break;

		case "S_realco_walkstart":
			// Starts the foot loop; it keeps playing until a walkstop event stops it by name.
			AudioController.Play("cleanrobot_foot_loop", transform.position);
			break;

		case "S_realco_walkstop":
			AudioController.Stop("cleanrobot_foot_loop");
			break;
		}
	}

	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);

		string animationName = state.GetCurrent(trackIndex).animation.Name;
		if (animationName == "realcollector_walk2")
		{
			// The run sound plays when walk2 starts, not from an event.
			AudioController.Play("cleanrobot_run", transform.position);
		}
	}
}
