/*
 * Drives one character's scene behaviour from its Spine animation callbacks, using the
 * ABI_Character03 on the same GameObject as shared state. HandleStart plays sounds and scene
 * effects when an animation begins. HandleComplete chains into the next animation and updates
 * character, scene and save flags. HandleEnd closes jumps and stops the walking sound. HandleEvent
 * reacts to keyed events by attaching or releasing held objects through BoneFollower, starting
 * dialogue, UI tweens and ladder moves, which Update then plays out frame by frame along
 * m_ClimbPointArray at index curFloor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

/// <summary>
/// Every override calls its base handler first, then switches on the name of the animation or
/// event, so names not listed fall through with only the base behaviour.
/// </summary>
public sealed class ABI_AnimationStateListener03 : AnimationStateListener
{
	/// <summary>
	/// Cached in Awake and read by every handler without a null check, so an ABI_Character03 has to
	/// sit on the same GameObject.
	/// </summary>
	private ABI_Character03 m_Cha;
	/// <summary>
	/// Set by the A_Abi_climbup event and cleared by Update once m_CurTime passes m_Duration. While
	/// it is set, Update overwrites the character position every frame.
	/// </summary>
	private bool m_ClimbUp;
	/// <summary>
	/// Set by the A_Abi_climbdown event and cleared by Update at the end of the down curve. It is
	/// public, so other code can also read or set it.
	/// </summary>
	[HideInInspector]
	public bool m_ClimbDown;
	/// <summary>
	/// Nothing in this class sets this flag. While it is true, Update slides the character toward
	/// m_ClimbPointArray[0], then clears it and resets curFloor to 0.
	/// </summary>
	[HideInInspector]
	public bool m_ClimbDownSlide;
	/// <summary>
	/// Seconds elapsed in the current climb. The up and down climbs share this field, and each
	/// climb event resets it to zero.
	/// </summary>
	private float m_CurTime;
	/// <summary>
	/// Length of the current climb, taken from the time of the last key of the curve that started
	/// it.
	/// </summary>
	private float m_Duration;
	/// <summary>
	/// Filled in Awake. Keys 0 to 3 exist only for objects named Ladder0 to Ladder3 that were found
	/// and have children. Each value lists those children in sibling order.
	/// </summary>
	public Dictionary<int, List<Transform>> ladderDic;
	/// <summary>
	/// Evaluated at m_CurTime to give the fraction of the segment already covered. Its last key's
	/// time is the climb duration, so a curve from (0,0) to (0.6,1) makes a 0.6 second climb.
	/// </summary>
	public AnimationCurve climbUpCurve;
	public AnimationCurve climbDownCurve;

	/// <summary>
	/// Index into m_ClimbPointArray. Climbing up moves from curFloor-1 to curFloor, so it must be
	/// at least 1 then. Climbing down moves from curFloor+1 to curFloor, so curFloor+1 must be a
	/// valid index.
	/// </summary>
	public int curFloor;
	/// <summary>
	/// Compared with curFloor when a climbUp1 animation completes: curFloor == floorCount - 1
	/// counts as the top rung.
	/// </summary>
	public int floorCount;
	/// <summary>
	/// Ordered world points of the ladder in use, bottom first, because the slide in Update targets
	/// element 0 as the ground.
	/// </summary>
	public List<Transform> m_ClimbPointArray;

	/// <summary>
	/// Reset to true in Awake and each time a climbUp2 animation completes.
	/// </summary>
	public bool canLeaveLadder;

	/// <summary>
	/// Resets the climb flags, sets curFloor to ground level and builds ladderDic from the scene.
	/// </summary>
	private void Awake()
	{
		m_Cha = GetComponent<ABI_Character03>();
		m_ClimbUp = false;
		m_ClimbDown = false;
		m_ClimbDownSlide = false;
		canLeaveLadder = true;
		curFloor = 0;
		
		ladderDic = new Dictionary<int, List<Transform>>();
		// Probes the fixed names Ladder0 to Ladder3. GameObject.Find only returns active objects,
		// so an inactive or missing ladder simply leaves its key absent.
		for (int i = 0; i < 4; i++)
		{
			GameObject ladder = GameObject.Find("Ladder" + i);
			if (ladder != null)
			{
				int childCount = ladder.transform.childCount;
				// A ladder with no children gets no key, so a lookup on ladderDic needs
				// ContainsKey or TryGetValue.
				if (childCount > 0)
				{
					List<Transform> posList = new List<Transform>();
					for (int j = 0; j < childCount; j++)
					{
						posList.Add(ladder.transform.GetChild(j));
					}
					
					ladderDic.Add(i, posList);
				}
			}
		}
	}

	/// <summary>
	/// Fires when an animation starts on a track. It reads the name from the current track entry
	/// and mostly starts one-shot sounds.
	/// </summary>
	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);

		switch (state.GetCurrent(trackIndex).Animation.Name)
		{
			// Passes effect IDs 30002 and 30003 to EffectMgr, parenting the second to a named
			// obstacle point. It also turns on the alarm object, raises the light to 1.2, hides a
			// static object and plays a spark sound at a fixed world position. Each lookup is by
			// hierarchy path, so renaming any of those objects breaks this branch.
			case "ABI_destroy_05":
				EffectMgr.Get().AddEffect(30002, Vector3.zero);
				EffectMgr.Get().AddEffect(30003, Vector3.zero, GameObject.Find("Scene_03/DynamicObjects/Part2/Lifter/Obstacles/lab02Point13").transform);
				GameObject.Find("Scene_03/Lights/lab02").transform.Find("alarm").gameObject.SetActive(true);	
				GameObject.Find("Scene_03/Lights/lab02/Light").GetComponent<Light>().intensity = 1.2f;
				GameObject.Find("Scene_03/StaticObjects/Part1/sence03_shiyanshi_common").SetActive(false);
				AudioController.Play("machine_electricspark", new Vector3(124.0f, 12.9f, -1.0f), null);
				break;

			case "ABI_playfishtank":
				AudioController.Play("abi_play_fishtank", transform.position);
				break;

			case "ABI_jump1_1":
				AudioController.Play("ABI_jump1_1",transform.position);
				break;

			// Chooses the landing sound from the ground up to 0.5 units below the character. Layer
			// Sound1 is tested first and wins if both layers are hit. Only Sound2 also spawns
			// m_Cha.jumpEffect at the character's position.
			case "ABI_jump1_3":
				if (Physics.Raycast(transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound1")))
				{
					AudioController.Play("ABI_jump1_3_box", transform.position);
				}
				else if (Physics.Raycast(transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
				{
					AudioController.Play("ABI_jump_sand", transform.position);
					GameObject jE = (GameObject)Instantiate(m_Cha.jumpEffect);
					jE.transform.position = m_Cha.transform.position;
				}
				else
				{
					AudioController.Play("ABI_jump1_3",transform.position);
				}
				break;

			// This sound is attached to the transform, so it follows the character. HandleEnd
			// stops it when ABI_walk1 ends.
			case "ABI_walk1":
				AudioController.Play("ABI_move",transform);
				break;
			
			case "ABI_talk1":
			case "ABI_talk1_raise":
			case "ABI_talk2":
			case "ABI_talk3":
				AudioController.Play("ABI_talk",transform);
				break;

			case "ABI_talk4":
			case "ABI_talk_suspicious":
				AudioController.Play("ABI_ask",transform);
				break;

			case "ABI_talk5":
			case "ABI_talk5_raise":
				AudioController.Play("ABI_laugh",transform);
				break;

			case "ABI_talk6":
				AudioController.Play("ABI_depressed",transform);
				break;

			case "ABI_interactwithdd":
				AudioController.Play("interact",transform.position);
				break;

			// Only the item whose trigger ID is 36 gets a start sound. Other pickups get their
			// sound from the A_Abi_pickup event.
			case "ABI_pickup":
				if (m_Cha.pickUpItemTriggerID == 36)
				{
					AudioController.Play("abi_pickup_card",transform.position);
				}
				break;

			case "ABI_readmail":
				AudioController.Play("ABI_readmail", transform.position);
				break;

			case "ABI_readmail3":
				AudioController.Play("ABI_readmail3", transform.position);
				break;

		}
	}

	/// <summary>
	/// Fires each time an animation reaches its end, including every loop pass. Most branches pick
	/// the follow-up animation on the same track or release locks set elsewhere.
	/// </summary>
	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);

		switch (state.GetCurrent(trackIndex).Animation.Name)
		{
		// Idles re-pick on every completion, so they keep cycling. While a tiny object is held,
		// ABI_stay1 is the only idle used. Otherwise the character's RandomIdleState chooses one.
		case "ABI_stay1":
		case "ABI_stay2":
		case "ABI_stay3":
		case "ABI_stay4":
			if (m_Cha.holdTinyObject)
			{
				ForceChangeToState("ABI_stay1", trackIndex, false);
			}
			else
			{
				string idleName = m_Cha.RandomIdleState();
				ForceChangeToState(idleName, trackIndex, false);
			}	
			break;

		// The first jump phase hands over to the character-chosen m_Cha.jumpState2. ABI_jump2_1
		// below always continues with ABI_jump2_2.
		case "ABI_jump1_1":
			m_Cha.jump = true;
			m_Cha.SetFinishJumpState1(true);
			ChangeToState(m_Cha.jumpState2, trackIndex, false);
			break;
			
		case "ABI_jump2_1":
			m_Cha.jump = true;
			m_Cha.SetFinishJumpState1(true);
			ChangeToState("ABI_jump2_2", trackIndex, false);
			break;

		case "ABI_climbUp1_3":
			m_Cha.ClimbLadder(false);
			ChangeToState(m_Cha.idleState[0], trackIndex, false);
			break;

		// Only at ground level (curFloor 0) does the character leave the ladder, go idle with
		// vertical input zeroed, and close the hints on every interactive field, the shared
		// InteractiveEachOtherField and the jump controllers of characters 1 and 2. canLeaveLadder
		// is set again on any floor.
		case "ABI_climbUp2_1":
		case "ABI_climbUp2_2":
			if(curFloor==0)
			{
				m_Cha.ClimbLadder(false);
				ChangeToState(m_Cha.idleState[0], trackIndex, false);
				InputController.Get().y = 0.0f;
				
				Dictionary<int, InteractiveFieldTest> interactiveFieldDic = SceneController.Get().GetInteractiveFieldDic();
				foreach(InteractiveFieldTest temp in interactiveFieldDic.Values)
				{
					temp.CompleteHint();
				}

				if (InteractiveEachOtherField.Get())
				{
					InteractiveEachOtherField.Get().CompleteHint();
				}

				// Unity's bool conversion skips the hint when character 1, or its jumpCtrl,
				// doesn't exist.
				if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
				{
					SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
				}
				
				if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
				{
					SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
				}
			}
			canLeaveLadder  = true;
			break;

		// With floorCount 3, reaching curFloor 2 switches to the looping top-rung idle. The
		// footstep sound plays on every completion regardless of floor.
		case "ABI_climbUp1_1":
		case "ABI_climbUp1_2":
			if(curFloor==floorCount - 1)
			{
				ChangeToState("ABI_withlightbulb_hightest_stay", trackIndex, true);
			}
			AudioController.Play("ABI_footstep", transform.position);
			break;

		case "ABI_unableclimbup1_1":
			ChangeToState(m_Cha.unableWalk2, trackIndex, true);
			break;

		case "ABI_talk1":
		case "ABI_talk2":
		case "ABI_talk3":
		case "ABI_talk4":
		case "ABI_talk5":
			ChangeToState(m_Cha.idleState[0], trackIndex, false);
			break;

		// Gives control back to the character and sets the inherited changeComplete flag.
		case "ABI_switchcharacter":
			m_Cha.canControl = true;
			changeComplete = true;
			break;

		// The offset is added to the current position and the rotation is absolute, so the pose is
		// applied once per completion of this animation.
		case "ABI_chapter03fall":
			m_Cha.transform.position += new Vector3(-0.4215f, -10.1664f, 0f);
			m_Cha.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -33.92f));
			ChangeToState(m_Cha.idleState[0], trackIndex, false);
			break;

		// The x offset follows facing: with FlipX set it becomes -0.90495, otherwise +0.90495. The
		// cast assumes character 2 is a DD_Character03 and turns on its head platform.
		case "ABI_interactwithdd":
			m_Cha.dontChangeState = false;
			m_Cha.transform.position += new Vector3(0.90495f * (m_Cha.ani.Skeleton.FlipX ? -1 : 1), 3.089925f, 0f);
			ChangeToState("ABI_stay1", trackIndex, false);
			(SceneController.Get().GetCharacterByID(2) as DD_Character03).SetHeadPlatform(true);
			break;

		case "ABI_interactwithdd2":
			m_Cha.dontChangeState = false;
			break;

		case "ABI_talk_suspicious":
		case "ABI_suspicious2":
			ChangeToState("ABI_stay1", trackIndex, false);
			break;

		// Acts only while trigger 39 has connected object 1. Going up (direction true) lowers
		// camera damping to 0.2, then plays elevator animation 3 from floor 1 or 4 from floor 2.
		// Going down from floor 2 plays animation 2. Any other floor re-enables fields 214 and 215
		// instead. Vertical input is zeroed in all these cases.
		case "ABI_elevatorbutton":
			if (SceneController.Get ().GetTriggerByID (39).GetConnetObjectByID (1))
			{
				if (ElevatorController.Instance.direction)
				{
					Camera.main.GetComponent<CameraController>().damping = 0.2f;
					if (ElevatorController.Instance.curFloor == 1)
					{	
						ElevatorController.Instance.PlayAnimation (3);
					}
					else if (ElevatorController.Instance.curFloor == 2)
					{
						ElevatorController.Instance.PlayAnimation(4);
					}
					else 
					{
						SceneController.Get().SetInteractiveFieldByID(214, true);
						SceneController.Get().SetInteractiveFieldByID(215, true);
					}
				}
				else
				{	
					if (ElevatorController.Instance.curFloor == 2)
					{
						ElevatorController.Instance.PlayAnimation(2);
					}
					else 
					{
						SceneController.Get().SetInteractiveFieldByID(214, true);
						SceneController.Get().SetInteractiveFieldByID(215, true);
					}
				}
				InputController.Get().y = 0f;
			}
			break;

		// Shifts the character by a fixed offset and unlocks its rotation. The sequence then runs
		// tube3 and returns to ABI_stay1.
		case "ABI_comeoutoftube2":
			m_Cha.transform.position += new Vector3(6.7028f, -0.2366f, 0);
			m_Cha.lockRotation = false;
			ChangeToState("ABI_comeoutoftube3", trackIndex, false);
			break;

		case "ABI_comeoutoftube3":
			ChangeToState("ABI_stay1", trackIndex, false);
			break;

		// Hides the first child of the held-object holder. GetChild(0) requires the holder to have
		// a child at this point.
		case "ABI_putdown3":
			m_Cha.tinyObject.GetChild(0).gameObject.SetActive(false);
			break;

		// Only trigger IDs 67 and 83 chain to another animation after a pickup. Other IDs leave
		// the current animation as is.
		case "ABI_pickup":
			switch(m_Cha.pickUpItemTriggerID)
			{
				case 67:
					m_Cha.transform.position += new Vector3(-2.0303f, 0f, 0f);
					ChangeToState("ABI_withbear", trackIndex, false);
					break;

				case 83:
					ChangeToState("ABI_readmail2_2", trackIndex, true);
					break;
			}
			break;

		// Together with the -2.0303 shift when the pickup completes, this leaves a net x change of
		// -0.174. It also faces the character the other way and queues dialogue 30103.
		case "ABI_withbear":
			m_Cha.transform.position += new Vector3(1.8563f, 0f, 0f);
			m_Cha.ani.Skeleton.FlipX = true;
			ChangeToState("ABI_stay12", trackIndex, false);
			DialogueMgr.Get().AddDialogue(1, 30103, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
			AudioController.Play("ABI_talk", m_Cha.transform.position);
			break;

		// Adds a BoneFollower to the character itself so it rides the named bone of skeleton 22.
		// It also hides skeleton 24.
		case "ABI_enterturtle2":
			BoneFollower w = m_Cha.gameObject.AddComponent<BoneFollower>();
			w.boneName = "abiddonturtle";
			w.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(22);
			w.followZPosition = false;
			SceneController.Get().GetSkeletonAnimationByID(24).gameObject.SetActive(false);
			ChangeToState("ABI_stay1", trackIndex, false);
			break;

		// Together with ABI_toohighwontjump below, this releases the dontChangeState lock and
		// re-enables movement through IOSMoveController.
		case "ABI_unabletomove":
			m_Cha.dontChangeState = false;
			IOSMoveController.Get().CanMove(true);
			break;

		// Stores save point 5 in PlayerPrefs and writes it to disk at once.
		case "ABI_destroy_09":
			m_Cha.transform.position += new Vector3(0.196f, 0f, 0f);
			ChangeToState("ABI_stay1", trackIndex, false);
			PlayerPrefs.SetInt("SavePoint", 5);
			PlayerPrefs.Save();
			break;

		// Restarts the same idle through ForceChangeToState, so ABI_stay8 repeats until something
		// else changes the state.
		case "ABI_stay8":
			ForceChangeToState("ABI_stay8", trackIndex, false);
			break;  

		case "ABI_toohighwontjump":
			m_Cha.dontChangeState = false;
			IOSMoveController.Get().CanMove(true);
			break;

		case "ABI_stay12":
			ChangeToState("ABI_stay1", trackIndex, false);
			break;

		// Plays drop on skeleton 50 and the legacy Animation clip on skeleton 20. It also starts
		// GravitySimu on the parents of triggers 44, 45, 46, 90, 91 and 92, the same objects the
		// pickup event can later attach.
		case "ABI_comeoutoftube":
			SceneController.Get().PlayAnimation(50, "drop", false);
			SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<Animation>().Play("jamieFallDown");
			SceneController.Get().GetTriggerByID(44).transform.parent.GetComponent<GravitySimu>().start = true;
			SceneController.Get().GetTriggerByID(45).transform.parent.GetComponent<GravitySimu>().start = true;
			SceneController.Get().GetTriggerByID(46).transform.parent.GetComponent<GravitySimu>().start = true;
			SceneController.Get().GetTriggerByID(90).transform.parent.GetComponent<GravitySimu>().start = true;
			SceneController.Get().GetTriggerByID(91).transform.parent.GetComponent<GravitySimu>().start = true;
			SceneController.Get().GetTriggerByID(92).transform.parent.GetComponent<GravitySimu>().start = true;
			break;

		case "ABI_elevatorstuck":
		case "ABI_elevatorstuck2":
			m_Cha.dontChangeState = false;
			break;

		case "ABI_readmail":
			ChangeToState("ABI_readmail2", trackIndex, true);
			break;

		}
	}

	/// <summary>
	/// Fires when an animation is ended on a track, either replaced or cleared.
	/// </summary>
	protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
	{
		base.HandleEnd(state, trackIndex);

		switch (state.GetCurrent(trackIndex).Animation.Name)
		{
		// Either landing clears the prepared-jump flag, returns to the first idle and asks the
		// jump controller to refresh its visibility for this skeleton's globalID.
		case "ABI_jump1_3":
		case "ABI_jump2_3":		
			m_Cha.SetPrepareJump(false);
			ChangeToState(m_Cha.idleState[0], trackIndex, false);
			if(m_Cha.jumpCtrl)
			{
				m_Cha.jumpCtrl.JudgeVisible(m_Cha.ani.globalID);
			}
			break;

		case "ABI_walk1":
			AudioController.Stop("ABI_move");
			break;
		}
	}

	/// <summary>
	/// Fires for each event keyed in an animation. Among the cases here, names starting S_ only
	/// play a sound, D_ add a dialogue or subtitle with a talk sound, and A_ change scene or
	/// character state.
	/// </summary>
	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);

		switch (e.Data.Name)
		{
			case "S_Abi_hat":
				AudioController.Play("abi_pickup_hat",transform.position);
				break;

			case "S_Abi_checkonjamie":
				AudioController.Play("abi_knock_metal",transform.position);					
				break;

			case "S_Abi_chapterfall":
				AudioController.Play("abi_fall_metalplate",transform.position);
				break;

			// Starts the interpolation in Update. It doesn't clear m_ClimbDown, so a running
			// descent would keep writing the position in the same frame.
			case "A_Abi_climbup":
				m_ClimbUp = true;
				m_CurTime = 0f;
				m_Duration = climbUpCurve[climbUpCurve.length - 1].time;
				break;

			case "A_Abi_climbdown":
				m_ClimbDown = true;
				m_CurTime = 0f;
				m_Duration = climbDownCurve[climbDownCurve.length - 1].time;
				break;

			// Attaches the item identified by m_Cha.pickUpItemTriggerID unless something is
			// already held. Most branches reparent the item under m_Cha.tinyObject, configure an
			// existing BoneFollower or add one on the left_hand bone, make the Rigidbody kinematic
			// and disable the BoxCollider, set holdTinyObject, then close the matching interactive
			// field and mark it taken.
			case "A_Abi_pickup":
				if (!m_Cha.holdTinyObject)
				{	
					SceneTrigger st = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
				
					switch (m_Cha.pickUpItemTriggerID)
					{
						// The moved object is the trigger's parent. If trigger 73 exists, dialogue
						// 30054 starts and its id goes to the robot head's RobotHeadController.
						case 32:					
							Transform bundle = st.transform.parent;
							bundle.SetParent(m_Cha.tinyObject);
							BoneFollower bf = bundle.GetComponent<BoneFollower>();
							if (bf)
							{
								bf.boneName = "left_hand";
								bf.SkeletonRenderer = m_Cha.ani;
								bf.offset = new Vector3(-0.1f, 0.04f, 0f);
								bf.enabled = true;
							}
							else
							{
								bf= bundle.gameObject.AddComponent<BoneFollower>();
								bf.boneName = "left_hand";
								bf.SkeletonRenderer = m_Cha.ani;
								bf.followBoneRotation = false;
								bf.followZPosition = false;
								bf.followFlip = true;
								bf.flipX = m_Cha.ani.Skeleton.FlipX;
								bf.offset = new Vector3(-0.1f, 0.04f, 0f);
							}
							bundle.transform.localPosition = new Vector3(0f, 0f, 0.009f);
							bundle.localRotation = Quaternion.identity;
							bundle.GetComponent<Rigidbody>().isKinematic = true;
							bundle.GetComponent<BoxCollider>().enabled = false;
							m_Cha.holdTinyObject = true;
							SceneController.Get().SetInteractiveFieldByID(205, false);
							SceneController.Get().GetInteractiveFieldByID(205).hasTaken = true;
							if (SceneController.Get().GetTriggerByID(73))
							{
								int did = DialogueMgr.Get().AddDialogue(4, 30054, false, 0, 0f, string.Empty, false , DialogueMgr.LocationType.None, false);
								AudioController.Play("Chamberlain_talk", m_Cha.transform.position);
								bundle.GetComponent<RobotHeadController>().SetDialogue(true, did, 2);
							}
							AudioController.Play("abi_pickup_robot",transform.position);
							break;

						case 29:
							Transform frame = st.transform.parent;
							frame.SetParent(m_Cha.tinyObject);
							BoneFollower bf1 = frame.GetComponent<BoneFollower>();
							if (bf1)
							{	
								bf1.boneName = "left_hand";
								bf1.SkeletonRenderer = m_Cha.ani;
								bf1.offset = new Vector3(-0.2f, 0.06f, 0f);
								bf1.enabled = true;
							}
							else
							{
								bf1= frame.gameObject.AddComponent<BoneFollower>();
								bf1.boneName = "left_hand";
								bf1.SkeletonRenderer = m_Cha.ani;
								bf1.followBoneRotation = false;
								bf1.followZPosition = false;
								bf1.followFlip = true;
								bf1.flipX = m_Cha.ani.Skeleton.FlipX;
								bf1.offset = new Vector3(-0.2f, 0.06f, 0f);
							}
							frame.transform.localPosition = new Vector3(0f, 0f, 0.02f);
							frame.localRotation = Quaternion.identity;
							frame.GetComponent<Rigidbody>().isKinematic = true;
							frame.GetComponent<BoxCollider>().enabled = false;
							m_Cha.holdTinyObject = true;
							SceneController.Get().SetInteractiveFieldByID (204, false);
							SceneController.Get().GetInteractiveFieldByID (204).hasTaken = true;
							AudioController.Play("abi_pickup_photoframe", transform.position);
							break;

						// These IDs share one attach routine and then map to their own field: 28
						// to 203 (also closing settings hint 11), 44 to 221, 45 to 220, 46 to 219,
						// 90 to 228, 91 to 229 and 92 to 230. The local x and y are kept and only
						// z is set.
						case 28:
						case 44:
						case 45:
						case 46:
						case 90:
						case 91:
						case 92:
							Transform camera = st.transform.parent;
							camera.SetParent(m_Cha.tinyObject);
							BoneFollower bf2 = camera.GetComponent<BoneFollower>();
							if (bf2)
							{	
								bf2.boneName = "left_hand";
								bf2.SkeletonRenderer = m_Cha.ani;
								bf2.enabled = true;
							}
							else
							{
								bf2= camera.gameObject.AddComponent<BoneFollower>();
								bf2.boneName = "left_hand";
								bf2.SkeletonRenderer = m_Cha.ani;
								bf2.followBoneRotation = false;
								bf2.followZPosition = false;
								bf2.followFlip = true;
								bf2.flipX = m_Cha.ani.Skeleton.FlipX;
							}
							camera.localPosition = new Vector3(camera.localPosition.x, camera.localPosition.y, 0.02f);
							camera.localRotation = Quaternion.identity;
							st.GetComponentInParent<Rigidbody>().isKinematic = true;
							camera.GetComponent<BoxCollider>().enabled = false;
							m_Cha.holdTinyObject = true;
							switch (m_Cha.pickUpItemTriggerID)
							{
								case 28:
									SceneController.Get ().SetInteractiveFieldByID (203, false);
									SceneController.Get ().GetInteractiveFieldByID (203).hasTaken = true;
									UIController.Instance.settingControl.CompleteHint(11);
									AudioController.Play("abi_pickup_camera", transform.position);
									break;
								case 44:
									SceneController.Get ().SetInteractiveFieldByID (221, false);
									SceneController.Get ().GetInteractiveFieldByID (221).hasTaken = true;
									AudioController.Play("pickuplittleitem", transform.position);
									break;
								case 45:
									SceneController.Get ().SetInteractiveFieldByID (220, false);
									SceneController.Get ().GetInteractiveFieldByID (220).hasTaken = true;
									AudioController.Play("pickuplittleitem", transform.position);
									break;
								case 46:
									SceneController.Get ().SetInteractiveFieldByID (219, false);
									SceneController.Get ().GetInteractiveFieldByID (219).hasTaken = true;
									AudioController.Play("pickuplittleitem", transform.position);
									break;
								case 90:
									SceneController.Get ().SetInteractiveFieldByID (228, false);
									SceneController.Get ().GetInteractiveFieldByID (228).hasTaken = true;
									AudioController.Play("pickuplittleitem", transform.position);
									break;
								case 91:
									SceneController.Get ().SetInteractiveFieldByID (229, false);
									SceneController.Get ().GetInteractiveFieldByID (229).hasTaken = true;
									AudioController.Play("pickupyellowpan", transform.position);
									break;
								case 92:
									SceneController.Get ().SetInteractiveFieldByID (230, false);
									SceneController.Get ().GetInteractiveFieldByID (230).hasTaken = true;
								AudioController.Play("pickuplittleitem", transform.position);
									break;
							}
							break;
						
						// The trigger transform itself is moved, and it follows the bone's
						// rotation with zero offset. No Rigidbody or collider is touched. The card
						// UI scales and fades in.
						case 36:
							Transform card = st.transform;
							card.SetParent(m_Cha.tinyObject);
							BoneFollower bf3 = card.GetComponent<BoneFollower>();
							if (bf3)
							{
								bf3.boneName = "left_hand";
								bf3.SkeletonRenderer = m_Cha.ani;
								bf3.followBoneRotation = true;
								bf3.offset = Vector3.zero;
								bf3.initRotation = Vector3.zero;
								bf3.enabled = true;

							}
							else
							{
								bf3= card.gameObject.AddComponent<BoneFollower>();
								bf3.boneName = "left_hand";
								bf3.SkeletonRenderer = m_Cha.ani;
								bf3.followBoneRotation = true;
								bf3.followZPosition = false;
								bf3.followFlip = true;
								bf3.flipX = m_Cha.ani.Skeleton.FlipX;
								bf3.offset = Vector3.zero;
								bf3.initRotation = Vector3.zero;
							}
							card.transform.localPosition = new Vector3(0f, 0f, 0.02f);
							m_Cha.holdTinyObject = true;

							GameObject go = GameObject.Find("UI Root/UI/Card");
							go.GetComponent<TweenScale>().PlayForward();
							go.GetComponent<TweenAlpha>().PlayForward();
							break;
						
						// Only a BoneFollower already on the toy is reconfigured, and no
						// interactive field is closed for it.
						case 67:
							Transform toy = st.transform.parent;
							toy.SetParent(m_Cha.tinyObject);
							BoneFollower bf4 = toy.GetComponent<BoneFollower>();
							if (bf4)
							{	
								bf4.boneName = "left_hand";
								bf4.SkeletonRenderer = m_Cha.ani;
								bf4.followFlip = true;
								bf4.offset = new Vector3(-0.1f, 0.1f, 0f);
								bf4.enabled = true;
							}
							toy.localPosition = new Vector3(toy.localPosition.x, toy.localPosition.y, 0.02f);
							toy.localRotation = Quaternion.identity;
							toy.GetComponent<Rigidbody>().isKinematic = true;
							toy.GetComponent<BoxCollider>().enabled = false;
							m_Cha.holdTinyObject = true;
							AudioController.Play("dd_pickup_toy", transform.position);
							break;
						
						// The held object is skeleton 19, not a trigger, turned -90 degrees on the
						// hand. Picking it up closes field 210 and lets the character interact
						// with fields 203, 204 and 205.
						case 69:
							Transform jamie = SceneController.Get().GetSkeletonAnimationByID(19).transform;
							jamie.SetParent(m_Cha.tinyObject);
							BoneFollower bf5 = jamie.GetComponent<BoneFollower>();
							if (!bf5)
							{
								bf5 = jamie.gameObject.AddComponent<BoneFollower>();
								bf5.boneName = "left_hand";
								bf5.SkeletonRenderer = m_Cha.ani;
								bf5.followBoneRotation = false;
								bf5.followZPosition = false;    
								bf5.followFlip = true;
								bf5.flipX = m_Cha.ani.Skeleton.FlipX;
								bf5.offset = new Vector3(-0.5f, 0.31f, 0f);
								bf5.initRotation = new Vector3(0f, 0f, -90f);
							}
							else
							{	
								bf5.boneName = "left_hand";
								bf5.SkeletonRenderer = m_Cha.ani;
								bf5.flipX = m_Cha.ani.Skeleton.FlipX;
								bf5.offset = new Vector3(-0.5f, 0.31f, 0f);
								bf5.initRotation = new Vector3(0f, 0f, -90f);
								bf5.enabled = true;
							}
							jamie.transform.localPosition = new Vector3(0f, 0f, 0.009f);
							m_Cha.holdTinyObject = true;
							SceneController.Get().SetInteractiveFieldByID(210, false);
							SceneController.Get().GetInteractiveFieldByID (203).SetCharacterCanInteractive (true,false);
							SceneController.Get().GetInteractiveFieldByID (204).SetCharacterCanInteractive (true,false);
							SceneController.Get().GetInteractiveFieldByID (205).SetCharacterCanInteractive (true,false);
							AudioController.Play("pickup_jamie",transform.position);
							break;

						// Attached like the card, and opens the Diary UI.
						case 83:
							Transform book = st.transform;
							book.SetParent(m_Cha.tinyObject);
							BoneFollower bf6 = book.GetComponent<BoneFollower>();
							if (bf6)
							{
								bf6.boneName = "left_hand";
								bf6.SkeletonRenderer = m_Cha.ani;
								bf6.followBoneRotation = true;
								bf6.offset = Vector3.zero;
								bf6.initRotation = Vector3.zero;
								bf6.enabled = true;

							}
							else
							{
								bf6= book.gameObject.AddComponent<BoneFollower>();
								bf6.boneName = "left_hand";
								bf6.SkeletonRenderer = m_Cha.ani;
								bf6.followBoneRotation = true;
								bf6.followZPosition = false;
								bf6.followFlip = true;
								bf6.flipX = m_Cha.ani.Skeleton.FlipX;
								bf6.offset = Vector3.zero;
								bf6.initRotation = Vector3.zero;
							}
							book.transform.localPosition = new Vector3(0f, 0f, 0.02f);
							m_Cha.holdTinyObject = true;

							// transform.Find is used because GameObject.Find would not return
							// Diary while it is inactive. It must be activated before its tweens
							// can play.
							GameObject go1 = GameObject.Find("UI Root/UI").transform.Find("Diary").gameObject;
							go1.SetActive(true);
							go1.GetComponent<TweenScale>().PlayForward();
							go1.GetComponent<TweenAlpha>().PlayForward();
							AudioController.Play("ABI_pickup_book",transform.position);
							break;
					}
				}
				break;

			// Releases the held item by finding its SceneTrigger under tinyObject, without
			// checking pickUpItemTriggerID. Each branch restores the item to a scene group with
			// physics enabled, a fixed world depth and its field reopened.
			case "A_Abi_putdown":
				if (m_Cha.holdTinyObject)
				{
				// GetComponentInChildren returns the first SceneTrigger in tinyObject's hierarchy,
				// which decides which branch runs.
				SceneTrigger st = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();

				if (st.triggerID == 28)
				{	
					// Returning the object to Part2 and disabling its follower before making the
					// body non-kinematic lets physics take over from the hand position.
					st.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part2").transform);
					st.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody ri = st.GetComponentInParent<Rigidbody>();
					ri.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 vc = st.transform.parent.position;
					st.transform.parent.position = new Vector3(vc.x, vc.y, -1.277f);
					SceneController.Get().SetInteractiveFieldByID(203, true);
					SceneController.Get().GetInteractiveFieldByID(203).hasTaken = false;
				}
				else if (st.triggerID == 29)
				{
					st.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part2").transform);
					st.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody ri = st.GetComponentInParent<Rigidbody>();
					ri.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 vc = st.transform.parent.position;
					st.transform.parent.position = new Vector3(vc.x, vc.y, -1.275f);
					SceneController.Get().SetInteractiveFieldByID(204, true);
					SceneController.Get ().GetInteractiveFieldByID (204).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if (st.triggerID == 32)
				{			
					st.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part2").transform);
					st.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody ri = st.GetComponentInParent<Rigidbody>();
					ri.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 vc = st.transform.parent.position;
					st.transform.parent.position = new Vector3(vc.x, vc.y, -1.271f);
					SceneController.Get().SetInteractiveFieldByID(205, true);
					SceneController.Get().GetInteractiveFieldByID (205).hasTaken = false;
					AudioController.Play("abi_putdown_robot",transform.position);
				}
				else if (st.triggerID == 36)
				{
					// The card returns to a fixed local spot under Part1 and its UI reverses. The
					// break leaves the case early, so the collider line at the end is skipped for
					// the card.
					st.transform.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part1").transform);
					st.GetComponent<BoneFollower>().enabled = false;
					st.transform.localPosition = new Vector3(42.0f, 7.8f, -0.66f);
					st.transform.localRotation = Quaternion.identity;
					m_Cha.holdTinyObject = false;

					GameObject go = GameObject.Find("UI Root/UI/Card");
					go.GetComponent<TweenScale>().PlayReverse();
					go.GetComponent<TweenAlpha>().PlayReverse();
					StartCoroutine(CloseCardUI());
					AudioController.Play("ABI_dropcard",transform.position);
					break;
				}
				else if (st.triggerID == 44)
				{			
					st.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					st.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody ri = st.GetComponentInParent<Rigidbody>();
					ri.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 vc = st.transform.parent.position;
					st.transform.parent.position = new Vector3(vc.x, vc.y, -1.295f);
					SceneController.Get().SetInteractiveFieldByID(221, true);
					SceneController.Get().GetInteractiveFieldByID (221).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if (st.triggerID == 45)
				{			
					st.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					st.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody ri = st.GetComponentInParent<Rigidbody>();
					ri.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 vc = st.transform.parent.position;
					st.transform.parent.position = new Vector3(vc.x, vc.y, -1.284f);
					SceneController.Get().SetInteractiveFieldByID(220, true);
					SceneController.Get().GetInteractiveFieldByID (220).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if (st.triggerID == 46)
				{			
					st.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					st.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody ri = st.GetComponentInParent<Rigidbody>();
					ri.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 vc = st.transform.parent.position;
					st.transform.parent.position = new Vector3(vc.x, vc.y, -1.270f);
					SceneController.Get().SetInteractiveFieldByID(219, true);
					SceneController.Get().GetInteractiveFieldByID (219).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if (st.triggerID == 90)
				{			
					st.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					st.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody ri = st.GetComponentInParent<Rigidbody>();
					ri.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 vc = st.transform.parent.position;
					st.transform.parent.position = new Vector3(vc.x, vc.y, -1.269f);
					SceneController.Get().SetInteractiveFieldByID(228, true);
					SceneController.Get().GetInteractiveFieldByID (228).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if (st.triggerID == 91)
				{		
					st.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					st.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody ri = st.GetComponentInParent<Rigidbody>();
					ri.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 vc = st.transform.parent.position;
					st.transform.parent.position = new Vector3(vc.x, vc.y, -1.268f);
					SceneController.Get().SetInteractiveFieldByID(229, true);
					SceneController.Get().GetInteractiveFieldByID (229).hasTaken = false;
					AudioController.Play("putdownyellowpan",transform.position);
				}
				else if (st.triggerID == 92)
				{			
					st.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					st.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody ri = st.GetComponentInParent<Rigidbody>();
					ri.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 vc = st.transform.parent.position;
					st.transform.parent.position = new Vector3(vc.x, vc.y, -1.267f);
					SceneController.Get().SetInteractiveFieldByID(230, true);
					SceneController.Get().GetInteractiveFieldByID (230).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if (st.triggerID == 83)
				{
					// The book returns to a fixed local spot, and CloseLecture hides the Diary
					// after the reverse tween. Like the card, its break skips the collider line.
					st.transform.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part2").transform);
					st.GetComponent<BoneFollower>().enabled = false;
					st.transform.localPosition = new Vector3(114.5f, 7.27f, -1.1f);
					st.transform.localRotation = Quaternion.identity;
					m_Cha.holdTinyObject = false;

					GameObject go = GameObject.Find("UI Root/UI/Diary");
					go.GetComponent<TweenScale>().PlayReverse();
					go.GetComponent<TweenAlpha>().PlayReverse();
					StartCoroutine(CloseLecture("UI Root/UI/Diary"));
					AudioController.Play("ABI_putdown_book",transform.position);
					break;
				}
				// Runs for every held ID that didn't break out early, including any ID not listed
				// above.
				st.transform.parent.GetComponent<BoxCollider>().enabled = true;
				}
				break;

			// Succeeds only when trigger 30 exists, has a connected object named Trigger28, and
			// trigger 28's parent has a positive x scale. A scale x of -1 fails. Success also
			// stores save point 4.
			case "A_Abi_scan":
				
				if (SceneController.Get ().GetTriggerByID (30) && SceneController.Get().GetTriggerByID (30).GetConnetObjectByName ("Trigger28"))
				{
					Vector3 scale = SceneController.Get ().GetTriggerByID (28).transform.parent.localScale;

					if (scale.x > 0.0f)
					{
						SceneController.Get().PlayAnimation(6, "scanning_success", false);
						PlayerPrefs.SetInt("SavePoint", 4);
						PlayerPrefs.Save();
					}
					else
					{
						SceneController.Get().PlayAnimation(6, "scanning_fail", false);
					}
				}
				else
				{
					SceneController.Get().PlayAnimation(6, "scanning_fail", false);
				}
				break;

			case "D_Abi_001":
				DialogueMgr.Get().AddDialogue(1, 30001, false, 0, 0f, string.Empty, false , DialogueMgr.LocationType.None, false);
				AudioController.Play("ABI_talk",new Vector3(20.0f, 14.0f, -1.251f));
				break;

			// Checks triggers 38, 39 and 87 in that order, and only the first with connected
			// object 1 acts. For 39, going up plays animation 13 and going down from floor 2 plays
			// 14, otherwise nothing. The sound always plays.
			case "A_Abi_pushbuttons":
				
				if (SceneController.Get().GetTriggerByID (38).GetConnetObjectByID (1))
				{
					SceneController.Get().PlayAnimation(12, "2", false);
					ElevatorController.Instance.PlayAnimation(1);
				}
				else if (SceneController.Get().GetTriggerByID (39).GetConnetObjectByID (1))
				{
					if (ElevatorController.Instance.direction)
					{
						SceneController.Get().PlayAnimation(13, "2", false);
					}
					else if (ElevatorController.Instance.curFloor == 2)
					{
						SceneController.Get().PlayAnimation(14, "2", false);
					}
				}
				else if (SceneController.Get().GetTriggerByID (87).GetConnetObjectByID (1))
				{
					SceneController.Get().GetSkeletonAnimationByID(52).GetComponent<JamieScreenController_AnimationStateListener>().ChangeStage();
					SceneController.Get().GetSkeletonAnimationByID(53).GetComponent<JamieScreen_AnimationStateListener>().ChangeStage();
				}
				AudioController.Play("ABI_controlscreen",transform.position);
				break;

			case "D_Abi_002":
				DialogueMgr.Get().AddSubtitle(1, 30013);
				AudioController.Play("ABI_talk", transform.position);
				break;

			// The same -0.174 shift as the pickup and bear sequence, paired with flipping the
			// skeleton.
			case "A_Abi_rotate":
				m_Cha.transform.position += new Vector3(-0.174f, 0.0f, 0.0f);
				m_Cha.ani.Skeleton.FlipX = true;
				break;

			case "A_Abi_wakejamieup":
				SceneController.Get().PlayAnimation(20, "jamie_dying2", false);
				break;

			// Compares world x positions: a character to the right of skeleton 23 plays the
			// right-to-left pass.
			case "A_Abi_touchcoat":
				if (m_Cha.transform.position.x > SceneController.Get().GetSkeletonAnimationByID(23).transform.position.x)
					SceneController.Get().PlayAnimation(23, "coat_passby_righttoleft", false);
				else SceneController.Get().PlayAnimation(23, "coat_passby_lefttoright", false);
				break;

			case "A_Abi_touchhat":
				SceneController.Get().PlayAnimation(24, "shake_righttoleft", false);
				break;

			// Moves the first child of the held-object holder to DD's holder and rebinds its
			// BoneFollower to DD's bearbone. The hold flags then switch from this character to DD.
			case "A_Abi_givebear":
				DD_Character03 ddCha = SceneController.Get().GetCharacterByID(2) as DD_Character03;
			
				Transform tinybear = m_Cha.tinyObject.GetChild(0);
				BoneFollower bearBf = tinybear.GetComponent<BoneFollower>();
				bearBf.transform.SetParent(ddCha.tinyObject);
				bearBf.boneName = "bearbone";
				bearBf.SkeletonRenderer = ddCha.ani;
				bearBf.offset = Vector3.zero;
				bearBf.initRotation = new Vector3(0f, 0f, -40f);
				bearBf.transform.localPosition = new Vector3(bearBf.transform.localPosition.x, bearBf.transform.localPosition.y, 0.057f);
				m_Cha.holdTinyObject = false;
				ddCha.holdTinyObject = true;
				AudioController.Play("dd_pickup_toy",transform.position);
				break;

			// Sets world depths only: the character at -1.11 and the turtle skeleton 24 at -1.15.
			case "A_Abi_jumpontoturtle":
    			m_Cha.transform.position = new Vector3 (m_Cha.transform.position.x, m_Cha.transform.position.y, -1.11f);
    			Transform turtle = SceneController.Get().GetSkeletonAnimationByID(24).transform;
				turtle.position = new Vector3(turtle.position.x, turtle.position.y, -1.15f);
				break;

			case "D_Abi_003":
				DialogueMgr.Get().AddSubtitle(1, 30038);
				AudioController.Play("ABI_talk", transform.position);
				break;

			// Takes skeleton 4 back from DD. Only an existing BoneFollower is rebound to the left
			// hand.
			case "A_Abi_getthebear":
				Transform tinyBear = SceneController.Get().GetSkeletonAnimationByID(4).transform;
				tinyBear.SetParent(m_Cha.tinyObject);
				BoneFollower bfB = tinyBear.GetComponent<BoneFollower>();
				if (bfB)
				{	
					bfB.boneName = "left_hand";
					bfB.SkeletonRenderer = m_Cha.ani;
					bfB.offset = new Vector3(-0.1f, 0.04f, 0f);
					bfB.enabled = true;
				}
				tinyBear.transform.localPosition = new Vector3(0f, 0f, 0.009f);
				m_Cha.holdTinyObject = true;
				(SceneController.Get().GetCharacterByID(2) as DD_Character03).holdTinyObject = false;
				AudioController.Play("dd_pickup_toy", transform.position);
				break;

			case "D_Abi_004":
				DialogueMgr.Get().AddDialogue(1, 30085, false, 0, 0f, string.Empty, false , DialogueMgr.LocationType.None, false);
				AudioController.Play("ABI_talk", transform.position);
				break;

			case "D_Abi_005":
				DialogueMgr.Get().AddDialogue(1, 30086, false, 0, 0f, string.Empty, false , DialogueMgr.LocationType.None, false);
				AudioController.Play("ABI_talk", transform.position);
				break;

			case "D_Abi_006":

				DialogueMgr.Get().AddDialogue(1, 30100, false, 0, 0f, string.Empty, false , DialogueMgr.LocationType.None, false);
				AudioController.Play("ABI_talk", transform.position);
				break;

			case "D_Abi_007":
				DialogueMgr.Get().AddSubtitle(1, 30109);
				AudioController.Play("ABI_talk", transform.position);
				break;

			// Uses transform.Find because the Lecture panel can be inactive, which GameObject.Find
			// would not return.
			case "A_Abi_openletter":
				GameObject openLetter = GameObject.Find("UI Root/UI").transform.Find("Lecture").gameObject;
				openLetter.SetActive(true);
				openLetter.GetComponent<TweenScale>().PlayForward();
				openLetter.GetComponent<TweenAlpha>().PlayForward();
				break;

			case "A_Abi_closeletter":
				// GameObject.Find works here because the panel is still active when it is closed.
				// CloseLecture hides it after 0.3 seconds.
				GameObject closeLetter = GameObject.Find("UI Root/UI/Lecture");
				closeLetter.GetComponent<TweenScale>().PlayReverse();
				closeLetter.GetComponent<TweenAlpha>().PlayReverse();
				StartCoroutine(CloseLecture("UI Root/UI/Lecture"));
				break;

			case "S_ABI_chap3ground":
				AudioController.Play("abi_jumpdown",transform.position);
				break;

			case "S_ABI_playboot1":
				AudioController.Play("ABI_pickupboots",transform);
				break;

			case "S_ABI_playboot2":
				AudioController.Play("ABI_dropdownboots",transform);
				break;

			case "S_Abi_climbdown1":
				AudioController.Play("ABI_footstep", transform.position);
				break;

            case "S_ABI_jumpcheckjamie":
                AudioController.Play("ABI_jump1_1", transform.position);
                break;
        }
	}

	/// <summary>
	/// Runs the three ladder motions. Each block is independent, so more than one could move the
	/// character in a single frame.
	/// </summary>
	private void Update()
	{
		if(m_ClimbUp)
		{
			// Interpolates from point curFloor-1 toward curFloor by the curve value. With points
			// at y 0 and y 2 and a curve value of 0.25, y becomes 0.5. The value is sampled before
			// m_CurTime advances, so the first frame uses time 0.
			m_Cha.transform.position = m_ClimbPointArray[curFloor-1].position + climbUpCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor].position - m_ClimbPointArray[curFloor-1].position);
			m_CurTime += Time.deltaTime;

			// Once time passes the duration, the character is snapped to the exact target so curve
			// rounding leaves no gap.
			if (m_CurTime > m_Duration)
			{
				m_Cha.transform.position = m_ClimbPointArray[curFloor].position;
				m_ClimbUp = false;
			}
		}

		if(m_ClimbDown)
		{
			// Measured down from point curFloor+1. A curve value of 0 means the upper point and 1
			// means point curFloor, so the curve should rise from 0 to 1 as well.
			m_Cha.transform.position = m_ClimbPointArray[curFloor+1].position - climbDownCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor + 1].position - m_ClimbPointArray[curFloor].position) ;
			m_CurTime += Time.deltaTime;

			if (m_CurTime > m_Duration)
			{
				m_Cha.transform.position = m_ClimbPointArray[curFloor].position;
				m_ClimbDown = false;
			}
		}

		if(m_ClimbDownSlide)
		{
			// Moves at 3 units per second straight toward the ground point. It stops once y
			// reaches that point's y, then snaps there, leaves the ladder, plays ABI_stay1 on
			// track 0 and resets curFloor.
			Vector3 dir = (m_ClimbPointArray[0].position - m_Cha.transform.position).normalized;
			m_Cha.transform.position += dir * Time.deltaTime * 3;
			if(m_Cha.transform.position.y <= m_ClimbPointArray[0].position.y)
			{
				m_Cha.transform.position = m_ClimbPointArray[0].position;
				m_ClimbDownSlide = false;
				m_Cha.ClimbLadder(false);
				ChangeToState("ABI_stay1", 0, false);
				curFloor = 0;
			}
		}
	}

	/// <summary>
	/// Hides the card's Exit object 0.3 seconds after the close tweens start. GameObject.Find needs
	/// Exit to still be active at that point.
	/// </summary>
	private IEnumerator CloseCardUI()
	{
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("UI Root/UI/Card/Exit").SetActive(false);
	}

	/// <summary>
	/// After 0.3 seconds, finds the panel by path while it is still active, rewinds its scroll
	/// view, then deactivates it.
	/// </summary>
	private IEnumerator CloseLecture(string path)
	{
		yield return new WaitForSeconds(0.3f);
		GameObject obj = GameObject.Find(path);
		obj.GetComponentInChildren<UIScrollView>().ResetPosition();
		obj.SetActive(false);
	}
}
