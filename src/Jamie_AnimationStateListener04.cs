/*
 * Drives the Jamie skeleton in scene 04 through Spine callbacks. Start callbacks set flags, add or
 * clear a tail layer on track 1, or play talk audio. Complete callbacks chain each one-shot clip
 * into its follow-up, often shifting the transform first. Event callbacks queue dialogue lines and
 * sounds. Update runs two loops that share state with these callbacks: the m_Blah loop, switched
 * on when jamie_trytoopengate_blah completes and off when jamie_trytoopengatewithabi starts, and
 * the Talk chain, which waits on each queued dialogue's generated ID before taking the next step.
 */
using UnityEngine;
using System;
using Spine.Unity;
using Spine;
using WellFired.Shared;
using DarkTonic.MasterAudio;
using Karma.Spine.Unity.Examples;

public sealed class Jamie_AnimationStateListener04 : AnimationStateListener
{
	/// <summary>
	/// Seconds between repeats of the door-trying loop in Update; m_CurTime counts up to it and
	/// then resets to zero.
	/// </summary>
	public float blahInterval;

	/// <summary>
	/// True while Update should keep replaying jamie_trytoopengate_blah; set when that clip
	/// completes and cleared when jamie_trytoopengatewithabi starts.
	/// </summary>
	private bool m_Blah;

	/// <summary>
	/// Counts AddSceneTips calls and wraps back to zero on every third call.
	/// </summary>
	private int m_SceneTipCount;

	private float m_CurTime;

	/// <summary>
	/// Set by Talk and kept until the 40073 step. Together with m_CurGenID (the handle AddDialogue
	/// returns) and m_CurDialogueID, it tells Update which line to wait on and what follows it.
	/// </summary>
	private bool m_Talk;

	private int m_CurGenID;

	private int m_CurDialogueID;

	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);

		// Name of the entry now on the track that fired the callback; the switch matches it
		// literally.
		string animationName = state.GetCurrent(trackIndex).animation.Name;
		switch (animationName)
		{
		case "jamie_trytoopengatewithabi":
			m_Blah = false;
			break;

		case "jamie_flystay":
		case "jamie_flywalk":
		case "jamie_turtlefall":
			// These flying and falling clips put the looping jamie_flytail on track 1, so the tail
			// plays as a layer above the body track.
			ForceChangeToState("jamie_flytail", 1, true);
			break;

		case "jamie_sit":
		case "jamie_fallingdown1":
			// Sitting or starting to fall clears track 1, which removes the tail layer.
			StopState(1);
			break;

		case "jamie_fnl":
			// The follow controller is put in its Animator state so it stops positioning Jamie;
			// the matching complete case below returns Jamie to jamie_flystay.
			GetComponent<JamieFollowController>().m_CurState = JamieFollowController.State.Animator;
			break;

		case "jamie_fnl2":
			// Reparents Jamie under the object at this path, so Jamie moves with it while
			// jamie_fnl2 and then jamie_fnl3 play.
			transform.SetParent(GameObject.Find("Instances/ABI_S04(Clone)").transform);
			break;

		case "jamie_flytalk1":
		case "jamie_flytalk2":
		case "jamie_flytalk3":
		case "jamie_flytalk4":
		case "jamie_flytalk5":
		case "jamie_flytalk6":
			AudioController.Play("jamie_talk", transform.position);
			break;
		}
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);

		string animationName = state.GetCurrent(trackIndex).animation.Name;
		switch (animationName)
		{
		case "jamie_flytalk1":
		case "jamie_flytalk2":
		case "jamie_flytalk3":
		case "jamie_flytalk4":
		case "jamie_flytalk5":
			// flytalk1 to flytalk5 fall back to the looping jamie_flystay; jamie_flytalk6 has no
			// case here.
			ChangeToState("jamie_flystay", trackIndex, true);
			break;

		case "jamie_trytoopengate_blah":
			ChangeToState("jamie_trytoopengate", trackIndex, true);
			// Starts door animation 17 and arms the Update loop, which replays the blah clip every
			// blahInterval seconds.
			SceneController.Get().PlayAnimation(17, "door_jamietrytoopenit", true, true, 1f, 0);
			m_Blah = true;
			break;

		case "jamie_fallingdown3":
			// Shifts the world position by (9.2962, 1.5174, 0) once, before chaining to
			// jamie_fallingdown4.
			transform.position += Vector3.right * 9.2962f + Vector3.up * 1.5174f + Vector3.forward * 0f;
			ChangeToState("jamie_fallingdown4", trackIndex, false);
			break;

		case "jamie_fallingdown4":
			// Flips the skeleton and hands Jamie back to the follow controller. The target height
			// is height plus a random value in [-1, 1] times heightFloat; for example, height 3
			// and heightFloat 0.5 give a value from 2.5 to 3.5.
			m_Animation.Skeleton.FlipX = true;
			ChangeToState("jamie_flystay", trackIndex, false);
			JamieFollowController component = GetComponent<JamieFollowController>();
			component.m_CurHeight = component.height + UnityEngine.Random.Range(-1f, 1f) * component.heightFloat;
			component.m_CurState = JamieFollowController.State.Idle;
			component.follow = true;
			break;

		case "jamie_liftfalldown":
			ChangeToState("jamie_flystay3", trackIndex, true);
			break;

		case "jamie_suckaway0":
			// Subtracts the offset, moving Jamie by (-3.615, -1.2104, 0) before jamie_suckaway1.
			transform.position -= Vector3.right * 3.615f + Vector3.up * 1.2104f + Vector3.forward * 0f;
			ChangeToState("jamie_suckaway1", trackIndex, false);
			break;

		case "jamie_ending0":
			// Applies the offset in local space, so it is relative to the current parent.
			transform.localPosition += Vector3.right * -1.075f + Vector3.up * -0.836f + Vector3.forward * 0f;
			ChangeToState("jamie_ending1", trackIndex, false);
			break;

		case "jamie_ending6":
			ChangeToState("jamie_ending_flywalk", trackIndex, true);
			// After the looping fly-walk is set, Jamie is parented to EndingPoint.
			transform.SetParent(GameObject.Find("Scene_04/DynamicObjects/Points/EndingPoint").transform);
			break;

		case "jamie_fnl":
			transform.position += Vector3.right * 1.6023f + Vector3.up * 0.0037f;
			ChangeToState("jamie_flystay", trackIndex, true);
			break;

		case "jamie_fnl2":
			ChangeToState("jamie_fnl3", trackIndex, true);
			break;
		}
	}

	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);

		string eventName = e.Data.Name;
		switch (eventName)
		{
		case "A_jamie_hidebehinddoor":
			// Only z changes to 0.05; x and y are kept.
			transform.position = new Vector3(transform.position.x, transform.position.y, 0.05f);
			break;

		case "D_jamie_40001":
			// Each D_jamie_ event queues one fixed speaker-20 line and plays the talk sound. 40001
			// to 40006 anchor at bone3 with true; 40007 passes an empty bone name and false.
			DialogueMgr.Get().AddDialogue(20, 40060, false, 0, 0f, "bone3", true, DialogueMgr.LocationType.None, false);
			AudioController.Play("jamie_talk", transform.position);
			break;

		case "D_jamie_40002":
			DialogueMgr.Get().AddDialogue(20, 40061, false, 0, 0f, "bone3", true, DialogueMgr.LocationType.None, false);
			AudioController.Play("jamie_talk", transform.position);
			break;

		case "D_jamie_40003":
			DialogueMgr.Get().AddDialogue(20, 40085, false, 0, 0f, "bone3", true, DialogueMgr.LocationType.None, false);
			AudioController.Play("jamie_talk", transform.position);
			break;

		case "D_jamie_40004":
			DialogueMgr.Get().AddDialogue(20, 40087, false, 0, 0f, "bone3", true, DialogueMgr.LocationType.None, false);
			AudioController.Play("jamie_talk", transform.position);
			break;

		case "D_jamie_40005":
			DialogueMgr.Get().AddDialogue(20, 40088, false, 0, 0f, "bone3", true, DialogueMgr.LocationType.None, false);
			AudioController.Play("jamie_talk", transform.position);
			break;

		case "D_jamie_40006":
			DialogueMgr.Get().AddDialogue(20, 40089, false, 0, 0f, "bone3", true, DialogueMgr.LocationType.None, false);
			AudioController.Play("jamie_talk", transform.position);
			break;

		case "A_jamie_fly":
			ForceChangeToState("jamie_flytail", 1, true);
			break;

		case "D_jamie_40007":
			DialogueMgr.Get().AddDialogue(20, 40117, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
			AudioController.Play("jamie_talk", transform.position);
			break;

		case "S_jamieopendoor1":
			AudioController.Play("jamie_door", transform.position);
			break;

		case "S_jamie_iwantmyturtle":
			// This sound is passed the transform rather than a position.
			AudioController.Play("jamie_flyto", transform);
			break;
		}
	}

	private void Update()
	{
		if (m_Blah)
		{
			m_CurTime += Time.deltaTime;
			if (m_CurTime >= blahInterval)
			{
				m_CurTime = 0f;
				// Replays the blah clip once on track 0 and resets door 17 to door_stay. When that
				// clip completes, HandleComplete rearms this loop.
				ChangeToState("jamie_trytoopengate_blah", 0, false);
				SceneController.Get().PlayAnimation(17, "door_stay", true, true, 1f, 0);
				// Random.Range(0, 2) on ints returns 0 or 1, so each repeat picks 40058 or 40059
				// with even odds.
				DialogueMgr.Get().AddDialogue(20, ((UnityEngine.Random.Range(0, 2) > 0) ? 40058 : 40059), false, 0, 0f, "bone3", false, DialogueMgr.LocationType.None, false);
			}
		}
		// Checked every frame. Once the line from the last Talk finishes, the current dialogue ID
		// picks the next step; only 40072 and 40073 have one.
		if (m_Talk && DialogueMgr.Get().DialogueCompleteByGenID(m_CurGenID))
		{
			switch (m_CurDialogueID)
			{
			case 40072:
				Talk("jamie_flytalk4", 40073);
				break;

			case 40073:
				// End of the chain: if onDDHead, Jamie sits and stops following; otherwise Jamie
				// goes idle and follows again.
				m_Talk = false;
				JamieFollowController component = GetComponent<JamieFollowController>();
				if (component.onDDHead)
				{
					component.m_CurState = JamieFollowController.State.IdleOnHead;
					ChangeToState("jamie_sit", 0, false);
					component.follow = false;
				}
				else
				{
					component.m_CurState = JamieFollowController.State.Idle;
					component.follow = true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Returns true on every third call. Calls one and two return false; the third resets the count
	/// to 0 and returns true.
	/// </summary>
	public bool AddSceneTips()
	{
		m_SceneTipCount++;
		if (m_SceneTipCount == 3)
		{
			m_SceneTipCount = 0;
			return true;
		}
		return false;
	}

	public void Talk(string animation, int dialogueID)
	{
		m_Talk = true;
		m_CurDialogueID = dialogueID;
		// The flags are set before queuing; the generated ID returned here is what Update polls.
		m_CurGenID = DialogueMgr.Get().AddDialogue(20, dialogueID, false, 0, 0f, string.Empty, true, DialogueMgr.LocationType.None, false);
		// The talk clip is forced onto track 0 without looping.
		ForceChangeToState(animation, 0, false);
	}
}
