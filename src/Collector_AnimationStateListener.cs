/*
 * Reacts to the collector's Spine animation callbacks on this object and drives the boss fight
 * from them. When an animation finishes, HandleComplete picks the follow-up animation and sets
 * flags on Collector_Controller or Collector_Controller2. Timeline events in HandleEvent fire
 * shots and alarms, and add dialogue, effects, camera shakes and scene-object changes. HandleStart
 * and HandleEnd play and stop the sounds tied to animations. Each handler calls its base first,
 * then matches a name; a name that matches no case does nothing. m_Ctrl is cached in Start, so the
 * handlers that use it depend on Start having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class Collector_AnimationStateListener : AnimationStateListener
{
	/// <summary>
	/// Cached Collector_Controller on the same object, used by the handlers for the first fight
	/// stages (attack flags, Shoot, Alarm).
	/// </summary>
	private Collector_Controller m_Ctrl;

	protected override void Start()
	{
		base.Start();
		this.m_Ctrl = base.GetComponent<Collector_Controller>();
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);

		// Dispatches on the name of the animation currently on the completed track. Most cases
		// chain a finished one-shot into a follow-up animation on the same track.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
			case "collector_firsttimeengage1":
			{
				this.ChangeToState("collector_firsttimeengage1_stay", trackIndex, true);
				break;
			}
			case "collector_firsttimeengage2":
			{
				this.ChangeToState("collector_firsttimeengage2_stay", trackIndex, true);
				break;
			}
			case "collector_firsttimeengage9":
			{
				// Setting attack starts the controller's timer in Update, which calls Attack once
				// attackInterval has elapsed.
				this.m_Ctrl.attack = true;
				this.ChangeToState("collector_upstay", trackIndex, true);
				break;
			}
			case "collector_attack":
			case "collector_attack2":
			{
				// Clearing attackMove stops Update from tracking the player once this attack ends.
				// Setting attack again restarts the countdown to the next attack.
				this.m_Ctrl.attackMove = false;
				this.m_Ctrl.attack = true;
				this.ChangeToState("collector_upstay", trackIndex, true);
				break;
			}
			case "collector_attack4":
			{
				EffectMgr.Get().AddEffect(40001, new Vector3(211.8f, 2.25f, 0f));
				// Shifts the object by a fixed offset before attack4_2 is requested, so the next
				// animation starts from the moved position.
				base.transform.position += new Vector3(-27.7005f, -0.31245f, 0f);
				this.ChangeToState("collector_attack4_2", trackIndex, true);
				break;
			}
			case "collector_fallingdown":
			{
				this.ChangeToState("collector_awesomestay", trackIndex, true);
				// Flags the second-form controller to start once the fall animation has finished.
				base.GetComponent<Collector_Controller2>().startUp = true;
				break;
			}
			case "collector_awesomeattack_first":
			{
				// Only the first second-form attack also switches the controller into its Move
				// state. The later attacks below just return to walking.
				base.GetComponent<Collector_Controller2>().state = Collector_Controller2.CollectorState.Move;
				this.ChangeToState("collector_awesomewalk", trackIndex, true);
				break;
			}
			case "collector_awesomeattack":
			case "collector_awesomeattack2":
			case "collector_awesomeattack3":
			case "collector_awesomeattack_4":
			case "collector_awesomeattack5":
			{
				this.ChangeToState("collector_awesomewalk", trackIndex, true);
				break;
			}
			case "collector_awesomehit1":
			case "collector_awesomehit2":
			{
				Collector_Controller2 controller = base.GetComponent<Collector_Controller2>();
				// startUp is raised only when the controller is not in its Animator state. The
				// follow-up animation is requested either way.
				if (controller.state != Collector_Controller2.CollectorState.Animator)
				{
					controller.startUp = true;
				}
				this.ChangeToState("collector_awesomestay_up", trackIndex, true);
				break;
			}
			case "collector_awesomeattack_up":
			{
				base.GetComponent<Collector_Controller2>().attack = true;
				// Re-arms the second-form attack and clears hasShoot before returning to the
				// idle-up animation.
				base.GetComponent<Collector_Controller2>().hasShoot = false;
				this.ChangeToState("collector_awesomestay_up", trackIndex, true);
				break;
			}
			case "collector_fnl1":
			{
				this.ChangeToState("collector_fnl1_2", trackIndex, true);
				break;
			}
			case "collector_awesometalk4_up":
			case "collector_awesomeattack_swear":
			case "collector_awesomeblowoffwall2":
			{
				this.ChangeToState("collector_awesomestay_up", trackIndex, true);
				break;
			}
		}
	}

	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);

		// Dispatches on Spine timeline event names. S_ events only play sounds, and D_ events add
		// a dialogue line (one also starts Turnaround). A_ events drive gameplay and effects, and
		// some add dialogue.
		switch (e.Data.Name)
		{
			case "A_attack":
			{
				// Shoot reads the alarm at the current bullet index. So in each volley, the
				// A_attackwait events that spawn alarms must fire before the matching A_attack
				// events.
				this.m_Ctrl.Shoot();
				break;
			}
			case "A_attackwait":
			{
				this.m_Ctrl.Alarm();
				break;
			}
			case "A_collector_getturtle":
			{
				SceneController.Get().PlayAnimation(1, "ABI_turtlefall", false, true, 1f, 0);
				SceneController.Get().PlayAnimation(20, "jamie_turtlefall", false, true, 1f, 0);
				SceneController.Get().PlayAnimation(30, "goingdown", false, true, 1f, 0);
				// Characters 1 and 20 get their BoneFollower disabled and their rotation reset, so
				// they stop following a bone and play their new animations unrotated.
				SkeletonAnimation faller = SceneController.Get().GetSkeletonAnimationByID(1);
				faller.GetComponent<BoneFollower>().enabled = false;
				faller.transform.rotation = Quaternion.identity;
				faller = SceneController.Get().GetSkeletonAnimationByID(20);
				faller.GetComponent<BoneFollower>().enabled = false;
				faller.transform.rotation = Quaternion.identity;
				break;
			}
			case "A_collector_getturtle2":
			{
				Camera.main.GetComponent<CameraController>().StartShake(4f, 0.4f);
				// Stops the Animation component on the scene part found by this path.
				GameObject.Find("Scene_04/StaticObjects/Part0").GetComponent<Animation>().Stop();
				break;
			}
			case "A_collector_stage3attack":
			{
				// Snaps this object and the left obstacle to fixed positions for the third stage.
				base.transform.position = new Vector3(220.2005f, 0.7f, 0f);
				GameObject.Find("Scene_04/Obstacles/Part3/LeftObstacle").transform.position = new Vector3(216.5f, 5.75f, 0f);
				AudioController.Play("Collector_changeperiod2", base.transform.position, null);
				break;
			}
			case "D_collector_00005":
			{
				DialogueMgr.Get().AddDialogue(new Vector3(0f, 0.2f, 0f), 40084, false, 0, 0f, false);
				// Turnaround plays the surprised reactions one second after this line appears.
				base.StartCoroutine(this.Turnaround());
				break;
			}
			case "A_collector_00001":
			{
				// Lines A_collector_00001 to 00004 use the same call, anchored to bone6 and
				// differing only in the dialogue id.
				DialogueMgr.Get().AddDialogue(5, 40104, false, 0, 0f, "bone6", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_talk", base.transform.position, null);
				break;
			}
			case "A_collector_00002":
			{
				DialogueMgr.Get().AddDialogue(5, 40105, false, 0, 0f, "bone6", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_talk", base.transform.position, null);
				break;
			}
			case "A_collector_00003":
			{
				DialogueMgr.Get().AddDialogue(5, 40106, false, 0, 0f, "bone6", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_talk", base.transform.position, null);
				break;
			}
			case "A_collector_00004":
			{
				DialogueMgr.Get().AddDialogue(5, 40107, false, 0, 0f, "bone6", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_talk", base.transform.position, null);
				break;
			}
			case "A_collector_hitground":
			{
				Camera.main.GetComponent<CameraController>().StartShake(1f, 1f);
				EffectMgr.Get().AddEffect(40016, Vector3.zero);
				AudioController.Play("Collector_hitground", base.transform.position, null);
				break;
			}
			case "A_collector_startpipe":
			{
				SceneController.Get().PlayAnimation(35, "stay2", false, true, 1f, 0);
				SceneController.Get().PlayAnimation(29, "pipe_start", false, true, 1f, 0);
				EffectMgr.Get().AddEffect(40015, Vector3.zero);
				AudioController.Play("startsuck", SceneController.Get().GetCharacterByID(1).transform.position, null);
				break;
			}
			case "D_collector_00006":
			{
				DialogueMgr.Get().AddDialogue(5, 40108, false, 0, 0f, "bone6", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_talk", base.transform.position, null);
				break;
			}
			case "A_collector_awesomehit":
			{
				base.GetComponent<Collector_Controller2>().PlayHitAni();
				break;
			}
			case "D_collector_00008":
			{
				DialogueMgr.Get().AddDialogue(5, 40110, false, 0, 0f, "bone6", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_talk", base.transform.position, null);
				break;
			}
			case "A_collector_awesomeattack":
			{
				SceneController.Get().PlayAnimation(1, "ABI_ohitsbeautiful", false, true, 1f, 0);
				SceneController.Get().PlayAnimation(2, "DD_ohitsbeautiful", false, true, 1f, 0);
				SceneController.Get().PlayAnimation(36, "stop", false, true, 1f, 0);
				EffectMgr.Get().AddEffect(40008, Vector3.zero);
				GameObject.Find("Scene_04/StaticObjects/Part7/effect_scence04_end_light").SetActive(false);
				AudioController.Play("collector_scream", base.transform.position, null);
				GameObject.Find("Scene_04/DynamicObjects/Part6/laji_small04").GetComponent<Animation>().Play("collectbox");
				break;
			}
			case "A_collector_awesomewait":
			{
				base.GetComponent<Collector_Controller2>().Alarm();
				break;
			}
			case "A_collector_awesomeattack2":
			{
				// The spawn point is bone7's WorldX/WorldY added to this object's position and
				// raised one unit. The effect is added there before Shoot is called.
				Vector3 bulletAppearPos = this.transform.position + new Vector3(this.m_Animation.Skeleton.FindBone("bone7").WorldX, this.m_Animation.Skeleton.FindBone("bone7").WorldY + 1f, 0f);
				EffectMgr.Get().AddEffect(40019, bulletAppearPos);
				base.GetComponent<Collector_Controller2>().Shoot();
				break;
			}
			case "A_collector_realenter":
			{
				SkeletonAnimation realCollector = SceneController.Get().GetSkeletonAnimationByID(40);
				// Places character 40 at a fixed offset from this object before activating it and
				// starting its animation.
				realCollector.transform.position = base.transform.position + new Vector3(9.3938f, 1.0104f, -0.02f);
				realCollector.gameObject.SetActive(true);
				SceneController.Get().PlayAnimation(40, "realcollector_fnl1", false, true, 1f, 0);
				break;
			}
			case "S_collecotr_fall":
			{
				AudioController.Play("collector_dead", base.transform.position, null);
				break;
			}
			case "S_collector_scream":
			{
				AudioController.Play("collector_scream", base.transform.position, null);
				break;
			}
			case "S_collector_gobackontop":
			{
				AudioController.Play("collector_dead", base.transform.position, null);
				break;
			}
			case "D_collector_00009":
			{
				DialogueMgr.Get().AddDialogue(5, 40167, false, 0, 0f, "bone6", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_ask", base.transform.position, null);
				break;
			}
			case "D_collector_00010":
			{
				DialogueMgr.Get().AddDialogue(5, 40168, false, 0, 0f, "bone6", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_talk", base.transform.position, null);
				break;
			}
			case "D_collector_00011":
			{
				// Unlike the other collector lines, this one is anchored to bone12.
				DialogueMgr.Get().AddDialogue(5, 40169, false, 0, 0f, "bone12", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_talk", base.transform.position, null);
				break;
			}
			case "S_collector_evilscream":
			{
				AudioController.Play("collector_roar", base.transform.position, null);
				break;
			}
			case "S_collector_standing":
			{
				AudioController.Play("collector_move_top", base.transform.position, null);
				break;
			}
		}
	}

	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);

		// Dispatches on the animation that has just started on the track. Most cases only play a
		// sound at this object's position.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
			case "collector_turtlefall":
			{
				AudioController.Play("Collector_arm_appear", base.transform.position, null);
				break;
			}
			case "collector_attackabiinmarsh":
			{
				// Snaps to character 1's position first, so the sound plays at the new spot.
				base.transform.position = SceneController.Get().GetCharacterByID(1).transform.position;
				AudioController.Play("Collector_attackabiinmarsh", base.transform.position, null);
				break;
			}
			case "collector_attack4_3":
			{
				// Removes the laser spawned under EffectMgr, found by its clone name.
				EffectMgr.Get().transform.Find("Lazer(Clone)").GetComponent<LazerController>().DestroyLazer();
				break;
			}
			case "collector_attack01":
			{
				AudioController.Play("Collector_attack01", base.transform.position, null);
				break;
			}
			case "collector_attack02":
			{
				AudioController.Play("Collector_attack02", base.transform.position, null);
				break;
			}
			case "collector_attackabiinmarsh2":
			case "collector_attackabiinmarsh3":
			{
				AudioController.Play("Collector_attackabiinmarsh", base.transform.position, null);
				break;
			}
			case "collector_attackdd2":
			{
				AudioController.Play("Collector_attackdd2", base.transform.position, null);
				break;
			}
			case "collector_attackdd_fail":
			{
				AudioController.Play("Collector_attackdd_fail", base.transform.position, null);
				break;
			}
			case "collector_attackdd_sucess":
			{
				AudioController.Play("dd_hit_collector", base.transform.position, null);
				break;
			}
			case "collector_awesomehit":
			{
				AudioController.Play("Collector_awesomehit", base.transform.position, null);
				break;
			}
			case "collector_fallingdown":
			{
				AudioController.Play("collector_fallingdown", base.transform.position, null);
				break;
			}
			case "collector_suckemall":
			{
				AudioController.Play("collector_suckemall", base.transform.position, null);
				break;
			}
			case "collector_awesomestay_up":
			{
				AudioController.Play("collector_move_top", base.transform.position, null);
				break;
			}
			case "collector_awesomehit2":
			{
				AudioController.Play("hit_collectorface", base.transform.position, null);
				break;
			}
			case "collector_fnl5":
			{
				// Keeps x and y and sets z to -0.7.
				base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -0.7f);
				break;
			}
			case "collector_awesomeblowoffwall":
			{
				AudioController.Play("Collector_awesomeblowoffwall", base.transform.position, null);
				break;
			}
			case "collector_awesomewalk_up":
			case "collector_upwalk":
			{
				// Both upper walk animations share one looping sound. The check avoids starting a
				// second copy when one walk follows the other. This overload takes the transform
				// rather than a position, and HandleEnd stops the loop.
				if (!AudioController.IsPlaying("collector_walk_top_loop"))
				{
					AudioController.Play("collector_walk_top_loop", base.transform);
				}
				break;
			}
			case "collector_awesomeattack_first":
			{
				DialogueMgr.Get().AddDialogue(5, 40165, false, 0, 0f, "bone7", false, DialogueMgr.LocationType.None, false);
				AudioController.Play("Collector_talk", base.transform.position, null);
				break;
			}
			case "collector_firsttimeengage1":
			{
				AudioController.Play("Collector_appear", base.transform.position, null);
				break;
			}
			case "collector_firsttimeengage2":
			{
				AudioController.Play("Collector_climbdown1", base.transform.position, null);
				break;
			}
			case "collector_firsttimeengage3":
			{
				AudioController.Play("Collector_climbdown2", base.transform.position, null);
				break;
			}
			case "collector_firsttimeengage4":
			{
				AudioController.Play("Collector_scratching", base.transform.position, null);
				break;
			}
			case "collector_firsttimeengage5":
			{
				AudioController.Play("Collector_littlemovement", base.transform.position, null);
				AudioController.Play("Collector_handup", base.transform.position, null);
				break;
			}
			case "collector_attack4":
			{
				AudioController.Play("Collector_changeperiod1", base.transform.position, null);
				break;
			}
		}
	}

	protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
	{
		base.HandleEnd(state, trackIndex);

		// Stops sounds begun in HandleStart when their animation ends: the shared walk loop and
		// the attackdd2 sound.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
			case "collector_awesomewalk_up":
			case "collector_upwalk":
			{
				AudioController.Stop("collector_walk_top_loop");
				break;
			}
			case "collector_attackdd2":
			{
				AudioController.Stop("Collector_attackdd2");
				break;
			}
		}
	}

	/// <summary>
	/// Started by the D_collector_00005 event. Waits one second, then plays the surprised
	/// animations on characters 1 and 2.
	/// </summary>
	private IEnumerator Turnaround()
	{
		yield return new WaitForSeconds(1f);
		SceneController.Get().PlayAnimation(1, "ABI_surprised", false, true, 1f, 0);
		SceneController.Get().PlayAnimation(2, "DD_surprised", false, true, 1f, 0);
	}
}
