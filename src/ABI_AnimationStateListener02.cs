/*
 * Turns the character's Spine animation callbacks into game side effects. Animation start,
 * complete, end and named events play sounds, chain animation states, pick up, throw or insert
 * scene objects, and open or close letter panels, depending on the animation or event name. Ladder
 * motion is split in two: climb events arm m_ClimbUp or m_ClimbDown and reset a timer, then Update
 * interpolates the transform between neighbouring entries of m_ClimbPointArray, indexed by
 * curFloor, using the matching AnimationCurve. Update also runs a timed horizontal move started by
 * StartMoveX. Every 0.1 seconds it checks the ground to switch the walking sound between its metal
 * and normal versions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ABI_AnimationStateListener02 : AnimationStateListener
{
	//VARIABLES

	private ABI_Character02 m_Cha;

	/// <summary>
	/// Set by the A_Abi_climbup event and cleared by Update once m_CurTime passes m_Duration; while
	/// set, Update moves from point curFloor-1 to point curFloor, so curFloor must be the
	/// destination floor and at least 1.
	/// </summary>
	private bool m_ClimbUp;

	/// <summary>
	/// Mirror of m_ClimbUp for descending: Update moves from point curFloor+1 down to point
	/// curFloor, so curFloor+1 must be a valid index of m_ClimbPointArray.
	/// </summary>
	[HideInInspector]
	public bool m_ClimbDown;

	/// <summary>
	/// While true, Update slides the character in a straight line to m_ClimbPointArray[0] at 3
	/// units per second, then ends the climb on floor 0.
	/// </summary>
	[HideInInspector]
	public bool m_ClimbDownSlide;

	/// <summary>
	/// Seconds since the current climb event, advanced by Update each frame.
	/// </summary>
	private float m_CurTime;
	/// <summary>
	/// Time of the last key of the curve in use, so a climb lasts exactly as long as its curve.
	/// </summary>
	private float m_Duration;

	/// <summary>
	/// Maps ladder index 0 to 3 to that ladder's child transforms in hierarchy order; ladders that
	/// are not found or have no children get no key.
	/// </summary>
	public Dictionary<int,List<Transform>> ladderDic;

	/// <summary>
	/// Used as an interpolation factor from the lower point to the upper one: a value of 0 gives
	/// the lower point and 1 the upper one.
	/// </summary>
	public AnimationCurve climbUpCurve;

	/// <summary>
	/// Used as a factor measured back from the upper point: a value of 0 keeps the upper point and
	/// 1 reaches the lower one.
	/// </summary>
	public AnimationCurve climbDownCurve;
	/// <summary>
	/// Indexes m_ClimbPointArray; it is compared with floorCount - 1 to detect the top, and the
	/// slide sets it back to 0.
	/// </summary>
	public int curFloor;	//當前樓層(以1F = 0開始)
	/// <summary>
	/// With floorCount 3, the top floor is curFloor 2, which switches climbing to the top idle
	/// animation.
	/// </summary>
	public int floorCount;	//樓層總數

	/// <summary>
	/// Must hold at least curFloor + 1 points for the climb code in Update to index it.
	/// </summary>
	public List<Transform> m_ClimbPointArray;	//所在的梯子各層的Point

	public bool canLeaveLadder;

	/// <summary>
	/// Set by StartMoveX; while true, Update moves the transform along x until it passes m_TargetX.
	/// </summary>
	bool m_ChangeX;
	/// <summary>
	/// Signed speed in world units per second computed by StartMoveX.
	/// </summary>
	float m_ChangeXPerSecond;
	float m_TargetX;

	/// <summary>
	/// Accumulates frame time so the ground check under the walk sound runs about every 0.1
	/// seconds, not every frame.
	/// </summary>
	float m_RaycastTime;

	void Awake()
	{
		// Every animation handler uses m_Cha, so it is fetched here before any callback can fire.
		m_Cha = GetComponent<ABI_Character02>();
		m_ClimbUp = false;
		m_ClimbDown = false;
		m_ClimbDownSlide = false;
		canLeaveLadder = true;
		curFloor = 0;

		// Only ladders named Ladder0 to Ladder3 are looked up by name, and an inactive one is not
		// found by GameObject.Find.
		ladderDic = new Dictionary<int, List<Transform>>();	//找到各層梯子和所有梯子終點的
		for (int i = 0; i < 4; i++) {
			GameObject ladderGO = GameObject.Find("Ladder"+i);
			if (ladderGO != null) {
				int childCount = ladderGO.transform.childCount;
				if (childCount > 0) {
					List<Transform> childList = new List<Transform>();
					// Child j becomes list entry j, so the child order in the hierarchy fixes the
					// order of the points.
					for (int j = 0; j < childCount; j++) {
						childList.Add(ladderGO.transform.GetChild(j));
					}
					// Each i is added at most once, so Add cannot hit a duplicate key.
					ladderDic.Add(i, childList);
				}
			}
		}
	}

	/// <summary>
	/// Runs when an animation begins on a track and picks its effect by the name of the entry now
	/// current on that track.
	/// </summary>
	protected override void HandleStart(Spine.AnimationState state,int trackIndex)
	{
		// The base handler runs first, before the per-animation effects.
		base.HandleStart(state,trackIndex);

		switch(state.GetCurrent(trackIndex).animation.Name)
		{
		case "ABI_withlightbulb_hightest_stay":
			m_Cha.enableTinyObject = true;
			// The light is moved only while it is held and parented under tinyObject; the
			// climb-down code sets its local z back to 0.01.
			if (m_Cha.holdTinyObject) {
				Transform light = SceneController.Get().GetSkeletonAnimationByID(8).transform;
				if (light.parent == m_Cha.tinyObject) {
					light.localPosition = new Vector3(light.localPosition.x, light.localPosition.y, -0.01f);
				}
			}
			break;
		case "ABI_pullcurtain":
			// Loads object 105 asynchronously at a fixed world position.
			LoadAsynObject.Get().LoadObject(105, new Vector3(309.5f, 114.1738f, 0.01f), false, false);
			break;
		case "ABI_cantreachthekey":
			AudioController.Play( "ABI_cantreachthekey", this.transform.position );
			break;
		case "ABI_greetings":
			AudioController.Play( "ABI_greetings", this.transform.position );
			break;
		case "ABI_stay8_onseesaw_scared":
			AudioController.Play( "ABI_fear", this.transform.position );
			break;
		case "ABI_stay8_onseesaw2":
			AudioController.Play( "ABI_laugh", this.transform.position );
			break;
		case "ABI_stay8_onseesaw3":
			AudioController.Play( "ABI_laugh", this.transform.position );
			break;
		case "ABI_interactwithdd3":
			AudioController.Play( "ABI_laugh", this.transform.position );
			break;
		case "ABI_jump1_1":
			AudioController.Play( "ABI_jump1_1", this.transform.position );			
			break;
		case "ABI_jump1_3": 
			// Casts 0.5 units down, first against the Sound1 layer and then against Sound2. The
			// first hit chooses the landing sound, and sand is used when neither layer is hit.
			if((Physics.Raycast(transform.position, Vector3.down,0.5f, LayerMask.GetMask("Sound1"))))
			{
				AudioController.Play( "ABI_jump1_3_box", this.transform.position );	
			}
			else if((Physics.Raycast(transform.position, Vector3.down,0.5f, LayerMask.GetMask("Sound2"))))
			{
				AudioController.Play( "ABI_jump_metal", this.transform.position );		
			}
			else
			{
				AudioController.Play( "ABI_jump_sand", this.transform.position );		
			}
			// A fresh copy of the jump effect is spawned at the character's position on every
			// landing.
			GameObject jumpeffect = (GameObject)Instantiate(m_Cha.jumpEffect);
			jumpeffect.transform.position = m_Cha.transform.position;
			break;
		case "ABI_readmail":
			AudioController.Play( "ABI_readmail", this.transform.position );
			break;
		case "ABI_readmail3":
			AudioController.Play( "ABI_readmail3", this.transform.position );
			break;
		case "ABI_playwithducksign":
			AudioController.Play( "ABI_playwithducksign", this.transform.position );
			break;
		case "ABI_toohighwontjump":
			AudioController.Play( "ABI_fear", this.transform.position );
			break;
		case "ABI_walk1":
			// Standing on a head also counts as metal. Update keeps checking the ground while
			// walking and swaps between the two move sounds.
			if (m_Cha.isOnHead || Physics.Raycast(transform.position, Vector3.down,0.5f, LayerMask.GetMask("Sound2"))) {
				AudioController.Play( "ABI_move_metal", this.transform );
			} else {
				AudioController.Play( "ABI_move", this.transform );
			}
			break;
		// These animations fall through to one shared talk sound.
		case "ABI_talk1":
		case "ABI_talk1_raise":
		case "ABI_talk2":
		case "ABI_talk3":
		case "ABI_seeshadow":
			AudioController.Play( "ABI_talk", this.transform );
			break;
		case "ABI_talk4":
			AudioController.Play( "ABI_ask", this.transform );
			break;
		case "ABI_talk5":
		case "ABI_talk5_raise":
			AudioController.Play( "ABI_laugh", this.transform );
			break;
		case "ABI_talk6":
			AudioController.Play( "ABI_depressed", this.transform );
			break;
		case "ABI_readmail1_1":
			AudioController.Play( "ABI_getletter", this.transform );
			break;
		case "ABI_interactwithdd":
			AudioController.Play("interact", this.transform.position);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Runs when an animation completes on a track. The branches mostly chain to the next state or
	/// hand control back after a scripted action.
	/// </summary>
	protected override void HandleComplete(Spine.AnimationState state,int trackIndex,int loopCount)
	{
		base.HandleComplete(state,trackIndex,loopCount);

		switch(state.GetCurrent(trackIndex).animation.Name)
		{
		case "ABI_stay1":
		case "ABI_stay2":
		case "ABI_stay3":
		case "ABI_stay4":
			// When an idle animation ends, another one is picked by RandomIdleState, using
			// ForceChangeToState rather than ChangeToState.
			string newState = m_Cha.RandomIdleState();
			ForceChangeToState(newState,trackIndex, false);
			break;

		case "ABI_jump1_1":
			// The first jump phase hands off to jumpState2 after the character's jump flags are
			// set.
			m_Cha.jump = true;
			m_Cha.SetFinishJumpState1(true);
			ChangeToState(m_Cha.jumpState2,trackIndex, false);
			break;
			
		case "ABI_climbUp1_3":
			m_Cha.ClimbLadder(false);
			ChangeToState(m_Cha.idleState[0],trackIndex, false);
			break;
			
		case "ABI_climbUp2_1":
		case "ABI_climbUp2_2":
			// The climb ends only when these finish with curFloor at 0. It then leaves the ladder,
			// goes idle, moves a held light back to z 0.01, clears vertical input and completes
			// pending hints.
			if (curFloor == 0) {
				m_Cha.ClimbLadder(false);
				ChangeToState(m_Cha.idleState[0],trackIndex, false);
				// Light 8 may already be gone once A_Abi_insertlight has destroyed it, so it is
				// checked before use.
				if (m_Cha.holdTinyObject && SceneController.Get().GetSkeletonAnimationByID(8)) {
					Transform light = SceneController.Get().GetSkeletonAnimationByID(8).transform;
					if (light.parent == m_Cha.tinyObject) {
						light.localPosition = new Vector3(light.localPosition.x, light.localPosition.y, 0.01f);
					}
				}
				InputController.Get().y = 0;
				Dictionary<int, InteractiveFieldTest> dic = SceneController.Get().GetInteractiveFieldDic();
				// Every registered interactive field completes its hint, as do the shared field
				// and the jump controls of characters 1 and 2 when they exist.
				foreach (InteractiveFieldTest field in dic.Values) {
					field.CompleteHint();
				}
				if (InteractiveEachOtherField.Get()) {
					InteractiveEachOtherField.Get().CompleteHint();
				}
				if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl) {
					SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
				}
				if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl) {
					SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
				}
			}
			break;

		case "ABI_climbUp1_1":
		case "ABI_climbUp1_2":
			// Reaching the last floor switches to the top idle animation. A footstep plays on
			// every completion of these animations.
			if (curFloor == floorCount - 1) {
				ChangeToState("ABI_withlightbulb_hightest_stay",trackIndex, true);
			}
			AudioController.Play( "ABI_footstep", this.transform.position );
			break;

		case "ABI_unableclimbup1_1":
			ChangeToState(m_Cha.unableWalk2,trackIndex, true);
			break;
			
		case "ABI_talk1":
		case "ABI_talk2":
		case "ABI_talk3":
		case "ABI_talk4":
		case "ABI_talk5":
			ChangeToState(m_Cha.idleState[0],trackIndex, false);
			break;
			
		case "ABI_switchcharacter":
			m_Cha.canControl = true;
			// Finishing the switch animation restores control and sets the inherited
			// changeComplete flag.
			changeComplete = true;
			break;

		case "ABI_climbonseesaw":
		case "ABI_climbonseesaw2":
			ChangeToState("ABI_stay8_onseesaw", trackIndex, true);
			break;

		case "ABI_jump4":
			// Shifts the transform 2.7942 units left in world x before returning to ABI_stay1.
			base.transform.position = base.transform.position + new Vector3(-2.7942f,0f,0);
			ChangeToState("ABI_stay1", trackIndex, false);
			break;
		case "ABI_interactwithdd":
			m_Cha.dontChangeState = false;
			// The x offset follows facing: it is +0.90495 normally and -0.90495 when the skeleton
			// is flipped, and the offset always adds 3.089925 in y.
			base.transform.position = base.transform.position + new Vector3(0.90495f * (m_Cha.ani.Skeleton.FlipX ? -1 : 1),3.089925f,0);
			ChangeToState("ABI_stay1", trackIndex, false);
			(SceneController.Get().GetCharacterByID(2) as DD_Character02).SetHeadPlatform(true);
			break;
		case "ABI_interactwithdd2":
			m_Cha.dontChangeState = false;
			break;
		case "ABI_interactwithdd3":
			m_Cha.dontChangeState = false;
			break;
		case "ABI_readmail":
			ChangeToState("ABI_readmail2", trackIndex, true);
			break;
		case "ABI_unabletomove":
			m_Cha.dontChangeState = false;
			// Both of these animations clear dontChangeState and re-enable movement once they
			// finish.
			IOSMoveController.Get().CanMove(true);
			break;
		case "ABI_toohighwontjump":
			m_Cha.dontChangeState = false;
			IOSMoveController.Get().CanMove(true);
			break;
		case "ABI_stayup":
			ChangeToState("ABI_stay1", trackIndex, false);
			break;
		default:
			break;
		}
		
	}

	/// <summary>
	/// Runs when an animation entry ends on a track.
	/// </summary>
	protected override void HandleEnd(Spine.AnimationState state,int trackIndex)
	{
		base.HandleEnd(state,trackIndex);
		switch(state.GetCurrent(trackIndex).animation.Name)
		{
		case "ABI_jump1_3":
			// When the landing animation ends, the jump preparation is cleared and the character
			// returns to the first idle state.
			m_Cha.SetPrepareJump(false);
			ChangeToState(m_Cha.idleState[0],trackIndex, false);
			break;

		case "ABI_walk1":
			// Both move sounds are stopped because Update may have swapped one for the other
			// during the walk.
			AudioController.Stop( "ABI_move_metal");
			AudioController.Stop( "ABI_move");
			break;

			default:
			break;
		}
	}
	
	/// <summary>
	/// Runs for named events keyed inside animations and dispatches on the event's name, not the
	/// animation's name.
	/// </summary>
	protected override void HandleEvent(Spine.AnimationState state,int trackIndex,Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);

		switch(e.Data.Name)
		{
		case "A_Abi_climbup":
			m_ClimbUp = true;
			m_CurTime = 0f;
			// Example: if the curve's last key is at 0.6 seconds, Update interpolates for about
			// 0.6 seconds and then snaps to the upper point.
			m_Duration = climbUpCurve[climbUpCurve.length-1].time;
			break;
			
		case "A_Abi_climbdown":
			m_ClimbDown = true;
			m_CurTime = 0f;
			m_Duration = climbDownCurve[climbDownCurve.length-1].time;
			break;

		case "A_Abi_throw":
			// A throw needs a held item. The first SceneTrigger found under tinyObject identifies
			// that item by its triggerID.
			if (m_Cha.holdTinyObject) {
				SceneTrigger sceneTrigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				if (sceneTrigger.triggerID == 31) {
					// Items 31, 32 and 92 are released the same way: reparented under
					// DynamicObject, detached from the hand bone and made physical. They are
					// pushed with 50 units of force toward the facing side, or -50 when flipped.
					sceneTrigger.transform.parent.SetParent(GameObject.Find("Scene_02/DynamicObject").transform);
					sceneTrigger.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody rb = sceneTrigger.GetComponentInParent<Rigidbody>();
					rb.isKinematic = false;
					rb.AddForce(new Vector3(m_Cha.ani.Skeleton.FlipX ? -50 : 50,0f,0f));
					rb.AddTorque(Vector3.forward * 100f);
					m_Cha.holdTinyObject = false;
					m_Cha.throwGarbage = true;
					// Mirrors pickup case 31: field 103 is turned off, fields 203 and 204 are
					// turned on, and 203 is marked not taken so it can be picked up again.
					SceneController.Get().SetInteractiveFieldByID(103, false);
					SceneController.Get().SetInteractiveFieldByID(203, true);
					SceneController.Get().SetInteractiveFieldByID(204, true);
					SceneController.Get().GetInteractiveFieldByID(203).hasTaken = false;
				} else if (sceneTrigger.triggerID == 32) {
					sceneTrigger.transform.parent.SetParent(GameObject.Find("Scene_02/DynamicObject").transform);
					sceneTrigger.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody rb = sceneTrigger.GetComponentInParent<Rigidbody>();
					rb.isKinematic = false;
					rb.AddForce(new Vector3(m_Cha.ani.Skeleton.FlipX ? -50 : 50,0f,0f));
					m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(206, true);
					SceneController.Get().SetTriggerByID(93, false);
					SceneController.Get().GetInteractiveFieldByID(206).hasTaken = false;
				} else if (sceneTrigger.triggerID == 36) {
					AudioController.Play("abi_antenna",this.transform.position);
					SceneController.Get().RemoveTriggerByID(36);
					Destroy(sceneTrigger.transform.parent.gameObject);
					SceneController.Get().GetSkeletonAnimationByID(17).GetComponent<HappyRobot_AnimationStateListener>().canMove = true;
					SceneController.Get().PlayAnimation(17, "Happyrobot_sit", false, true, 1f);
					m_Cha.holdTinyObject = false;
				} else if (sceneTrigger.triggerID == 92) {
					sceneTrigger.transform.parent.SetParent(GameObject.Find("Scene_02/DynamicObject").transform);
					sceneTrigger.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody rb = sceneTrigger.GetComponentInParent<Rigidbody>();
					rb.isKinematic = false;
					rb.AddForce(new Vector3(m_Cha.ani.Skeleton.FlipX ? -50 : 50,0f,0f));
					m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(224, true);
					SceneController.Get().SetInteractiveFieldByID(225, false);
					SceneController.Get().SetTriggerByID(93, false);
					SceneController.Get().GetInteractiveFieldByID(224).hasTaken = false;
				}
			}
			break;

		case "A_Abi_insertkey":
			// The trigger is unregistered before its parent object is destroyed. The key2 object
			// in the control room is shown instead.
			SceneTrigger key = SceneController.Get().GetTriggerByID(32);
			SceneController.Get().RemoveTriggerByID(32);
			Destroy(key.transform.parent.gameObject);
			GameObject.Find("Scene_02/StaticObject/Part1/ControlRoom").transform.Find("key2").gameObject.SetActive(true);
			m_Cha.holdTinyObject = false;
			AudioController.Play("ABI_insertkey",this.transform.position);
			break;

		case "A_Abi_pickup":
			// Picking up needs empty hands. The item is chosen by pickUpItemTriggerID, then
			// parented to tinyObject, made to follow a hand bone and frozen by making its
			// Rigidbody kinematic.
			if (!m_Cha.holdTinyObject) {
				SceneTrigger sceneTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
				switch (m_Cha.pickUpItemTriggerID) {
				case 31:
					if (m_Cha.canPickupGarbage) {
						Transform tran = sceneTrigger.transform.parent;
						tran.SetParent(m_Cha.tinyObject);
						BoneFollower bf = tran.GetComponent<BoneFollower>();
						// A throw only disables the follower, so an earlier one is re-enabled.
						// Otherwise a new follower is set up on the left hand, taking its facing
						// from the skeleton.
						if (bf) {
							bf.enabled = true;
						} else {
							bf = tran.gameObject.AddComponent<BoneFollower>();
							bf.SkeletonRenderer = m_Cha.ani;
							bf.boneName = "left_hand";
							bf.followBoneRotation = true;
							bf.followZPosition = false;
							bf.followFlip = true;
							bf.flipX = m_Cha.ani.Skeleton.FlipX;
						}
						// Keeps the item's local x and y and sets its local z to 0.01.
						tran.localPosition = new Vector3(tran.localPosition.x, tran.localPosition.y, 0.01f);
						sceneTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
						m_Cha.holdTinyObject = true;
						SceneController.Get().SetInteractiveFieldByID(203, false);
						SceneController.Get().SetInteractiveFieldByID(204, false);
						SceneController.Get().GetInteractiveFieldByID(203).hasTaken = true;
						UIController.Instance.settingControl.CompleteHint(UIController.EHintType.GetPhone);
						AudioController.Play("ABI_pickup",this.transform.position);
					}
					break;
				case 32:
					Transform tran2 = sceneTrigger.transform.parent;
					// An inactive key is ignored; this break leaves only the inner switch and
					// pickup does nothing.
					if (!tran2.gameObject.activeSelf) {
						break;
					}
					tran2.SetParent(m_Cha.tinyObject);
					BoneFollower bf2 = tran2.GetComponent<BoneFollower>();
					if (bf2) {
						bf2.enabled = true;
					} else {
						bf2 = tran2.gameObject.AddComponent<BoneFollower>();
						bf2.SkeletonRenderer = m_Cha.ani;
						bf2.boneName = "left_hand";
						bf2.followBoneRotation = true;
						bf2.followZPosition = false;
						bf2.followFlip = true;
						bf2.flipX = m_Cha.ani.Skeleton.FlipX;
					}
					tran2.localPosition = new Vector3(0f,0f,0.011f);
					tran2.GetComponent<Rigidbody>().isKinematic = true;
					m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(206, false);
					SceneController.Get().GetInteractiveFieldByID(206).hasTaken = true;
					AudioController.Play("ABI_pickup_key",this.transform.position);
					break;
				case 92://pickup eye
					Transform tran3 = sceneTrigger.transform.parent;
					tran3.SetParent(m_Cha.tinyObject);
					BoneFollower bf3 = tran3.GetComponent<BoneFollower>();
					// Unlike cases 31 and 32, no follower is added when the item has none.
					if (bf3) {
						bf3.enabled = true;
					}
					tran3.localPosition = new Vector3(tran3.localPosition.x, tran3.localPosition.y, 0.01f);
					sceneTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(224, false);
					SceneController.Get().SetInteractiveFieldByID(225, true);
					SceneController.Get().GetInteractiveFieldByID(224).hasTaken = true;
					// Field 225 and trigger 93 are enabled while the eye is held, and the eye's
					// throw turns 225 off and 93 off again.
					SceneController.Get().SetTriggerByID(93, true);
					AudioController.Play("ABI_pickup",this.transform.position);
					break;
				default:
					break;
				}
			}
			break;

		case "A_Abi_pushbuttons":
			// Trigger 4 with connected object 1 takes priority and plays "push" on animation 9.
			// Otherwise trigger 37 plays the click on animation 16. The button sound plays either
			// way.
			if (SceneController.Get().GetTriggerByID(4) && SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(1)) {
				SceneController.Get().PlayAnimation(9, "push", false, true, 1f);
			} else if (SceneController.Get().GetTriggerByID(37) && SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(1)) {
				SceneController.Get().PlayAnimation(16, "happyrobothome_click", false, true, 1f);
			}
			AudioController.Play("abi_button",this.transform.position);
			break;
		case "A_Abi_pickuplight":
			// Light 8 is switched off and hung from the right hand with a fixed -28 degree initial
			// rotation and a 0.15 offset, without following the bone's rotation.
			Transform lightTrans = SceneController.Get().GetSkeletonAnimationByID(8).transform;
			SceneController.Get().PlayAnimation(8, "off", false, true, 1f);
			lightTrans.SetParent(m_Cha.tinyObject);
			BoneFollower bf4 = lightTrans.gameObject.AddComponent<BoneFollower>();
			bf4.SkeletonRenderer = m_Cha.ani;
			bf4.boneName = "right_hand";
			bf4.followBoneRotation = false;
			bf4.followZPosition = false;
			bf4.followFlip = true;
			bf4.flipX = m_Cha.ani.Skeleton.FlipX;
			bf4.initRotation = new Vector3(0f, 0f, -28f);
			bf4.offset = new Vector3(0.15f, 0.15f, 0f);
			lightTrans.localPosition = new Vector3(0f,0f,-0.01f);
			lightTrans.localRotation = Quaternion.Euler(0f, 0f, 28f);
			lightTrans.localScale = new Vector3(1f,1f,1f);
			m_Cha.holdTinyObject = true;
			AudioController.Play("ABI_reachlight",this.transform.position);
			break;

		case "A_Abi_turnaround_changehand":
			Transform hand = SceneController.Get().GetSkeletonAnimationByID(8).transform;
			BoneFollower bf5 = hand.transform.GetComponent<BoneFollower>();
			// The cached bone is cleared together with the name change, so the right_hand bone is
			// not kept after the light switches hands.
			bf5.bone = null;
			bf5.boneName = "left_hand";
			break;
		case "A_Abi_insertlight":
			// Light 8 is destroyed and also removed from the registry, so later
			// GetSkeletonAnimationByID(8) checks find nothing.
			Destroy(SceneController.Get().GetSkeletonAnimationByID(8).gameObject);
			SceneController.Get().RemoveAnimationDic(8);
			GameObject go = Instantiate(Resources.Load(GameController.Get().GetObjectFromResourceDic(103))) as GameObject;
			DD_Character02 dd = SceneController.Get().GetCharacterByID(2) as DD_Character02;
			dd.holdBulb = true;
			go.transform.SetParent(dd.transform);
			// The bulb stays inactive while its follower is configured on DD's hand, and is
			// activated only after the shop obstacle is disabled.
			go.SetActive(false);
			BoneFollower bulbFollower = go.AddComponent<BoneFollower>();
			bulbFollower.boneName = "DD_hand6";
			bulbFollower.SkeletonRenderer = dd.ani;
			bulbFollower.followBoneRotation = true;
			bulbFollower.followZPosition = false;
			bulbFollower.followFlip = false;
			bulbFollower.flipX = dd.ani.Skeleton.FlipX;
			GameObject.Find("Scene_02/Obstacles/Shop/ShopObstacle").SetActive(false);
			go.SetActive(true);
			m_Cha.holdTinyObject = false;
			AudioController.Play("ABI_interactwithdd3",this.transform.position);
			break;
		case "A_Abi_getwire":
			SceneTrigger wire = SceneController.Get().GetTriggerByID(36);
			if (wire) {
				Transform tran = wire.transform.parent;
				// Raises the wire's sorting order to 10 before attaching it to the left hand with
				// a 0.3 upward offset.
				tran.GetComponent<SpriteRenderer>().sortingOrder = 10;
				tran.SetParent(m_Cha.tinyObject);
				BoneFollower bf = tran.gameObject.AddComponent<BoneFollower>();
				bf.SkeletonRenderer = m_Cha.ani;
				bf.boneName = "left_hand";
				bf.followBoneRotation = false;
				bf.followZPosition = false;
				bf.followFlip = true;
				bf.initRotation = Vector3.zero;
				bf.offset = new Vector3(0f, 0.3f, 0f);
				bf.flipX = m_Cha.ani.Skeleton.FlipX;
				tran.localPosition = new Vector3(0f, 0f, 0.01f);
				m_Cha.holdTinyObject = true;
				AudioController.Play("ABI_reachtheTV",this.transform.position);
			}
			break;

		case "A_Abi_pullcurtain":
			GameObject.Find("Scene_02/StaticObject/Part4/Animations/s02_2F_window1").GetComponent<Animation>().Play();
			GameObject.Find("Scene_02/StaticObject/Part4/Animations/s02_2F_window3").GetComponent<Animation>().Play();
			AudioController.Play("windowshade_open",this.transform.position);
			break;

		case "A_Abi_openletter":
			// Opening a letter activates its panel and plays the scale and alpha tweens forward.
			// Closing plays them in reverse, and CloseLetter hides the panel afterwards.
			GameObject go1 = GameObject.Find("UI Root/UI").transform.Find("Lecture").gameObject;
			go1.SetActive(true);
			go1.GetComponent<TweenScale>().PlayForward();
			go1.GetComponent<TweenAlpha>().PlayForward();
			break;
		case "A_Abi_openletter2":
			GameObject go3 = GameObject.Find("UI Root/UI").transform.Find("Lecture_2").gameObject;
			go3.SetActive(true);
			go3.GetComponent<TweenScale>().PlayForward();
			go3.GetComponent<TweenAlpha>().PlayForward();
			break;
		case "A_Abi_closeletter":
			GameObject go2 = GameObject.Find("UI Root/UI/Lecture");
			go2.GetComponent<TweenScale>().PlayReverse();
			go2.GetComponent<TweenAlpha>().PlayReverse();
			StartCoroutine(CloseLetter("UI Root/UI/Lecture"));
			break;
		case "A_Abi_closeletter2":
			GameObject go4 = GameObject.Find("UI Root/UI/Lecture_2");
			go4.GetComponent<TweenScale>().PlayReverse();
			go4.GetComponent<TweenAlpha>().PlayReverse();
			StartCoroutine(CloseLetter("UI Root/UI/Lecture_2"));
			break;

		case "S_Abi_climbdown1":
			AudioController.Play("ABI_footstep",this.transform.position);
			break;
		case "S_Abi_happy":
			AudioController.Play("ABI_laugh", this.transform.position);
			break;
		case "D_Abi_00001":
			// Queues dialogue 20095 for character 1 and plays the talk sound.
			DialogueMgr.Get().AddDialogue(1,20095, false, 0, 0f, string.Empty, false, DialogueMgr.LocationType.None, false);
			AudioController.Play("ABI_talk",this.transform.position);
			break;

		case "A_Abi_geteye":
			// transform.Find also finds inactive children, so the hidden eye can be fetched and
			// then shown.
			Transform eye = GameObject.Find("Scene_02/DynamicObject/Part1").transform.Find("eye");
			eye.SetParent(m_Cha.tinyObject);
			eye.gameObject.SetActive(true);
			BoneFollower bf6 = eye.gameObject.AddComponent<BoneFollower>();
			bf6.SkeletonRenderer = m_Cha.ani;
			bf6.boneName = "left_hand";
			bf6.followBoneRotation = false;
			bf6.followZPosition = false;
			bf6.followFlip = true;
			bf6.initRotation = Vector3.zero;
			bf6.offset = new Vector3(0.14f, 0.04f, 0f);
			bf6.flipX = m_Cha.ani.Skeleton.FlipX;
			eye.localPosition = new Vector3(0f, 0f, 0.01f);
			m_Cha.holdTinyObject = true;
			// Records the eye as trigger 92, so a later throw or pickup of the eye takes the case
			// 92 path.
			m_Cha.pickUpItemTriggerID = 92;
			SceneController.Get().SetInteractiveFieldByID(225, true);
			SceneController.Get().SetTriggerByID(93, true);
			break;

		case "A_Abi_inserteye":
			// The eye's trigger is unregistered and destroyed, and the eye child under skeleton 23
			// is destroyed too.
			SceneTrigger eyeWireTrigger = SceneController.Get().GetTriggerByID(92);
			SceneController.Get().RemoveTriggerByID(92);
			Destroy(eyeWireTrigger.transform.parent.gameObject);
			Destroy(SceneController.Get().GetSkeletonAnimationByID(23).transform.Find("eye").gameObject);
			m_Cha.holdTinyObject = false;
			AudioController.Play("ABI_pusheye",this.transform.position);
			AudioController.Play("chefHaveEye", SceneController.Get().GetSkeletonAnimationByID(23).transform.position, null);
			break;

		case "S_Abi_carnoise":
			AudioController.Play("AutoCarAlarmHorn_loop3",this.transform.position);
			break;
		case "S_Abi_stop":
			// Stops only the normal move sound; the metal one is not stopped here.
			AudioController.Stop( "ABI_move");
			break;

		case "S_Abi_seesaw":
			AudioController.Play("ABI_jump_metal",this.transform.position);
			break;
		case "S_Abi_seesaw2":
			AudioController.Play("ABI_jump_sand",this.transform.position);
			break;
		case "S_ABI_sandjump2":
			AudioController.Play("ABI_wavebody",this.transform.position);
			break;
		case "S_ABI_sandjump":
			AudioController.Play("ABI_surfsand",this.transform.position);
			break;
		case "S_Abi_adboard":
			AudioController.Play("ABI_jump_metal",this.transform.position);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Gives the reverse tweens 0.3 seconds, then resets the panel's scroll view and deactivates
	/// the panel. The panel is looked up again by path, which works because it is still active.
	/// </summary>
	IEnumerator CloseLetter(string path) {
		yield return new WaitForSeconds(0.3f);
		GameObject obj = GameObject.Find(path);
		obj.GetComponentInChildren<UIScrollView>().ResetPosition();
		obj.SetActive(false);
	}

	/// <summary>
	/// Example: moving from x 2 to x 5 over 1.5 seconds gives 2 units per second. Update stops the
	/// move once x passes the target going right.
	/// </summary>
	public void StartMoveX(float targetX, float time) {
		m_ChangeX = true;
		m_TargetX = targetX;
		m_ChangeXPerSecond = (m_TargetX - transform.position.x)/time;
	}

	void Update()
	{
		if(m_ClimbUp)
		{
			// Example: with points at y 0 and y 4, a curve value of 0.25 places the character at y
			// 1.
			transform.position = m_ClimbPointArray[curFloor-1].position + climbUpCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor].position-m_ClimbPointArray[curFloor-1].position);
			m_CurTime = m_CurTime + Time.deltaTime;
			if(m_CurTime > m_Duration)
			{
				// Snaps to the exact end point, because the last frame's curve value may fall
				// short of or past the end.
				transform.position = m_ClimbPointArray[curFloor].position;
				m_ClimbUp = false;
			}
		}

		if(m_ClimbDown)
		{
			// Starts at the floor above and moves back toward point curFloor as the curve value
			// grows.
			transform.position = m_ClimbPointArray[curFloor+1].position - climbDownCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor+1].position-m_ClimbPointArray[curFloor].position);
			m_CurTime = m_CurTime + Time.deltaTime;
			if(m_CurTime > m_Duration)
			{
				transform.position = m_ClimbPointArray[curFloor].position;
				m_ClimbDown = false;
			}
		}

		if (m_ClimbDownSlide) {
			// The direction is recomputed every frame. The slide ends when y reaches or drops
			// below the ground point's y, and then snaps to that point so it does not overshoot.
			Vector3 dir = (m_ClimbPointArray[0].position - transform.position).normalized;
			transform.position += dir * Time.deltaTime * 3f;
			if (transform.position.y <= m_ClimbPointArray[0].position.y) {
				transform.position = m_ClimbPointArray[0].position;
				m_ClimbDownSlide = false;
				m_Cha.ClimbLadder(false);
				ChangeToState("ABI_stay1",0, false);
				curFloor = 0;
				// Light 8 is checked for existence because A_Abi_insertlight may have destroyed
				// it.
				if (m_Cha.holdTinyObject && SceneController.Get().GetSkeletonAnimationByID(8)) {
					Transform light = SceneController.Get().GetSkeletonAnimationByID(8).transform;
					if (light.parent == m_Cha.tinyObject) {
						light.localPosition = new Vector3(light.localPosition.x, light.localPosition.y, 0.01f);
					}
				}
			}
		}

		if (m_ChangeX) {
			transform.position += new Vector3(m_ChangeXPerSecond * Time.deltaTime, 0f, 0f);
			// On arrival the move snaps to the target x and returns to ABI_stay1 on track 0.
			if (transform.position.x > m_TargetX) {
				transform.position = new Vector3(m_TargetX, transform.position.y, transform.position.z);
				ChangeToState("ABI_stay1", 0, false);
				m_ChangeX = false;
			}
		}

		//check footstep sound
		m_RaycastTime += Time.deltaTime;
		// Subtracting 0.1 instead of resetting to zero keeps the check on a steady 0.1-second
		// rhythm even when frames run long.
		if (m_RaycastTime > 0.1f) {
			m_RaycastTime -= 0.1f;
			// While walking over the Sound2 layer, the normal move sound is stopped with a 0.1
			// argument and the metal one starts. Leaving that layer swaps them back. Each swap
			// happens only once, because the metal sound's playing state is checked first.
			if (curState == "ABI_walk1" && Physics.Raycast(transform.position, Vector3.down,0.5f, LayerMask.GetMask("Sound2"))) {
				if (!AudioController.IsPlaying("ABI_move_metal")) {
					AudioController.Stop( "ABI_move", 0.1f);
					AudioController.Play( "ABI_move_metal", this.transform );
				}
			} else if (curState == "ABI_walk1" && AudioController.IsPlaying("ABI_move_metal")) {
				AudioController.Stop( "ABI_move_metal", 0.1f);
				AudioController.Play( "ABI_move", this.transform );
			}
		}
	}
}
