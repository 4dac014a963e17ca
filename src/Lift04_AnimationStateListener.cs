/*
 * Runs a three-floor elevator using Spine callbacks, with a hint loop in Update while the player
 * waits. When jump0 starts, DD is parented to the Plate child, an obstacle collider is enabled and
 * tips begin; jump1 stops them. Each jump0, jump1 or jump2 completion sets curLiftFloor to 1, 2 or
 * 3 and completes every pending interaction and jump hint. The tip loop shares m_CurTime,
 * hasTipOnce and m_DialogueGenID with Update.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using WellFired.Shared;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Karma.Spine.Unity.Examples;

public sealed class Lift04_AnimationStateListener:AnimationStateListener
{
	public int curLiftFloor;

	/// <summary>
	/// Seconds of waiting before each tip; m_CurTime is compared against it.
	/// </summary>
	public float tipsInterval;

	private bool hasTipOnce;

	private bool m_StartTips;

	private float m_CurTime;

	/// <summary>
	/// -1 means nothing is pending. Otherwise it holds the generated ID of the first tip, and
	/// Update does nothing else until that line completes.
	/// </summary>
	private int m_DialogueGenID = -1;

	private void Update()
	{
		if (m_DialogueGenID != -1)
		{
			if (DialogueMgr.Get().DialogueCompleteByGenID(m_DialogueGenID))
			{
				m_DialogueGenID = -1;
				DialogueMgr.Get().AddDialogue(1, 40075, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
			}
			return;
		}
		// The timer runs only while tips are on and trigger 11 reports connected object 1. If
		// either check fails, the timer keeps its value instead of resetting.
		if (m_StartTips && SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(1))
		{
			m_CurTime += Time.deltaTime;
			if (m_CurTime > tipsInterval)
			{
				m_CurTime = 0f;
				// The first tip plays 40074 for speaker 20, followed by 40075 for speaker 1 once
				// it ends. Each later tip plays only 40075.
				if (hasTipOnce)
				{
					DialogueMgr.Get().AddDialogue(1, 40075, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
				}
				else
				{
					hasTipOnce = true;
					m_DialogueGenID = DialogueMgr.Get().AddDialogue(20, 40074, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
				}
			}
		}
	}

	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);

		string animationName = state.GetCurrent(trackIndex).animation.Name;
		switch (animationName)
		{
		case "jump0":
		{
			DD_Character04 dD_Character = SceneController.Get().GetCharacterByID(2) as DD_Character04;
			dD_Character.transform.SetParent(transform.Find("Plate"));
			// DD now moves with the Plate transform and stops following.
			dD_Character.canFollow = false;
			GameObject.Find("Scene_04/Obstacles/Part2/DDObstacle").GetComponent<BoxCollider>().enabled = true;
			m_StartTips = true;
			AudioController.Play("dd_jump_elevator", transform.position);
			break;
		}
		case "jump1":
			m_StartTips = false;
			break;
		case "interact_ABI1":
		case "interact_ABI2":
		case "interact_ABI3":
		case "interact_ABI4":
			AudioController.Play("abi_stick", transform.position);
			break;
		// Clears ABI's abijumpVoice flag and plays the drop sound.
		case "junp3":
			(SceneController.Get().GetCharacterByID(1) as ABI_Character04).abijumpVoice = false;
			AudioController.Play("elevator_dropdown", transform.position);
			break;
		}
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);

		string animationName = state.GetCurrent(trackIndex).animation.Name;
		switch (animationName)
		{
		case "jump0":
		{
			// Clears DD's follow target and sets the idle clip.
			SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
			SceneController.Get().PlayAnimation(2, "DD_stay", false, true, 1f, 0);
			curLiftFloor = 1;
			// The jump1 and jump2 cases repeat this block. It completes every InteractiveFieldTest
			// in the scene dictionary, the shared InteractiveEachOtherField, and both characters'
			// jump controllers, each passing Unity's null check first.
			Dictionary<int, InteractiveFieldTest> interactiveFieldDic = SceneController.Get().GetInteractiveFieldDic();
			foreach (InteractiveFieldTest current in interactiveFieldDic.Values)
			{
				current.CompleteHint();
			}
			if (InteractiveEachOtherField.Get())
			{
				InteractiveEachOtherField.Get().CompleteHint();
			}
			if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
			{
				SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
			}
			if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
			{
				SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
			}
			break;
		}
		case "jump1":
		{
			// Second floor reached.
			curLiftFloor = 2;
			Dictionary<int, InteractiveFieldTest> interactiveFieldDic2 = SceneController.Get().GetInteractiveFieldDic();
			foreach (InteractiveFieldTest current2 in interactiveFieldDic2.Values)
			{
				current2.CompleteHint();
			}
			if (InteractiveEachOtherField.Get())
			{
				InteractiveEachOtherField.Get().CompleteHint();
			}
			if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
			{
				SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
			}
			if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
			{
				SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
			}
			break;
		}
		case "jump2":
		{
			// Third floor reached.
			curLiftFloor = 3;
			Dictionary<int, InteractiveFieldTest> interactiveFieldDic3 = SceneController.Get().GetInteractiveFieldDic();
			foreach (InteractiveFieldTest current3 in interactiveFieldDic3.Values)
			{
				current3.CompleteHint();
			}
			if (InteractiveEachOtherField.Get())
			{
				InteractiveEachOtherField.Get().CompleteHint();
			}
			if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
			{
				SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
			}
			if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
			{
				SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
			}
			break;
		}
		}
	}
}
