/*
 * Drives a Spine-animated character's gameplay from its animation callbacks, working through the
 * ABI_Character06 component on the same GameObject. Start callbacks mostly pick sounds, some
 * chosen by the ground under the character or by pickUpItemTriggerID. Complete and End callbacks
 * chain into follow-up states and hand control back. Timeline events do the physical work:
 * attaching items to the left_hand bone, throwing or dropping them, installing pipes, joining
 * pipes and moving puzzle objects. Update plays out motions that events or fields start (ladder
 * climbs along m_ClimbPointArray and a slide to its bottom point), plus a horizontal move, and
 * swaps the walking sound loop every 0.1 s by surface.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;

public sealed class ABI_AnimationStateListener06 : AnimationStateListener
{
	/// <summary>
	/// Cached in Awake and read or written by almost every handler (holdTinyObject,
	/// pickUpItemTriggerID, tinyObject, dontChangeState), so ABI_Character06 must sit on the same
	/// GameObject.
	/// </summary>
	private ABI_Character06 m_Cha;

	/// <summary>
	/// Set by the A_Abi_climbup event. While true, Update moves the character from point curFloor -
	/// 1 to point curFloor along climbUpCurve until m_Duration has passed.
	/// </summary>
	private bool m_ClimbUp;

	[HideInInspector]
	public bool m_ClimbDown;

	[HideInInspector]
	public bool m_ClimbDownSlide;

	/// <summary>
	/// Seconds since the current climb began. It is the input to the climb curve and is reset to 0
	/// by each climb event.
	/// </summary>
	private float m_CurTime;

	/// <summary>
	/// Time of the climb curve's last key. A climb ends on the first frame where m_CurTime exceeds
	/// it.
	/// </summary>
	private float m_Duration;

	/// <summary>
	/// Ladder name mapped to the ladder object's children in hierarchy order. Filled only by
	/// AddLadder.
	/// </summary>
	public Dictionary<string, List<Transform>> ladderDic;

	/// <summary>
	/// Curve value = fraction of the segment between two climb points covered at that time: 0 stays
	/// on the lower point, 1 reaches the upper one.
	/// </summary>
	public AnimationCurve climbUpCurve;

	/// <summary>
	/// Curve value = fraction of the way down from point curFloor + 1 toward point curFloor. Its
	/// last key's time sets how long the descent lasts.
	/// </summary>
	public AnimationCurve climbDownCurve;

	/// <summary>
	/// Index into m_ClimbPointArray of the point the current climb ends on. A climb up needs
	/// curFloor &gt;= 1, a climb down needs curFloor + 1 to be a valid index.
	/// </summary>
	public int curFloor;

	/// <summary>
	/// The climbUp1_1/1_2 completion compares it with curFloor: at curFloor == floorCount - 1 the
	/// top-of-ladder stay state starts.
	/// </summary>
	public int floorCount;

	/// <summary>
	/// Climb points with index 0 at the bottom. The slide ends once the character's y reaches point
	/// 0's y.
	/// </summary>
	public List<Transform> m_ClimbPointArray;

	public bool canLeaveLadder;

	/// <summary>
	/// While true, Update moves the character along x at m_ChangeXPerSecond until x passes
	/// m_TargetX. The stop test is x &gt; m_TargetX, so it only ends for movement toward +x.
	/// </summary>
	private bool m_ChangeX;

	private float m_ChangeXPerSecond;

	private float m_TargetX;

	/// <summary>
	/// Time accumulated for the throttled ground raycast in Update. The raycast runs once per 0.1 s
	/// of accumulated time.
	/// </summary>
	private float m_RaycastTime;

	/// <summary>
	/// Lazily cached by CheckRobotArmCondition, together with m_RobotIntro below, to avoid repeated
	/// scene lookups.
	/// </summary>
	private SkeletonAnimation m_RobotArmAni;

	private GameObject m_RobotIntro;

	/// <summary>
	/// Resets climb flags and floor and creates ladderDic. AddLadder depends on this having run,
	/// because ladderDic is only created here.
	/// </summary>
	private void Awake()
	{
		this.m_Cha = base.GetComponent<ABI_Character06>();
		this.m_ClimbUp = false;
		this.m_ClimbDown = false;
		this.m_ClimbDownSlide = false;
		this.canLeaveLadder = true;
		this.curFloor = 0;
		this.ladderDic = new Dictionary<string, List<Transform>>();
	}

	/// <summary>
	/// Registers a ladder by GameObject name, storing its children in hierarchy order. A missing
	/// object or one with no children adds nothing. Dictionary.Add throws ArgumentException if the
	/// same name is registered twice.
	/// </summary>
	public void AddLadder(string ladderName)
	{
		GameObject ladder = GameObject.Find(ladderName);
		if (ladder != null)
		{
			int childCount = ladder.transform.childCount;
			if (childCount > 0)
			{
				List<Transform> list = new List<Transform>();
				for (int i = 0; i < childCount; i++)
				{
					list.Add(ladder.transform.GetChild(i));
				}
				this.ladderDic.Add(ladderName, list);
			}
		}
	}

	/// <summary>
	/// Runs when an animation starts on a track. It reads the name of the track's current entry and
	/// plays the matching sound. A few cases also spawn an effect, move the character or hand off
	/// to another component. Names not listed do nothing beyond the base handler.
	/// </summary>
	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);
		// Assumes the track has a current entry. Every branch below is keyed on this animation
		// name.
		string assetName = state.GetCurrent(trackIndex).animation.Name;
		switch (assetName)
		{
		case "ABI_whaleshipseconddoor_interactive":
			AudioController.Play("ABI_whaleGate_open", base.transform.position, null);
			break;
		case "ABI_greetings":
			AudioController.Play("ABI_greetings", base.transform.position, null);
			break;
		case "ABI_jump1_1":
			AudioController.Play("ABI_jump1_1", base.transform.position, null);
			break;
		case "ABI_jump1_3":
			// The landing sound depends on what lies up to 0.5 units below the character. Sound1
			// is tested first, then Sound2, and sand is the fallback. Example: a collider only on
			// layer Sound2 gives ABI_jump_metal, and no hit at all gives ABI_jump_sand.
			if (Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask(new string[]
			{
				"Sound1"
			})))
			{
				AudioController.Play("ABI_jump1_3_box", base.transform.position, null);
			}
			else if (Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask(new string[]
			{
				"Sound2"
			})))
			{
				AudioController.Play("ABI_jump_metal", base.transform.position, null);
			}
			else
			{
				AudioController.Play("ABI_jump_sand", base.transform.position, null);
			}
			// A new copy of the character's jumpEffect prefab is spawned at its position each time
			// ABI_jump1_3 starts. It is not parented or destroyed here.
			GameObject jumpEffect = UnityEngine.Object.Instantiate<GameObject>(this.m_Cha.jumpEffect);
			jumpEffect.transform.position = this.m_Cha.transform.position;
			break;
		case "ABI_toohighwontjump":
			AudioController.Play("ABI_fear", base.transform.position, null);
			break;
		case "ABI_walk1":
			// isOnHead short-circuits the raycast, so standing on another character always uses
			// the metal walking loop. Update later swaps the loop if the surface changes mid-walk.
			if (this.m_Cha.isOnHead || Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask(new string[]
			{
				"Sound2"
			})))
			{
				AudioController.Play("ABI_move_metal", base.transform);
			}
			else
			{
				AudioController.Play("ABI_move", base.transform);
			}
			break;
		case "ABI_walk1_body4":
			AudioController.Play("ABI_move", base.transform);
			break;
		case "ABI_talk1":
		case "ABI_talk1_raise":
		case "ABI_talk2":
		case "ABI_talk3":
		case "ABI_seeshadow":
			AudioController.Play("ABI_talk", base.transform);
			break;
		case "ABI_talk4":
			AudioController.Play("ABI_ask", base.transform);
			break;
		case "ABI_talk5":
		case "ABI_talk5_raise":
			AudioController.Play("ABI_laugh", base.transform);
			break;
		case "ABI_talk6":
			AudioController.Play("ABI_depressed", base.transform);
			break;
		case "ABI_interactwithdd":
			AudioController.Play("interact", base.transform.position, null);
			break;
		case "ABI_thrownapkin":
			// Needs a NapkinListener somewhere under tinyObject. The napkin itself performs the
			// throw.
			this.m_Cha.tinyObject.GetComponentInChildren<NapkinListener>().ABIThrow();
			break;
		case "ABI_pickup":
		{
			// The pickup sound is chosen from the item being picked up. IDs 6407, 6408 and 6409
			// also tell that item's NapkinListener it has been grabbed. IDs not listed play
			// nothing here.
			int pickUpItemTriggerID = this.m_Cha.pickUpItemTriggerID;
			if (pickUpItemTriggerID == 6407 || pickUpItemTriggerID == 6408 || pickUpItemTriggerID == 6409)
			{
				NapkinListener napkin = SceneController.Get().GetSkeletonAnimationByID(this.m_Cha.pickUpItemTriggerID).GetComponent<NapkinListener>();
				napkin.GrabByABI();
				AudioController.Play("ABIPickUpTissue", base.transform.position, null);
			}
			else if (pickUpItemTriggerID == 6401)
			{
				AudioController.Play("ABIPickUpSaucer", base.transform.position, null);
			}
			else if (pickUpItemTriggerID == 6402)
			{
				AudioController.Play("ABIPickUpWineBottle", base.transform.position, null);
			}
			else if (pickUpItemTriggerID == 6403)
			{
				AudioController.Play("ABIPickUpCactus", base.transform.position, null);
			}
			else if (pickUpItemTriggerID == 6404)
			{
				AudioController.Play("ABIPickUpWineGlass", base.transform.position, null);
			}
			else if (pickUpItemTriggerID == 6405)
			{
				AudioController.Play("ABIPickUpSponge", base.transform.position, null);
			}
			else if (pickUpItemTriggerID == 6411)
			{
				AudioController.Play("ABIPickUpBurger", base.transform.position, null);
			}
			break;
		}
		case "ABI_pickup3":
			// Only ID 6413 has a sound for this animation. Any other ID is silent.
			switch (this.m_Cha.pickUpItemTriggerID)
			{
			case 6413:
				AudioController.Play("ABIPickUpRecipe", base.transform.position, null);
				break;
			}
			break;
		case "ABI_whaleshipfirstdoor_interactive":
			AudioController.Play("ABI_cantreachthedoor", base.transform.position, null);
			break;
		case "ABI_electricroom_throwtube":
			// Success needs the held pipe matched with its slot trigger, and that trigger's
			// connect object 1 present: 17 with 22, 18 with 21, 19 with 20. The A_Abi_throwtube
			// event tests the same condition, so the sound chosen here agrees with whether the
			// pipe is installed.
			if ((this.m_Cha.pickUpItemTriggerID == 17 && SceneController.Get().GetTriggerByID(22) && SceneController.Get().GetTriggerByID(22).GetConnetObjectByID(1)) || (this.m_Cha.pickUpItemTriggerID == 18 && SceneController.Get().GetTriggerByID(21) && SceneController.Get().GetTriggerByID(21).GetConnetObjectByID(1)) || (this.m_Cha.pickUpItemTriggerID == 19 && SceneController.Get().GetTriggerByID(20) && SceneController.Get().GetTriggerByID(20).GetConnetObjectByID(1)))
			{
				AudioController.Play("ABIInstallPipeSuccess", base.transform.position, null);
			}
			else
			{
				AudioController.Play("ABIInstallPipeFail", base.transform.position, null);
			}
			break;
		case "ABI_getthenapkin":
			AudioController.Play("ABITakeTissue", base.transform.position, null);
			break;
		case "ABI_getthecactus":
			AudioController.Play("ABITakeCactus", base.transform.position, null);
			break;
		case "ABI_getthesponge":
			AudioController.Play("ABITakeSponge", base.transform.position, null);
			break;
		case "ABI_memorymachine_jumpon":
		{
			// Depth is forced to z = 0.08 before the movie sound plays. x and y are kept.
			Vector3 position = base.transform.position;
			position.z = 0.08f;
			base.transform.position = position;
			AudioController.Play("ABISeeMovie", base.transform.position, null);
			break;
		}
		case "ABI_scare_security":
			AudioController.Play("ABI_fear", base.transform.position, null);
			break;
		}
	}

	/// <summary>
	/// Runs when an animation on a track finishes a loop or play-through. Most cases chain into the
	/// next state or give control back by clearing dontChangeState. Some also reposition the
	/// character or finish a pickup.
	/// </summary>
	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);
		string assetName = state.GetCurrent(trackIndex).animation.Name;
		string stateName;
		switch (assetName)
		{
		case "ABI_stay1":
		case "ABI_stay2":
		case "ABI_stay3":
		case "ABI_stay4":
			// Every time one of the four idle animations completes, a new idle is picked at
			// random, giving a varying idle loop.
			stateName = this.m_Cha.RandomIdleState();
			base.ForceChangeToState(stateName, trackIndex, false);
			break;
		case "ABI_jump1_1":
			// After the jump wind-up, the character is marked as jumping and as past jump stage
			// one, then moves to jumpState2.
			this.m_Cha.jump = true;
			this.m_Cha.SetFinishJumpState1(true);
			base.ChangeToState(this.m_Cha.jumpState2, trackIndex, false);
			break;
		case "ABI_climbUp1_3":
			this.m_Cha.ClimbLadder(false);
			base.ChangeToState(this.m_Cha.idleState[0], trackIndex, false);
			break;
		case "ABI_climbUp2_1":
		case "ABI_climbUp2_2":
			// Only at the bottom floor does this completion end the climb. The character leaves
			// the ladder, goes idle and has vertical input zeroed. Then every registered
			// interactive field, the shared field and the jump controls of characters 1 and 2
			// (when present) complete their hints. At any other floor nothing happens.
			if (this.curFloor == 0)
			{
				this.m_Cha.ClimbLadder(false);
				base.ChangeToState(this.m_Cha.idleState[0], trackIndex, false);
				InputController.Get().y = 0f;
				Dictionary<int, InteractiveFieldTest> interactiveFieldDic = SceneController.Get().GetInteractiveFieldDic();
				foreach (InteractiveFieldTest interactiveFieldTest in interactiveFieldDic.Values)
				{
					interactiveFieldTest.CompleteHint();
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
			}
			break;
		case "ABI_climbUp1_1":
		case "ABI_climbUp1_2":
			// Each rung completion plays a footstep. On the last floor it also switches to the top
			// stay state with the final flag set to true.
			if (this.curFloor == this.floorCount - 1)
			{
				base.ChangeToState("ABI_withlightbulb_hightest_stay", trackIndex, true);
			}
			AudioController.Play("ABI_footstep", base.transform.position, null);
			break;
		case "ABI_unableclimbup1_1":
			base.ChangeToState(this.m_Cha.unableWalk2, trackIndex, true);
			break;
		case "ABI_talk1":
		case "ABI_talk2":
		case "ABI_talk3":
		case "ABI_talk4":
		case "ABI_talk5":
			base.ChangeToState(this.m_Cha.idleState[0], trackIndex, false);
			break;
		case "ABI_switchcharacter":
			this.m_Cha.canControl = true;
			// Ends the character switch: control comes back and the base class's changeComplete
			// flag is raised.
			this.changeComplete = true;
			break;
		case "ABI_jump4":
			// The character is shifted 2.7942 units toward -x, and then ABI_stay1 starts.
			base.transform.position += new Vector3(-2.7942f, 0f, 0f);
			base.ChangeToState("ABI_stay1", trackIndex, false);
			break;
		case "ABI_interactwithdd":
			this.m_Cha.dontChangeState = false;
			// The character is moved 0.9 units in the direction it faces (+0.9 when not flipped,
			// -0.9 when flipped) and raised 3.08 units. Character 2 is then cast to DD_Character06
			// to turn on its head platform, so it must be of that type.
			base.transform.position += new Vector3(0.9f * ((!this.m_Cha.ani.skeleton.FlipX) ? 1 : -1), 3.08f, 0f);
			base.ChangeToState("ABI_stay1", trackIndex, false);
			(SceneController.Get().GetCharacterByID(2) as DD_Character06).SetHeadPlatform(true);
			break;
		case "ABI_interactwithdd2":
			this.m_Cha.dontChangeState = false;
			break;
		case "ABI_interactwithdd3":
			this.m_Cha.dontChangeState = false;
			break;
		case "ABI_unabletomove":
			this.m_Cha.dontChangeState = false;
			// Together with dontChangeState, this returns movement control after the blocked-move
			// animation.
			IOSMoveController.Get().CanMove(true);
			break;
		case "ABI_toohighwontjump":
			this.m_Cha.dontChangeState = false;
			IOSMoveController.Get().CanMove(true);
			break;
		case "ABI_stayup":
			base.ChangeToState("ABI_stay1", trackIndex, false);
			break;
		case "ABI_memoryscene_climbout3":
		{
			Transform abi = SceneController.Get().GetCharacterByID(1).transform;
			Vector3 position = abi.position;
			// Only y is set, to a fixed height. x and z stay where the climb-out animation left
			// the character.
			position.y = 45.74209f;
			abi.position = position;
			base.ForceChangeToState("ABI_stay1", trackIndex, false);
			break;
		}
		case "ABI_waitingforhelp2":
			base.ChangeToState("ABI_waitingforhelp3", trackIndex, false);
			break;
		case "ABI_getthecactus":
		case "ABI_getthesponge":
		case "ABI_getthenapkin":
			// A guard against a second pickup: A_Abi_pickup handles the same IDs, and whichever
			// runs first sets holdTinyObject, so the other does nothing.
			if (!this.m_Cha.holdTinyObject)
			{
				SceneTrigger itemTrigger = SceneController.Get().GetTriggerByID(this.m_Cha.pickUpItemTriggerID);
				int triggerID = this.m_Cha.pickUpItemTriggerID;
				// Only these five IDs are attached here. Any other pickUpItemTriggerID falls
				// through with nothing done.
				if (triggerID == 6403 || triggerID == 6405 || triggerID == 6407 || triggerID == 6408 || triggerID == 6409)
				{
					Transform parent = itemTrigger.transform.parent;
					// The item's parent object is moved under tinyObject. A BoneFollower is reused
					// or added so the item tracks the left_hand bone, mirrors with the skeleton's
					// flip and keeps its own rotation and z.
					parent.SetParent(this.m_Cha.tinyObject);
					BoneFollower boneFollower = parent.GetComponent<BoneFollower>();
					if (!boneFollower)
					{
						boneFollower = parent.gameObject.AddComponent<BoneFollower>();
					}
					boneFollower.SkeletonRenderer = this.m_Cha.ani;
					boneFollower.boneName = "left_hand";
					boneFollower.followBoneRotation = false;
					boneFollower.followZPosition = false;
					boneFollower.followFlip = true;
					boneFollower.flipX = this.m_Cha.ani.Skeleton.FlipX;
					// z = 0.01 puts the item a little in front of the character. The 6407-6409
					// branch below uses 0.02 instead.
					parent.localPosition = new Vector3(parent.localPosition.x, parent.localPosition.y, 0.01f);
					boneFollower.enabled = true;
					if (itemTrigger.triggerID == 6403)
					{
						boneFollower.offset = new Vector3(-0.2f, -0.2f, 0f);
					}
					else if (itemTrigger.triggerID == 6405)
					{
						// Sponge 6405 also has its own skeleton switched to a looping stay
						// animation.
						SceneController.Get().PlayAnimation(6405, "stay", true, true, 1f, 0);
						boneFollower.offset = new Vector3(-0.12f, 0f, 0f);
					}
					else if (itemTrigger.triggerID == 6407 || itemTrigger.triggerID == 6408 || itemTrigger.triggerID == 6409)
					{
						parent.localPosition = new Vector3(parent.localPosition.x, parent.localPosition.y, 0.02f);
					}
					// Made kinematic so physics does not pull the item away from the bone. The
					// item's interactive field is switched off and marked taken so it cannot be
					// offered again while held.
					itemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					this.m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(itemTrigger.triggerID, false);
					SceneController.Get().GetInteractiveFieldByID(itemTrigger.triggerID).hasTaken = true;
				}
			}
			break;
		case "ABI_whaleshipfirstdoor_seeDD":
		{
			// Re-enables state switching on the follower with skeleton ID 20. The D_Jamie_00001
			// event turns it off.
			JamieFollowController jamie = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
			jamie.canChangeState = true;
			break;
		}
		case "ABI_pushtheshipbutton3":
			// Stores the current main camera position on the character for use elsewhere.
			this.m_Cha.cameraPosRecord = global::UnityEngine.Camera.main.transform.position;
			break;
		case "ABI_memorymachine_jumpon":
			base.ChangeToState("ABI_memorymachine_stay", trackIndex, true);
			break;
		case "ABI_electricroom_pullDDout2":
		{
			// The bone's skeleton-space position is converted to world space through this
			// transform. y is then overwritten with 25.84 and z with -0.1, and the character is
			// placed there. ABI_stay1 starts on track 0 whatever trackIndex completed.
			Spine.Bone bone = base.GetAnimation().skeleton.FindBone("ABIbone");
			Vector3 bonePosition = base.transform.TransformPoint(new Vector3(bone.WorldX, bone.WorldY, 0f));
			bonePosition.z = -0.1f;
			bonePosition.y = 25.84f;
			base.transform.position = bonePosition;
			base.ChangeToState("ABI_stay1", 0, false);
			break;
		}
		}
	}

	/// <summary>
	/// Runs when an animation entry ends on a track. Ending ABI_jump1_3 clears jump preparation and
	/// returns to idle. Ending either walk animation stops both walking loops, since either one may
	/// be playing after Update's surface swap.
	/// </summary>
	protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
	{
		base.HandleEnd(state, trackIndex);
		string assetName = state.GetCurrent(trackIndex).animation.Name;
		if (assetName != null)
		{
			if (!(assetName == "ABI_jump1_3"))
			{
				if (assetName == "ABI_walk1" || assetName == "ABI_walk1_body4")
				{
					AudioController.Stop("ABI_move_metal");
					AudioController.Stop("ABI_move");
				}
			}
			else
			{
				this.m_Cha.SetPrepareJump(false);
				base.ChangeToState(this.m_Cha.idleState[0], trackIndex, false);
			}
		}
	}

	/// <summary>
	/// Runs for each event keyframe in the timeline of an animation on any track. The event name
	/// picks the gameplay action, timed to that frame of the animation.
	/// </summary>
	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);
		switch (e.Data.Name)
		{
		case "A_Abi_magnetized":
		{
			// The pipe drops its bone link and moves under Items. The character becomes a child of
			// the pipe, so it rides the pipe's tween. Four scene objects and the Radiobot are
			// tweened from where they are now to fixed points, some with fixed z rotations, while
			// skeletons 6314 and 6313 play hit and a looping random stay.
			GameObject memoryPipe = GameObject.Find("MemoryPipe");
			BoneFollower follower = memoryPipe.GetComponent<BoneFollower>();
			if (follower)
			{
				UnityEngine.Object.Destroy(follower);
			}
			this.m_Cha.holdTinyObject = false;
			memoryPipe.transform.parent = GameObject.Find("Scene/DynamicObjects/Items").transform;
			this.m_Cha.transform.parent = memoryPipe.transform;
			TweenPosition memoryPipeTween = memoryPipe.transform.GetComponent<TweenPosition>();
			memoryPipeTween.from = memoryPipe.transform.position;
			memoryPipeTween.to = new Vector3(104.291f, 56.09f, -0.1f);
			memoryPipeTween.PlayForward();
			TweenPosition object02Tween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/object02").transform.GetComponent<TweenPosition>();
			object02Tween.from = object02Tween.transform.position;
			object02Tween.to = new Vector3(104.583f, 56.366f, -0.1f);
			object02Tween.PlayForward();
			object02Tween.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -5.3f));
			TweenPosition object03Tween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/object03").transform.GetComponent<TweenPosition>();
			object03Tween.from = object03Tween.transform.position;
			object03Tween.to = new Vector3(104.722f, 56.525f, -0.1f);
			object03Tween.PlayForward();
			object03Tween.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -55f));
			TweenPosition object04Tween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/object04").transform.GetComponent<TweenPosition>();
			object04Tween.from = object04Tween.transform.position;
			object04Tween.to = new Vector3(104.649f, 56.568f, -0.1f);
			object04Tween.PlayForward();
			object04Tween.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -174.6f));
			TweenPosition keyTween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/MemorysceneKey").transform.GetComponent<TweenPosition>();
			keyTween.from = keyTween.transform.position;
			keyTween.to = new Vector3(104.669f, 56.339f, -0.1f);
			keyTween.PlayForward();
			SceneController.Get().PlayAnimation(6314, "hit", false, true, 1f, 0);
			TweenPosition radiobotTween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/Radiobot").transform.GetComponent<TweenPosition>();
			radiobotTween.from = radiobotTween.transform.position;
			radiobotTween.to = new Vector3(104.678f, 56.376f, -0.05f);
			radiobotTween.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 64.16f));
			radiobotTween.PlayForward();
			SceneController.Get().PlayAnimation(6313, "stay_random", true, true, 1f, 0);
			// Clears the ABIPickUp flag on the UI throw control.
			UIController.Instance.throwCtrl.ABIPickUp = false;
			break;
		}
		// All six moving objects are reparented under bone37 of skeleton 6301, so they move with
		// that skeleton's rescue animation. The character is still a child of MemoryPipe from the
		// magnetized event, so it moves along too.
		case "A_Abi_magnetized_stop":
		{
			TweenPosition object02Tween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/object02").transform.GetComponent<TweenPosition>();
			TweenPosition object03Tween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/object03").transform.GetComponent<TweenPosition>();
			TweenPosition object04Tween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/object04").transform.GetComponent<TweenPosition>();
			TweenPosition keyTween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/MemorysceneKey").transform.GetComponent<TweenPosition>();
			TweenPosition radiobotTween = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/Radiobot").transform.GetComponent<TweenPosition>();
			Transform bone37 = SceneController.Get().GetSkeletonAnimationByID(6301).transform.Find("SkeletonUtility-Root/root/bone/bone2/bone37");
			GameObject memoryPipe = GameObject.Find("MemoryPipe");
			memoryPipe.transform.parent = bone37;
			radiobotTween.transform.parent = bone37;
			keyTween.transform.parent = bone37;
			object04Tween.transform.parent = bone37;
			object03Tween.transform.parent = bone37;
			object02Tween.transform.parent = bone37;
			SceneController.Get().PlayAnimation(2, "DD_rescueABI3", false, true, 1f, 0);
			SceneController.Get().PlayAnimation(6301, "rescueABI3", false, true, 1f, 0);
			break;
		}
		case "A_Abi_throwtube":
		{
			// The pipe being thrown is taken from pickUpItemTriggerID. Its parent object moves
			// under the scene object named Pipeline plus the trigger ID (e.g. Pipeline17), leaves
			// the hand bone and gets physics back.
			SceneTrigger pipeTrigger = SceneController.Get().GetTriggerByID(this.m_Cha.pickUpItemTriggerID);
			Transform pipeline = GameObject.Find("Pipeline" + pipeTrigger.triggerID).transform;
			pipeTrigger.transform.parent.SetParent(pipeline);
			pipeTrigger.GetComponentInParent<BoneFollower>().enabled = false;
			Rigidbody body = pipeTrigger.GetComponentInParent<Rigidbody>();
			body.isKinematic = false;
			this.m_Cha.holdTinyObject = false;
			// The same pipe-to-slot pairing as the throwtube start sound (17 with 22, 18 with 21,
			// 19 with 20) decides whether the pipe is installed.
			if ((this.m_Cha.pickUpItemTriggerID == 17 && SceneController.Get().GetTriggerByID(22) && SceneController.Get().GetTriggerByID(22).GetConnetObjectByID(1)) || (this.m_Cha.pickUpItemTriggerID == 18 && SceneController.Get().GetTriggerByID(21) && SceneController.Get().GetTriggerByID(21).GetConnetObjectByID(1)) || (this.m_Cha.pickUpItemTriggerID == 19 && SceneController.Get().GetTriggerByID(20) && SceneController.Get().GetTriggerByID(20).GetConnetObjectByID(1)))
			{
				// The pipe is drawn at sorting order 4, above its pipeline content at 3. It is
				// snapped to the slot's Installed local position and recorded as installed, with a
				// fixed 4.75 degree tilt.
				pipeTrigger.transform.parent.GetComponent<SpriteRenderer>().sortingOrder = 4;
				Transform pipelineContent = GameObject.Find("Puzzles/Puzzle-2/Interactions/Pipeline" + pipeTrigger.triggerID).transform.Find("Content");
				for (int i = 0; i < pipelineContent.childCount; i++)
				{
					pipelineContent.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 3;
				}
				pipeTrigger.transform.parent.localPosition = pipeline.Find("Installed").transform.localPosition;
				this.m_Cha.InstallPipeline(this.m_Cha.pickUpItemTriggerID);
				pipeTrigger.transform.parent.rotation = Quaternion.Euler(0f, 0f, 4.75f);
				if (this.m_Cha.pickUpItemTriggerID == 17)
				{
					// Each installed pipe switches off three interactive fields tied to it.
					SceneController.Get().SetInteractiveFieldByID(16, false);
					SceneController.Get().SetInteractiveFieldByID(21, false);
					SceneController.Get().SetInteractiveFieldByID(22, false);
				}
				else if (this.m_Cha.pickUpItemTriggerID == 18)
				{
					SceneController.Get().SetInteractiveFieldByID(17, false);
					SceneController.Get().SetInteractiveFieldByID(20, false);
					SceneController.Get().SetInteractiveFieldByID(23, false);
				}
				else if (this.m_Cha.pickUpItemTriggerID == 19)
				{
					SceneController.Get().SetInteractiveFieldByID(18, false);
					SceneController.Get().SetInteractiveFieldByID(19, false);
					SceneController.Get().SetInteractiveFieldByID(24, false);
				}
				// Once pipes 17, 18 and 19 all report complete, field 6205 and trigger 6208 are
				// enabled and the room switch object is activated.
				if (this.m_Cha.CheckPipelineComplete(17) && this.m_Cha.CheckPipelineComplete(18) && this.m_Cha.CheckPipelineComplete(19))
				{
					SceneController.Get().SetInteractiveFieldByID(6205, true);
					SceneController.Get().SetTriggerByID(6208, true);
					GameObject.Find("Puzzles/Puzzle-2/Interactions").transform.Find("ElectricRoomSwitch").gameObject.SetActive(true);
				}
			}
			else
			{
				// A pipe thrown into the wrong slot is only straightened and left to fall under
				// physics.
				pipeTrigger.transform.parent.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
			break;
		}
		case "A_Abi_pickup":
			// The pickup is ignored while something is already held. The item comes from
			// pickUpItemTriggerID, and the cases differ in bone rotation following, depth, offsets
			// and sound.
			if (!this.m_Cha.holdTinyObject)
			{
				SceneTrigger itemTrigger = SceneController.Get().GetTriggerByID(this.m_Cha.pickUpItemTriggerID);
				switch (this.m_Cha.pickUpItemTriggerID)
				{
				// The door bar follows the hand bone's rotation, unlike most items, and sits at z
				// = 0.015.
				case 6102:
				{
					Transform doorBar = itemTrigger.transform.parent;
					doorBar.SetParent(this.m_Cha.tinyObject);
					BoneFollower boneFollower = doorBar.GetComponent<BoneFollower>();
					if (!boneFollower)
					{
						boneFollower = doorBar.gameObject.AddComponent<BoneFollower>();
					}
					boneFollower.SkeletonRenderer = this.m_Cha.ani;
					boneFollower.boneName = "left_hand";
					boneFollower.followBoneRotation = true;
					boneFollower.followZPosition = false;
					boneFollower.followFlip = true;
					boneFollower.flipX = this.m_Cha.ani.Skeleton.FlipX;
					doorBar.localPosition = new Vector3(doorBar.localPosition.x, doorBar.localPosition.y, 0.015f);
					boneFollower.enabled = true;
					itemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					this.m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(6102, false);
					SceneController.Get().GetInteractiveFieldByID(6102).hasTaken = true;
					AudioController.Play("ABI_pickup_doorbar", base.transform.position, null);
					break;
				}
				// Item 32 is attached like the door bar but at z = 0.01 and with the generic
				// pickup sound.
				case 32:
				{
					Transform item = itemTrigger.transform.parent;
					item.SetParent(this.m_Cha.tinyObject);
					BoneFollower boneFollower2 = item.GetComponent<BoneFollower>();
					if (!boneFollower2)
					{
						boneFollower2 = item.gameObject.AddComponent<BoneFollower>();
					}
					boneFollower2.SkeletonRenderer = this.m_Cha.ani;
					boneFollower2.boneName = "left_hand";
					boneFollower2.followBoneRotation = true;
					boneFollower2.followZPosition = false;
					boneFollower2.followFlip = true;
					boneFollower2.flipX = this.m_Cha.ani.Skeleton.FlipX;
					item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, 0.01f);
					boneFollower2.enabled = true;
					itemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					this.m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(32, false);
					SceneController.Get().GetInteractiveFieldByID(32).hasTaken = true;
					AudioController.Play("ABI_pickup", base.transform.position, null);
					break;
				}
				case 6301:
				{
					// The box keeps a zero initial rotation and does not follow the bone's
					// rotation.
					Transform box = itemTrigger.transform.parent;
					box.SetParent(this.m_Cha.tinyObject);
					BoneFollower boneFollower = box.GetComponent<BoneFollower>();
					if (!boneFollower)
					{
						boneFollower = box.gameObject.AddComponent<BoneFollower>();
					}
					boneFollower.SkeletonRenderer = this.m_Cha.ani;
					boneFollower.boneName = "left_hand";
					boneFollower.followBoneRotation = false;
					boneFollower.followZPosition = false;
					boneFollower.followFlip = true;
					boneFollower.flipX = this.m_Cha.ani.Skeleton.FlipX;
					boneFollower.initRotation = Vector3.zero;
					box.localPosition = new Vector3(box.localPosition.x, box.localPosition.y, 0.01f);
					boneFollower.enabled = true;
					itemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					this.m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(itemTrigger.triggerID, false);
					SceneController.Get().GetInteractiveFieldByID(itemTrigger.triggerID).hasTaken = true;
					AudioController.Play("ABIPickUpBox", base.transform.position, null);
					break;
				}
				case 6303:
				{
					// The first pickup of either pipe, 6303 or 6304, queues dialogue 63023 and
					// plays the pull sound. hasPickedShortPipe then blocks repeats.
					if (!this.m_Cha.hasPickedShortPipe)
					{
						DialogueMgr.Get().AddDialogue(1, 63023, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
						AudioController.Play("ABIPullSteelPipe", base.transform.position, null);
					}
					this.m_Cha.hasPickedShortPipe = true;
					// When tinyObject already has a child, nothing is reparented.
					// pickUpItemTriggerID becomes 6304 and that field is switched off and marked
					// taken. A_Abi_throw with 6303 in hand later joins the pipes because of this
					// ID.
					if (this.m_Cha.tinyObject.childCount > 0)
					{
						this.m_Cha.pickUpItemTriggerID = 6304;
						this.m_Cha.holdTinyObject = true;
						SceneController.Get().SetInteractiveFieldByID(6304, false);
						SceneController.Get().GetInteractiveFieldByID(6304).hasTaken = true;
						AudioController.Play("ABI_pickup_doorbar", base.transform.position, null);
					}
					else
					{
						Transform pipe = itemTrigger.transform.parent;
						pipe.SetParent(this.m_Cha.tinyObject);
						BoneFollower boneFollower = pipe.GetComponent<BoneFollower>();
						if (!boneFollower)
						{
							boneFollower = pipe.gameObject.AddComponent<BoneFollower>();
						}
						boneFollower.SkeletonRenderer = this.m_Cha.ani;
						boneFollower.boneName = "left_hand";
						boneFollower.followBoneRotation = true;
						boneFollower.followZPosition = false;
						boneFollower.followFlip = true;
						boneFollower.flipX = this.m_Cha.ani.Skeleton.FlipX;
						// This pipe follows bone rotation and is raised 0.5 units above the hand.
						boneFollower.offset = new Vector3(0f, 0.5f, 0f);
						pipe.localPosition = new Vector3(pipe.localPosition.x, pipe.localPosition.y, 0.01f);
						boneFollower.enabled = true;
						itemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
						this.m_Cha.holdTinyObject = true;
						SceneController.Get().SetInteractiveFieldByID(itemTrigger.triggerID, false);
						SceneController.Get().GetInteractiveFieldByID(itemTrigger.triggerID).hasTaken = true;
						AudioController.Play("ABI_pickup_doorbar", base.transform.position, null);
					}
					break;
				}
				case 6304:
				{
					Transform pipe = itemTrigger.transform.parent;
					// Unlike 6303, a repeat pickup of this pipe plays the door bar pickup sound.
					if (!this.m_Cha.hasPickedShortPipe)
					{
						DialogueMgr.Get().AddDialogue(1, 63023, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
						AudioController.Play("ABIPullSteelPipe", base.transform.position, null);
					}
					else
					{
						AudioController.Play("ABI_pickup_doorbar", base.transform.position, null);
					}
					this.m_Cha.hasPickedShortPipe = true;
					pipe.SetParent(this.m_Cha.tinyObject);
					BoneFollower boneFollower = pipe.GetComponent<BoneFollower>();
					if (!boneFollower)
					{
						boneFollower = pipe.gameObject.AddComponent<BoneFollower>();
					}
					boneFollower.SkeletonRenderer = this.m_Cha.ani;
					boneFollower.boneName = "left_hand";
					boneFollower.followBoneRotation = false;
					boneFollower.followZPosition = false;
					boneFollower.followFlip = true;
					boneFollower.offset = new Vector3(-0.2f, 0.4f, 0f);
					boneFollower.flipX = this.m_Cha.ani.Skeleton.FlipX;
					// Starts at 60 degrees about z and, with followBoneRotation off, keeps that
					// angle while carried.
					boneFollower.initRotation = new Vector3(0f, 0f, 60f);
					pipe.localPosition = new Vector3(pipe.localPosition.x, pipe.localPosition.y, 0.01f);
					boneFollower.enabled = true;
					itemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					this.m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(itemTrigger.triggerID, false);
					SceneController.Get().GetInteractiveFieldByID(itemTrigger.triggerID).hasTaken = true;
					break;
				}
				case 6401:
				case 6402:
				case 6403:
				case 6404:
				case 6405:
				case 6407:
				case 6408:
				case 6409:
				case 6411:
				case 6413:
				case 6702:
				case 6703:
				case 6704:
				{
					// These small items share one attachment setup at z = 0.02. Only the branch
					// matching the ID then runs, setting an offset or a sound and any extra
					// action.
					Transform item = itemTrigger.transform.parent;
					item.SetParent(this.m_Cha.tinyObject);
					BoneFollower boneFollower = item.GetComponent<BoneFollower>();
					if (!boneFollower)
					{
						boneFollower = item.gameObject.AddComponent<BoneFollower>();
					}
					boneFollower.SkeletonRenderer = this.m_Cha.ani;
					boneFollower.boneName = "left_hand";
					boneFollower.followBoneRotation = false;
					boneFollower.followZPosition = false;
					boneFollower.followFlip = true;
					boneFollower.flipX = this.m_Cha.ani.Skeleton.FlipX;
					boneFollower.initRotation = Vector3.zero;
					item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, 0.02f);
					boneFollower.enabled = true;
					if (itemTrigger.triggerID == 6402)
					{
						boneFollower.offset = new Vector3(-0.25f, 0.2f, 0f);
					}
					else if (itemTrigger.triggerID == 6403)
					{
						boneFollower.offset = new Vector3(-0.2f, -0.2f, 0f);
					}
					else if (itemTrigger.triggerID == 6404)
					{
						boneFollower.offset = new Vector3(0f, 0.2f, 0f);
					}
					else if (itemTrigger.triggerID == 6405)
					{
						boneFollower.offset = new Vector3(-0.12f, 0f, 0f);
					}
					else if (itemTrigger.triggerID == 6413)
					{
						boneFollower.offset = new Vector3(-0.1f, 0.2f, 0f);
						// Picking up the recipe enables the receipt dialogue behaviour tree, but
						// only when that object exists and is active.
						GameObject dialogReceipt = GameObject.Find("Scene/Puzzles/Puzzle-4/Behaviours/TriggerDialogReceipt");
						if (dialogReceipt != null && dialogReceipt.activeSelf)
						{
							dialogReceipt.GetComponent<BehaviorTree>().EnableBehavior();
						}
					}
					else if (itemTrigger.triggerID == 6407 || itemTrigger.triggerID == 6408 || itemTrigger.triggerID == 6409)
					{
						item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, 0.02f);
					}
					else if (itemTrigger.triggerID == 6702)
					{
						AudioController.Play("ABIPickUpHat", base.transform.position, null);
						// The hat's dialogue steps through task flags: first pickup shows 65009
						// and sets 67021, second shows 65010 and sets 67022, and every later
						// pickup shows 65011.
						if (!SceneController.Get().GetTaskComplete(67021))
						{
							DialogueMgr.Get().AddDialogue(1, 65009, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
							SceneController.Get().SetTaskComplete(67021, true);
						}
						else if (!SceneController.Get().GetTaskComplete(67022))
						{
							DialogueMgr.Get().AddDialogue(1, 65010, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
							SceneController.Get().SetTaskComplete(67022, true);
						}
						else
						{
							DialogueMgr.Get().AddDialogue(1, 65011, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
						}
					}
					else if (itemTrigger.triggerID == 6703)
					{
						AudioController.Play("ABIPickUpKey", base.transform.position, null);
					}
					else if (itemTrigger.triggerID == 6704)
					{
						AudioController.Play("ABIPickUpCard", base.transform.position, null);
					}
					else if (itemTrigger.triggerID != 6411 && itemTrigger.triggerID != 6401)
					{
						AudioController.Play("ABI_pickup", base.transform.position, null);
					}
					// The same release from physics and field bookkeeping as the other pickups:
					// kinematic body, holdTinyObject set, field off and marked taken.
					itemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					this.m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(itemTrigger.triggerID, false);
					SceneController.Get().GetInteractiveFieldByID(itemTrigger.triggerID).hasTaken = true;
					break;
				}
				}
			}
			break;
		case "A_Abi_throw":
			// Acts only while something is held, and works on the first SceneTrigger found under
			// tinyObject.
			if (this.m_Cha.holdTinyObject)
			{
				SceneTrigger componentInChildren = this.m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				// The door bar is released into Items with a horizontal push of 50 in the facing
				// direction (+50 when not flipped, -50 when flipped) and a torque of 100 about z.
				// Its field is offered again.
				if (componentInChildren.triggerID == 6102)
				{
					componentInChildren.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					componentInChildren.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody body = componentInChildren.GetComponentInParent<Rigidbody>();
					body.isKinematic = false;
					body.AddForce(new Vector3((float)((!this.m_Cha.ani.Skeleton.FlipX) ? 50 : -50), 0f, 0f));
					body.AddTorque(Vector3.forward * 100f);
					this.m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(6102, true);
					SceneController.Get().GetInteractiveFieldByID(6102).hasTaken = false;
					AudioController.Play("ABI_throw_doorbar", base.transform.position, null);
				}
				// This is a separate if rather than an else-if, so after the 6102 case the
				// remaining tests still run on the same trigger.
				if (componentInChildren.triggerID == 32)
				{
					componentInChildren.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					componentInChildren.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody body = componentInChildren.GetComponentInParent<Rigidbody>();
					body.isKinematic = false;
					body.AddForce(new Vector3((float)((!this.m_Cha.ani.Skeleton.FlipX) ? 50 : -50), 0f, 0f));
					body.AddTorque(Vector3.forward * 100f);
					this.m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(32, true);
					SceneController.Get().GetInteractiveFieldByID(32).hasTaken = false;
				}
				else if (componentInChildren.triggerID == 17 || componentInChildren.triggerID == 18 || componentInChildren.triggerID == 19)
				{
					componentInChildren.transform.parent.SetParent(GameObject.Find("Pipeline" + componentInChildren.triggerID).transform);
					componentInChildren.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody body = componentInChildren.GetComponentInParent<Rigidbody>();
					body.isKinematic = false;
					this.m_Cha.holdTinyObject = false;
					AudioController.Play("ABIInstallPipeFail", base.transform.position, null);
				}
				else if (componentInChildren.triggerID == 6303)
				{
					// When the other pipe, 6304, was registered by the 6303 pickup, the held pipe
					// is welded to it. The held pipe's bone link and body are destroyed and its
					// collider disabled. It is then placed under the other pipe, mirrored with x
					// scale -1, offset to (1.5, 0.17) and given the same rotation.
					if (this.m_Cha.pickUpItemTriggerID == 6304)
					{
						SceneTrigger otherPipe = SceneController.Get().GetTriggerByID(this.m_Cha.pickUpItemTriggerID);
						BoneFollower follower = componentInChildren.GetComponentInParent<BoneFollower>();
						UnityEngine.Object.Destroy(follower);
						Rigidbody body = componentInChildren.GetComponentInParent<Rigidbody>();
						UnityEngine.Object.Destroy(body);
						BoxCollider boxCollider = componentInChildren.GetComponentInParent<BoxCollider>();
						boxCollider.enabled = false;
						componentInChildren.transform.parent.SetParent(otherPipe.transform.parent);
						componentInChildren.transform.parent.localScale = new Vector3(-1f, 1f, 1f);
						componentInChildren.transform.parent.localPosition = new Vector3(1.5f, 0.17f, 0f);
						componentInChildren.transform.parent.eulerAngles = otherPipe.transform.parent.eulerAngles;
						AudioController.Play("TheaterPipeConnect", base.transform.position, null);
					}
					else
					{
						// Without the other pipe, 6303 is simply thrown into Items with a push of
						// 50 and offered for pickup again.
						componentInChildren.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
						componentInChildren.GetComponentInParent<BoneFollower>().enabled = false;
						Rigidbody body = componentInChildren.GetComponentInParent<Rigidbody>();
						body.isKinematic = false;
						body.AddForce(new Vector3((float)((!this.m_Cha.ani.Skeleton.FlipX) ? 50 : -50), 0f, 0f));
						SceneController.Get().SetInteractiveFieldByID(componentInChildren.triggerID, true);
						SceneController.Get().GetInteractiveFieldByID(componentInChildren.triggerID).hasTaken = false;
					}
					this.m_Cha.holdTinyObject = false;
				}
				else if (componentInChildren.triggerID == 6304)
				{
					// The same join as above with the roles swapped: pipe 6303 is attached under
					// the held 6304 with the same mirror, offset and rotation copy.
					if (this.m_Cha.pickUpItemTriggerID == 6303)
					{
						SceneTrigger otherPipe = SceneController.Get().GetTriggerByID(this.m_Cha.pickUpItemTriggerID);
						BoneFollower follower = otherPipe.GetComponentInParent<BoneFollower>();
						if (follower)
						{
							UnityEngine.Object.Destroy(follower);
						}
						Rigidbody body = otherPipe.GetComponentInParent<Rigidbody>();
						UnityEngine.Object.Destroy(body);
						BoxCollider boxCollider = otherPipe.GetComponentInParent<BoxCollider>();
						boxCollider.enabled = false;
						otherPipe.transform.parent.SetParent(componentInChildren.transform.parent);
						otherPipe.transform.parent.localScale = new Vector3(-1f, 1f, 1f);
						otherPipe.transform.parent.localPosition = new Vector3(1.5f, 0.17f, 0f);
						otherPipe.transform.parent.eulerAngles = componentInChildren.transform.parent.eulerAngles;
						SceneController.Get().SetInteractiveFieldByID(this.m_Cha.pickUpItemTriggerID, false);
						SceneController.Get().GetInteractiveFieldByID(componentInChildren.triggerID).hasTaken = false;
						AudioController.Play("TheaterPipeConnect", base.transform.position, null);
					}
					else
					{
						componentInChildren.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
						componentInChildren.GetComponentInParent<BoneFollower>().enabled = false;
						Rigidbody body = componentInChildren.GetComponentInParent<Rigidbody>();
						body.isKinematic = false;
						body.useGravity = true;
						body.AddForce(new Vector3((float)((!this.m_Cha.ani.Skeleton.FlipX) ? 50 : -50), 0f, 0f));
						this.m_Cha.holdTinyObject = false;
						SceneController.Get().SetInteractiveFieldByID(componentInChildren.triggerID, true);
						SceneController.Get().GetInteractiveFieldByID(componentInChildren.triggerID).hasTaken = false;
					}
					this.m_Cha.holdTinyObject = false;
				}
				else if (componentInChildren.triggerID == 6401 || componentInChildren.triggerID == 6402 || componentInChildren.triggerID == 6404 || componentInChildren.triggerID == 6403 || componentInChildren.triggerID == 6405 || componentInChildren.triggerID == 6411)
				{
					componentInChildren.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					GameObject.Destroy(componentInChildren.transform.parent.GetComponent<BoneFollower>());
					Rigidbody body = componentInChildren.GetComponentInParent<Rigidbody>();
					body.isKinematic = false;
					body.AddForce(new Vector3((float)((!this.m_Cha.ani.Skeleton.FlipX) ? 30 : -30), 0f, 0f));
					this.m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(componentInChildren.triggerID, true);
					SceneController.Get().GetInteractiveFieldByID(componentInChildren.triggerID).hasTaken = false;
				}
				else if (componentInChildren.triggerID == 6702 || componentInChildren.triggerID == 6703 || componentInChildren.triggerID == 6704)
				{
					componentInChildren.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					componentInChildren.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody body = componentInChildren.GetComponentInParent<Rigidbody>();
					body.isKinematic = false;
					body.AddForce(new Vector3((float)((!this.m_Cha.ani.Skeleton.FlipX) ? 50 : -50), 0f, 0f));
					this.m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(componentInChildren.triggerID, true);
					SceneController.Get().GetInteractiveFieldByID(componentInChildren.triggerID).hasTaken = false;
				}
			}
			break;
		case "A_Abi_putdown":
			// Putting down only handles the box 6301 and the recipe 6413. Any other held item
			// stays in hand.
			if (this.m_Cha.holdTinyObject)
			{
				SceneTrigger componentInChildren2 = this.m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				Transform heldItem = componentInChildren2.transform.parent;
				if (componentInChildren2.triggerID == 6301)
				{
					heldItem.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					// z is reset to 0 so the box returns to the item plane before it gets a push
					// of 50.
					heldItem.localPosition = new Vector3(heldItem.localPosition.x, heldItem.localPosition.y, 0f);
					componentInChildren2.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody body = componentInChildren2.GetComponentInParent<Rigidbody>();
					body.isKinematic = false;
					body.AddForce(new Vector3((float)((!this.m_Cha.ani.Skeleton.FlipX) ? 50 : -50), 0f, 0f));
					this.m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(6301, true);
					SceneController.Get().GetInteractiveFieldByID(6301).hasTaken = false;
					AudioController.Play("ABIThrowBox", base.transform.position, null);
				}
				else if (componentInChildren2.triggerID == 6413)
				{
					componentInChildren2.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					GameObject.Destroy(componentInChildren2.transform.parent.GetComponent<BoneFollower>());
					Rigidbody body = componentInChildren2.GetComponentInParent<Rigidbody>();
					body.isKinematic = false;
					body.AddForce(new Vector3((float)((!this.m_Cha.ani.Skeleton.FlipX) ? 30 : -30), 0f, 0f));
					this.m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(componentInChildren2.triggerID, true);
					SceneController.Get().GetInteractiveFieldByID(componentInChildren2.triggerID).hasTaken = false;
				}
			}
			break;
		case "A_Abi_whaleshipseconddoor":
		{
			// The door bar is detached from the hand, placed in Items and made kinematic, so it
			// stays where the door animation leaves it instead of falling.
			this.m_Cha.holdTinyObject = false;
			SceneTrigger doorBarTrigger = SceneController.Get().GetTriggerByID(6102);
			Transform doorBar = doorBarTrigger.transform.parent;
			UnityEngine.Object.Destroy(doorBar.GetComponent<BoneFollower>());
			doorBar.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
			doorBar.GetComponent<Rigidbody>().isKinematic = true;
			break;
		}
		case "A_Abi_climbup":
			this.m_ClimbUp = true;
			// Starts the climb-up motion in Update. The duration is the time of the curve's last
			// key, so the curve needs at least one key. Example: a last key at 0.5 s makes Update
			// interpolate for about 0.5 s and then snap to the upper point.
			this.m_CurTime = 0f;
			this.m_Duration = this.climbUpCurve[this.climbUpCurve.length - 1].time;
			break;
		case "A_Abi_climbdown":
			this.m_ClimbDown = true;
			this.m_CurTime = 0f;
			this.m_Duration = this.climbDownCurve[this.climbDownCurve.length - 1].time;
			break;
		case "A_Abi_pushbuttons":
			// Trigger 4 is checked before trigger 37, so at most one button animation plays. The
			// click sound plays either way.
			if (SceneController.Get().GetTriggerByID(4) && SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(1))
			{
				SceneController.Get().PlayAnimation(9, "push", false, true, 1f, 0);
			}
			else if (SceneController.Get().GetTriggerByID(37) && SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(1))
			{
				SceneController.Get().PlayAnimation(16, "happyrobothome_click", false, true, 1f, 0);
			}
			AudioController.Play("abi_button", base.transform.position, null);
			break;
		case "S_Abi_climbdown1":
			AudioController.Play("ABI_footstep", base.transform.position, null);
			break;
		case "S_Abi_happy":
			AudioController.Play("ABI_laugh", base.transform.position, null);
			break;
		case "A_Abi_hide":
			break;
		case "D_Jamie_00001":
		{
			// Stops automatic state changes on the follower with skeleton ID 20 and loops its talk
			// animation. Dialogue 61004 is anchored to its bone5 at the left top. The
			// ABI_whaleshipfirstdoor_seeDD completion turns state changes back on.
			JamieFollowController jamie = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
			jamie.canChangeState = false;
			SceneController.Get().PlayAnimation(20, "jamie_flytalk3", true, false, 1f, 0);
			DialogueMgr.Get().AddDialogue(20, 61004, false, 0, 0f, "bone5", false, DialogueMgr.LocationType.LeftTop, true);
			break;
		}
		case "S_Abi_landing":
			AudioController.Play("ABI_jump_sand", base.transform.position, null);
			break;
		case "A_Abi_hideobject":
			// Hides only the first child of tinyObject. The item stays attached and is not
			// released.
			if (this.m_Cha.tinyObject.childCount > 0)
			{
				this.m_Cha.tinyObject.GetChild(0).gameObject.SetActive(false);
			}
			break;
		}
	}

	/// <summary>
	/// Runs every frame and plays out the motions that events and fields start: climb up, climb
	/// down, slide down and horizontal move. It then updates walking audio on a 0.1 s timer.
	/// </summary>
	private void Update()
	{
		if (this.m_ClimbUp)
		{
			// Position = lower point + curve(t) × (upper − lower). Example: lower (0, 0, 0), upper
			// (0, 2, 0), curve value 0.25 gives (0, 0.5, 0). Time is added after this, so the
			// first frame uses t = 0.
			this.m_Cha.transform.position = this.m_ClimbPointArray[this.curFloor - 1].position + this.climbUpCurve.Evaluate(this.m_CurTime) * (this.m_ClimbPointArray[this.curFloor].position - this.m_ClimbPointArray[this.curFloor - 1].position);
			this.m_CurTime += Time.deltaTime;
			if (this.m_CurTime > this.m_Duration)
			{
				// Snaps to the exact point so the climb ends on it whatever value the curve has at
				// its end.
				this.m_Cha.transform.position = this.m_ClimbPointArray[this.curFloor].position;
				this.m_ClimbUp = false;
			}
		}
		if (this.m_ClimbDown)
		{
			// Position = upper point − curve(t) × (upper − lower), with upper at curFloor + 1.
			// Example: upper (0, 2, 0), lower (0, 0, 0), curve value 0.75 gives (0, 0.5, 0).
			this.m_Cha.transform.position = this.m_ClimbPointArray[this.curFloor + 1].position - this.climbDownCurve.Evaluate(this.m_CurTime) * (this.m_ClimbPointArray[this.curFloor + 1].position - this.m_ClimbPointArray[this.curFloor].position);
			this.m_CurTime += Time.deltaTime;
			if (this.m_CurTime > this.m_Duration)
			{
				this.m_Cha.transform.position = this.m_ClimbPointArray[this.curFloor].position;
				this.m_ClimbDown = false;
			}
		}
		if (this.m_ClimbDownSlide)
		{
			// The direction is recomputed each frame, so the slide heads straight for point 0 at 3
			// units per second. It stops once y reaches point 0's y, then leaves the ladder, goes
			// to ABI_stay1 on track 0 and resets curFloor to 0.
			Vector3 normalized = (this.m_ClimbPointArray[0].position - this.m_Cha.transform.position).normalized;
			this.m_Cha.transform.position += normalized * Time.deltaTime * 3f;
			if (this.m_Cha.transform.position.y <= this.m_ClimbPointArray[0].position.y)
			{
				this.m_Cha.transform.position = this.m_ClimbPointArray[0].position;
				this.m_ClimbDownSlide = false;
				this.m_Cha.ClimbLadder(false);
				base.ChangeToState("ABI_stay1", 0, false);
				this.curFloor = 0;
			}
		}
		if (this.m_ChangeX)
		{
			// Moves by m_ChangeXPerSecond × deltaTime per frame. Overshooting m_TargetX is clamped
			// back to it before the stay state begins.
			this.m_Cha.transform.position += new Vector3(this.m_ChangeXPerSecond * Time.deltaTime, 0f, 0f);
			if (this.m_Cha.transform.position.x > this.m_TargetX)
			{
				this.m_Cha.transform.position = new Vector3(this.m_TargetX, this.m_Cha.transform.position.y, this.m_Cha.transform.position.z);
				base.ChangeToState("ABI_stay1", 0, false);
				this.m_ChangeX = false;
			}
		}
		this.m_RaycastTime += Time.deltaTime;
		// Subtracting 0.1 keeps any leftover time, so the check averages ten times a second.
		// Example: 0.13 accumulated fires once and leaves 0.03.
		if (this.m_RaycastTime > 0.1f)
		{
			this.m_RaycastTime -= 0.1f;
			// While walking, the loop is swapped when the surface changes. Over Sound2 the plain
			// loop fades out in 0.1 s and the metal loop starts. Off Sound2 the metal loop is
			// swapped back for the plain one.
			if (this.curState == "ABI_walk1" && Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask(new string[]
			{
				"Sound2"
			})))
			{
				if (!AudioController.IsPlaying("ABI_move_metal"))
				{
					AudioController.Stop("ABI_move", 0.1f);
					AudioController.Play("ABI_move_metal", this.m_Cha.transform);
				}
			}
			else if (this.curState == "ABI_walk1" && AudioController.IsPlaying("ABI_move_metal"))
			{
				AudioController.Stop("ABI_move_metal", 0.1f);
				AudioController.Play("ABI_move", this.m_Cha.transform);
			}
		}
	}

	/// <summary>
	/// Shows the Intro_2 object only while the arm skeleton with ID 102 plays "working" on track 0
	/// and its bone8 rotation is strictly between 122 and 155 degrees. Example: 130 shows it, while
	/// 155 or 160 hides it. Both references are looked up once and cached.
	/// </summary>
	private void CheckRobotArmCondition()
	{
		if (this.m_RobotArmAni == null)
		{
			this.m_RobotArmAni = SceneController.Get().GetSkeletonAnimationByID(102);
		}
		if (this.m_RobotIntro == null)
		{
			this.m_RobotIntro = GameObject.Find("Scene/Introductions/IOS/Door").transform.Find("Intro_2").gameObject;
		}
		// If the arm skeleton cannot be found, the intro object's active state is left untouched.
		if (this.m_RobotArmAni == null)
		{
			return;
		}
		Spine.Bone bone = this.m_RobotArmAni.skeleton.FindBone("bone8");
		Spine.TrackEntry current = this.m_RobotArmAni.state.GetCurrent(0);
		bool value = current != null && current.animation.name == "working" && (bone.rotation > 122f && bone.rotation < 155f);
		this.m_RobotIntro.SetActive(value);
	}
}
