/*
 * Drives one character from its Spine animation callbacks: when a named animation starts,
 * completes or ends, or when a keyframe event fires, it plays sounds, spawns effects, chains to
 * the next animation state and changes flags on the DD_Character07 on the same GameObject. Start
 * handlers mostly play audio. Completion handlers step through the jump phases and scripted
 * sequences. The event handler attaches carried items to a hand bone or releases them, and presses
 * scene buttons. Jump and Update form a separate gravity jump: Jump sets the vertical speed and
 * starts "DD_jump1_1", and while useGravity is on, Update moves the controller each frame until it
 * lands.
 */
using UnityEngine;

public sealed class DD_AnimationStateListener07 : AnimationStateListener
{
	/// <summary>
	/// Filled in Awake from the same GameObject; every handler dereferences it without a null
	/// check.
	/// </summary>
	private DD_Character07 m_Cha;

	/// <summary>
	/// When true, Update moves the character controller by m_jumpVelocity each frame;
	/// SimulationGravity sets it, and Jump does not.
	/// </summary>
	public bool useGravity;

	/// <summary>
	/// Only y is assigned in this class and the field is private, so x stays zero and the gravity
	/// move is purely vertical.
	/// </summary>
	private Vector2 m_jumpVelocity;

	private Vector3 m_jumpTarget;

	private bool m_JumpStart;

	/// <summary>
	/// Set by Jump and cleared on landing in Update; while it is set, completing "DD_jump1_1" skips
	/// handing the stored jump speed to the character.
	/// </summary>
	private bool m_JumpCantControl;

	/// <summary>
	/// Becomes true in Update on the first grounded frame with downward speed; read through
	/// JumpComplete and reset by Jump.
	/// </summary>
	private bool m_JumpComplete;

	private void Awake()
	{
		m_Cha = GetComponent<DD_Character07>();
	}

	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);
		// Dispatches on the name of the animation now on the track; names not listed get only the
		// base handling.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		case "DD_jump1_1":
		case "DD_jump1_1_body":
			AudioController.Play("DD_jump1_1", base.transform.position);
			break;
		case "DD_talk_body":
			// The body stays locked until "DD_talk_body" completes in HandleComplete; while it is
			// locked, DD_Character07 starts no jump.
			m_Cha.lockBody = true;
			break;
		case "DD_button_shopfirstfloor":
			AudioController.Play("DD_light_powerup", base.transform.position);
			break;
		case "DD_jump1_3":
		case "DD_jump1_3_body":
		{
			AudioController.Play("DD_jump1_3", base.transform.position);
			// The landing effect is spawned at the character's position and is not parented or
			// destroyed here.
			GameObject effect = Object.Instantiate(m_Cha.jumpEffect);
			effect.transform.position = m_Cha.transform.position;
			break;
		}
		case "DD_greetings":
			AudioController.Play("DD_greetings", base.transform.position);
			break;
		case "DD_interactwithabi":
			AudioController.Play("DD_handup", base.transform.position);
			break;
		case "DD_jumpdowntoseesaw2":
			AudioController.Play("DD_jump1_3", base.transform.position);
			break;
		}
	}

	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);
		// Many cases chain to the next state here, so scripted sequences play their clips in a
		// fixed order.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		case "DD_stay":
		{
			// When the idle clip ends, another idle is drawn at random from the character so the
			// idle loop varies.
			string nextState = m_Cha.RandomIdleState();
			ForceChangeToState(nextState, trackIndex);
			break;
		}
		case "DD_jump1_1":
			// In a gravity jump started by Jump, the character's own horizontal jump setup is
			// skipped; in either case the track moves on to jumpState2.
			if (!m_JumpCantControl)
			{
				m_Cha.jump = true;
				m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
				m_Cha.SetFinishJumpState1(true);
			}
			ChangeToState(m_Cha.jumpState2, trackIndex);
			break;
		case "DD_jump1_1_body":
			// Split-body version: restores the speed saved when the jump was pressed, then moves
			// the body on this track and the feet on track 1 to the second phase together.
			m_Cha.jump = true;
			m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
			m_Cha.SetFinishJumpState1(true);
			ChangeToState("DD_jump1_2_body", trackIndex);
			ChangeToState("DD_jump1_2_feet", 1);
			break;
		case "DD_switchcharacter":
			m_Cha.canControl = true;
			changeComplete = true;
			break;
		case "DD_jumpdownfromseesaw":
			// Snaps x to a fixed scene coordinate and keeps y and z, so the following "DD_stay"
			// starts from a known spot.
			base.transform.position = new Vector3(298.7413f, base.transform.position.y, base.transform.position.z);
			ChangeToState("DD_stay", trackIndex);
			break;
		case "DD_jumpdownfromseesaw_revert":
			base.transform.position = new Vector3(302.9756f, base.transform.position.y, base.transform.position.z);
			ChangeToState("DD_stay", trackIndex);
			break;
		case "DD_interactwithabi":
			// Clearing dontChangeState lets DD_Character07.Update pick animation states again
			// after the scripted interaction.
			m_Cha.dontChangeState = false;
			break;
		case "DD_interactwithabi2":
		{
			m_Cha.dontChangeState = false;
			Vector3 localPosition = m_Cha.transform.localPosition;
			// Local z is reset to zero once the second interaction clip ends.
			localPosition.z = 0f;
			m_Cha.transform.localPosition = localPosition;
			break;
		}
		case "DD_interactwithabi3":
			m_Cha.dontChangeState = false;
			LoadAsynObject.Get().LoadObject(104, new Vector3(310.8f, 114.1738f, 0.03f), true, true);
			break;
		case "DD_trytoopenshipgate":
			// Shifts forward by a fixed offset before the second clip; that clip's completion then
			// enters "DD_trytoopenshipgate_stay" with forceReset.
			base.transform.position += new Vector3(1.283175f, 0f, 0f);
			ChangeToState("DD_trytoopenshipgate2", trackIndex);
			break;
		case "DD_trytoopenshipgate2":
			ChangeToState("DD_trytoopenshipgate_stay", trackIndex, forceReset: true);
			break;
		case "DD_trytoopenshipgate_getup":
			ChangeToState("DD_stay", trackIndex);
			break;
		case "DD_walk4":
			base.transform.position += new Vector3(3.213f, 0f, 0f);
			ChangeToState("DD_stay", trackIndex);
			// Needs the main camera to carry a legacy Animation component holding
			// "CameraAnimation1".
			Camera.main.GetComponent<Animation>().Play("CameraAnimation1");
			break;
		case "DD_talk_body":
			m_Cha.lockBody = false;
			break;
		case "DD_jumpdowntoseesaw":
			AudioController.Play("DD_jumpdownfromseesaw", base.transform.position);
			break;
		}
	}

	protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
	{
		base.HandleEnd(state, trackIndex);
		// End fires when the landing phase leaves the track; the jump preparation flags are
		// cleared so a new jump can start.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		case "DD_jump1_3":
		{
			m_Cha.SetPrepareJump(false);
			m_Cha.canMoveWhenPrepareJump = true;
			string nextState = m_Cha.RandomIdleState();
			ChangeToState(nextState, trackIndex);
			break;
		}
		case "DD_jump1_3_body":
			m_Cha.SetPrepareJump(false);
			m_Cha.canMoveWhenPrepareJump = true;
			ChangeToState("DD_stay_body", trackIndex);
			break;
		}
	}

	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);
		// "A_" events change gameplay state or scene objects, while every "S_" event here only
		// plays a sound at the character's position.
		switch (e.Data.Name)
		{
		case "A_DD_pickup":
		{
			// A pickup is ignored while something is already held, so a repeated event cannot grab
			// a second item.
			if (m_Cha.holdTinyObject)
			{
				break;
			}
			SceneTrigger trigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
			// The carried item is the parent of the trigger chosen by pickUpItemTriggerID; trigger
			// ids other than 7102, 7201 and 7202 do nothing.
			Transform itemTransform = trigger.transform.parent;
			switch (m_Cha.pickUpItemTriggerID)
			{
			case 7102:
			{
				// The item is reparented under tinyObject and pinned to bone "DD_hand9" through a
				// BoneFollower, reusing one if it exists; the offset holds it 0.25 units below the
				// bone.
				itemTransform.SetParent(m_Cha.tinyObject);
				BoneFollower boneFollower = itemTransform.GetComponent<BoneFollower>();
				if (!boneFollower)
				{
					boneFollower = itemTransform.gameObject.AddComponent<BoneFollower>();
				}
				boneFollower.SkeletonRenderer = m_Cha.ani;
				boneFollower.boneName = "DD_hand9";
				boneFollower.followBoneRotation = false;
				boneFollower.followZPosition = false;
				boneFollower.followFlip = true;
				boneFollower.flipX = m_Cha.ani.Skeleton.FlipX;
				boneFollower.initRotation = Vector3.zero;
				boneFollower.offset = new Vector3(0f, -0.25f, 0f);
				itemTransform.localPosition = new Vector3(itemTransform.localPosition.x, itemTransform.localPosition.y, 0.01f);
				boneFollower.enabled = true;
				// Kinematic so physics no longer moves it; its interactive field is switched off
				// and marked taken so it cannot be picked up again while carried.
				itemTransform.GetComponent<Rigidbody>().isKinematic = true;
				m_Cha.holdTinyObject = true;
				SceneController.Get().SetInteractiveFieldByID(trigger.triggerID, flag: false);
				SceneController.Get().GetInteractiveFieldByID(trigger.triggerID).hasTaken = true;
				AudioController.Play("SeedPicked", base.transform.position);
				break;
			}
			case 7201:
			case 7202:
			{
				itemTransform.SetParent(m_Cha.tinyObject);
				BoneFollower boneFollower = itemTransform.GetComponent<BoneFollower>();
				if (!boneFollower)
				{
					boneFollower = itemTransform.gameObject.AddComponent<BoneFollower>();
				}
				boneFollower.SkeletonRenderer = m_Cha.ani;
				boneFollower.boneName = "DD_hand9";
				boneFollower.followBoneRotation = false;
				boneFollower.followZPosition = false;
				boneFollower.followFlip = true;
				boneFollower.flipX = m_Cha.ani.Skeleton.FlipX;
				boneFollower.initRotation = Vector3.zero;
				itemTransform.localPosition = new Vector3(itemTransform.localPosition.x, itemTransform.localPosition.y, 0.01f);
				boneFollower.enabled = true;
				itemTransform.GetComponent<Rigidbody>().isKinematic = true;
				// Bridge tiles also lose gravity; the intro priority drops to 4 while carried, and
				// Picked notifies the tile.
				itemTransform.GetComponent<Rigidbody>().useGravity = false;
				BridgeTile bridgeTile = itemTransform.GetComponent<BridgeTile>();
				bridgeTile.intro.GetComponent<InteractiveFieldTest>().priority = 4;
				bridgeTile.Picked();
				m_Cha.holdTinyObject = true;
				SceneController.Get().SetInteractiveFieldByID(trigger.triggerID, flag: false);
				SceneController.Get().GetInteractiveFieldByID(trigger.triggerID).hasTaken = true;
				AudioController.Play("ABI_pickup", base.transform.position);
				break;
			}
			}
			break;
		}
		case "A_DD_putdown":
		{
			if (!m_Cha.holdTinyObject)
			{
				break;
			}
			// The held item is located again through the SceneTrigger under tinyObject rather than
			// through pickUpItemTriggerID.
			SceneTrigger heldTrigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
			Transform heldTransform = heldTrigger.transform.parent;
			switch (heldTrigger.triggerID)
			{
			case 7102:
			{
				// The item is returned to the items container and its follower is destroyed so it
				// stops tracking the hand.
				heldTransform.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
				BoneFollower follower = heldTransform.GetComponent<BoneFollower>();
				if (follower != null)
				{
					Object.Destroy(follower);
				}
				// Local z is taken from the character's world z minus 0.03.
				heldTransform.localPosition = new Vector3(heldTransform.localPosition.x, heldTransform.localPosition.y, m_Cha.transform.position.z - 0.03f);
				Rigidbody body = heldTrigger.GetComponentInParent<Rigidbody>();
				body.isKinematic = false;
				// Pushes with a force of -50 on x when the skeleton is flipped and +50 otherwise.
				body.AddForce(new Vector3((!m_Cha.ani.Skeleton.FlipX) ? 50 : (-50), 0f, 0f));
				m_Cha.holdTinyObject = false;
				SceneController.Get().SetInteractiveFieldByID(heldTrigger.triggerID, flag: true);
				SceneController.Get().GetInteractiveFieldByID(heldTrigger.triggerID).hasTaken = false;
				break;
			}
			case 7201:
			case 7202:
			{
				heldTransform.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
				BoneFollower follower = heldTransform.GetComponent<BoneFollower>();
				if (follower != null)
				{
					Object.Destroy(follower);
				}
				BridgeTile bridgeTile = heldTransform.GetComponent<BridgeTile>();
				// canBuildBridge chooses between laying the tile kinematic through BuildBridge and
				// dropping it under gravity with the same push.
				if (m_Cha.canBuildBridge)
				{
					Rigidbody body = heldTrigger.GetComponentInParent<Rigidbody>();
					body.isKinematic = true;
					bridgeTile.BuildBridge();
					AudioController.Play("TileThrowWater", base.transform.position);
				}
				else
				{
					Rigidbody body = heldTrigger.GetComponentInParent<Rigidbody>();
					body.isKinematic = false;
					body.useGravity = true;
					body.AddForce(new Vector3((!m_Cha.ani.Skeleton.FlipX) ? 50 : (-50), 0f, 0f));
				}
				// Priority 3 once the tile has a positive index, otherwise 4; canBuildBridge is
				// cleared after every drop.
				bridgeTile.intro.GetComponent<InteractiveFieldTest>().priority = ((bridgeTile.index > 0) ? 3 : 4);
				m_Cha.holdTinyObject = false;
				m_Cha.canBuildBridge = false;
				SceneController.Get().SetInteractiveFieldByID(heldTrigger.triggerID, flag: true);
				SceneController.Get().GetInteractiveFieldByID(heldTrigger.triggerID).hasTaken = false;
				break;
			}
			}
			break;
		}
		case "A_DD_pushbuttons":
			// Triggers 4, 39, 37 and 63 are tested in that order; the first whose connect object 2
			// is found plays its animation and sound, and the break skips the rest.
			if (SceneController.Get().GetTriggerByID(4) && SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(2))
			{
				SceneController.Get().PlayAnimation(9, "push", run: false, fixTime: true);
				AudioController.Play("DD_pushbutton", base.transform.position);
				break;
			}
			if (SceneController.Get().GetTriggerByID(39) && SceneController.Get().GetTriggerByID(39).GetConnetObjectByID(2))
			{
				SceneController.Get().PlayAnimation(18, "buttonshopfirstfloor_open", run: false, fixTime: true);
				AudioController.Play("DD_handle", base.transform.position);
				break;
			}
			if (SceneController.Get().GetTriggerByID(37) && SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(2))
			{
				SceneController.Get().PlayAnimation(16, "happyrobothome_click", run: false, fixTime: true);
				AudioController.Play("abi_button", base.transform.position);
				break;
			}
			if (SceneController.Get().GetTriggerByID(63) && SceneController.Get().GetTriggerByID(63).GetConnetObjectByID(2))
			{
				SceneController.Get().PlayAnimation(19, "buttonshopfinaldoor_press", run: false, fixTime: true);
				SceneController.Get().PlayAnimation(20, "door_open", run: false, fixTime: true);
				GameObject.Find("Scene_02/Light/shop2F_light").transform.Find("Light4").gameObject.SetActive(value: true);
				AudioController.Play("DD_rollinggate_button", base.transform.position);
				EffectMgr.Get().AddEffect(20001, Vector3.zero);
			}
			break;
		case "A_DD_falltoseesaw":
		{
			// Snaps x and y onto skeleton animation 12 and keeps the character's own z.
			Vector3 position = SceneController.Get().GetSkeletonAnimationByID(12).transform.position;
			base.transform.position = new Vector3(position.x, position.y, base.transform.position.z);
			break;
		}
		case "A_DD_interact":
			SceneController.Get().PlayAnimation(1, "ABI_interactwithdd", run: false, fixTime: true);
			break;
		case "S_DD_sit":
			AudioController.Play("DD_sitdwon", base.transform.position);
			break;
		case "S_DD_knockdoor":
			AudioController.Play("DD_trytoopenshipgate", base.transform.position);
			break;
		case "S_DD_walk":
			// Footstep sound: water on a bridge; grass when a 0.5-unit downward ray hits layer
			// "Sound1"; the default sound otherwise.
			if (m_Cha.IsOnBridge())
			{
				AudioController.Play("DDMoveOnWater", base.transform.position);
			}
			else if (Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound1")))
			{
				AudioController.Play("DD_move_grass", base.transform.position);
			}
			else
			{
				AudioController.Play("DD_move", base.transform.position);
			}
			break;
		case "S_DD_hitseesaw":
			AudioController.Play("DD_touchseesaw", base.transform.position);
			break;
		case "S_DD_seesaw":
		case "S_DD_ground":
			AudioController.Play("DD_jump1_3", base.transform.position);
			break;
		case "S_DD_sandjump":
			AudioController.Play("DD_surfsand", base.transform.position);
			break;
		}
	}

	public void Jump()
	{
		// Starts a gravity jump. SimulationGravity(true) must also be called, or Update never
		// applies the speed.
		m_jumpVelocity.y = m_Cha.jumpSpeed;
		m_JumpComplete = false;
		m_JumpCantControl = true;
		ChangeToState("DD_jump1_1", 0);
	}

	public bool JumpComplete()
	{
		return m_JumpComplete;
	}

	public void SimulationGravity(bool gravity)
	{
		useGravity = gravity;
	}

	private void Update()
	{
		if (useGravity)
		{
			// Moves first, then subtracts gravity. For example, with jumpSpeed 10, gravity 20 and
			// deltaTime 0.02, the character rises 0.2 and the speed becomes 9.6.
			m_Cha.controller.Move(new Vector3(m_jumpVelocity.x, m_jumpVelocity.y, 0f) * Time.deltaTime);
			m_jumpVelocity.y -= m_Cha.gravity * Time.deltaTime;
			bool isGrounded = m_Cha.controller.isGrounded;
			// Requiring downward speed keeps a grounded first frame of the ascent from counting as
			// a landing.
			if (isGrounded && m_jumpVelocity.y < 0f)
			{
				// After landing, the speed is held at a small downward value (gravity 20 and dt
				// 0.02 give -0.4), which keeps the controller pressed against the floor.
				m_jumpVelocity.y = (0f - m_Cha.gravity) * Time.deltaTime;
				m_JumpComplete = true;
				m_JumpCantControl = false;
			}
		}
	}
}
