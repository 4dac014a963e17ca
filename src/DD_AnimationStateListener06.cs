/*
 * Responds to Spine animation callbacks for the character component that sits on the same
 * GameObject, branching on the current animation's name or on the fired event's name. Start,
 * complete and end callbacks mostly play sounds, spawn effects, set character flags or chain into
 * the next animation state. Event callbacks do the heavier work: they attach items to the
 * character's hand bone with a BoneFollower, release them back into the scene with physics, and
 * switch puzzle objects on or off. The character's holdTinyObject, pickUpItemTriggerID, tinyObject
 * and ani are shared across handlers, and each pickup branch sets what a later putdown or throw
 * branch reads.
 */
using UnityEngine;
using Spine;

public sealed class DD_AnimationStateListener06 : AnimationStateListener
{
	/// <summary>
	/// Cached in Awake. Every handler dereferences it, so a GameObject without DD_Character06
	/// throws on the first callback that reaches a case using it.
	/// </summary>
	private DD_Character06 m_Cha;
	
	private void Awake()
	{
		m_Cha = GetComponent<DD_Character06>();
	}
	
	/// <summary>
	/// Calls the base first, then switches on the name of the entry now current on this track.
	/// Names not listed reach the empty default case.
	/// </summary>
	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);
		// The name comes from GetCurrent(trackIndex), so a track with no current entry would throw
		// here.
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		default:
			break;
		case "DD_memoryscene_hearabi2":
			AudioController.Play("DDFoundABI", this.transform.position);
			break;
		case "DD_memoryscene_hearabi3":
			AudioController.Play("DDLookDownABI", this.transform.position);
			break;
		// The jump-start names do nothing on start; their follow-up runs when DD_jump1_1
		// completes.
		case "DD_jump1_1":
		case "DD_jump1_1_body":
			break;
		case "DD_talk_body":
			// Set here and cleared when the same animation completes, so the flag stays on for the
			// length of the talk animation.
			m_Cha.lockBody = true;
			break;
		case "DD_jump1_3":
		case "DD_jump1_3_body":
			AudioController.Play("DD_jump1_3", this.transform.position);
			// Clones the character's effect prefab at the character's position; the same prefab is
			// reused for A_DD_electricroomhit.
			var jumpEffect = GameObject.Instantiate(m_Cha.jumpEffect);
			jumpEffect.transform.position = m_Cha.transform.position;
			break;
		case "DD_greetings":
			AudioController.Play("DD_greetings", this.transform.position);
			break;
		case "DD_interactwithabi":
			AudioController.Play("DD_handup", this.transform.position);
			break;
		case "DD_pickupobject":
		case "DD_pickupobject3":
		case "DD_pickupobject4":
			// Only these three pickup trigger IDs involve a NapkinListener. The skeleton
			// registered under the same ID must carry one, or GrabByDD is called on null.
			if ((m_Cha.pickUpItemTriggerID == 6407 || m_Cha.pickUpItemTriggerID == 6408 || m_Cha.pickUpItemTriggerID == 6409))
			{
				var skeletonAni = SceneController.Get().GetSkeletonAnimationByID(m_Cha.pickUpItemTriggerID);
				var napkin = skeletonAni.GetComponent<NapkinListener>();
				napkin.GrabByDD();
			}
			break;
		case "DD_thrownapkin":
			// Expects the held object under tinyObject to have a NapkinListener in its children.
			m_Cha.tinyObject.GetComponentInChildren<NapkinListener>().DDThrow();
			break;
		case "DD_getthecactus":
			// Sets the skeleton with ID 6403 to local z -0.01, the same z the 64xx attach branches
			// give held items.
			var cactus = SceneController.Get().GetSkeletonAnimationByID(6403);
			var catusPos = cactus.transform.localPosition;
			catusPos.z = -0.01f;
			cactus.transform.localPosition = catusPos;
			break;
		case "DD_whaleshipfirstdoor_interactive":
			AudioController.Play("DD_destroythedoorbar", this.transform.position);
			break;
		case "DD_electricroom_pulledbyABI2":
			AudioController.Play("DDStuckByABI", this.transform.position);
			break;
		case "DD_putdownpad2":
			// Acts only while something is held. Only the items with trigger IDs 6302 and 6303
			// make both look-at objects fire.
			if (m_Cha.holdTinyObject)
			{
				var trigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				if ((trigger.triggerID == 6302 || trigger.triggerID == 6303))
				{
					// Absolute scene paths; if either object is renamed or moved, Find returns
					// null and the call throws.
					GameObject.Find("Scene/Puzzles/Puzzle-3/Triggers/Check/LookAtRight").GetComponent<LookAtDirection>().LookAt();
					GameObject.Find("Scene/Puzzles/Puzzle-3/Triggers/Check/LookAtLeft").GetComponent<LookAtDirection>().LookAt();
				}
			
			}
			break;
		}
	}
	
	/// <summary>
	/// Runs each time an entry completes a pass. loopCount is passed to the base only.
	/// </summary>
	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		default:
			break;
		case "DD_rescueABI3":
			// Returns to DD_stay and at the same moment plays ABI_stay1 on skeleton 1.
			ChangeToState("DD_stay", trackIndex, true);
			SceneController.Get().PlayAnimation(1, "ABI_stay1");
			break;
		case "DD_stay":
			// Each pass of DD_stay picks a new random idle through the forcing variant, so the
			// idle animations vary from pass to pass.
			string nextState = m_Cha.RandomIdleState();
			ForceChangeToState(nextState, trackIndex);
			break;
		case "DD_jump1_1":
			// Completing the first jump phase starts the airborne part: it sets the jump flag and
			// the horizontal speed from GetPrepareJumpSpeed, marks phase one finished, then moves
			// to whichever second-phase state the character names.
			m_Cha.jump = true;
			m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
			m_Cha.SetFinishJumpState1(true);
			ChangeToState(m_Cha.jumpState2, trackIndex);
			break;
		case "DD_switchcharacter":
			m_Cha.canControl = true;
			// changeComplete is not declared in this class, so it is inherited state on the
			// listener.
			changeComplete = true;
			break;
		case "DD_interactwithabi":
			m_Cha.dontChangeState = false;
			break;
		case "DD_interactwithabi2":
			m_Cha.dontChangeState = false;
			break;
		case "DD_walk4":
			// Shifts the transform 3.213 units along world x before switching to DD_stay. DD_stay
			// therefore starts from the shifted spot, and the camera clip plays after that.
			transform.position += new Vector3(3.213f, 0, 0);
			ChangeToState("DD_stay", trackIndex);
			Camera.main.GetComponent<Animation>().Play("CameraAnimation1");
			break;
		case "DD_talk_body":
			m_Cha.lockBody = false;
			break;
		case "DD_tothesecondfloor":
			break;
		case "DD_button_shopseondfloorfinal":
			// Stores the main camera's position on the character at the moment this button
			// animation ends.
			m_Cha.cameraPosRecord = Camera.main.transform.position;
			break;
		case "DD_getthenapkin":
			// The item is the parent of the trigger object. It is reparented under tinyObject so
			// that it moves with the character.
			var endPickUpItemTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
			Transform endItem = endPickUpItemTrigger.transform.parent;
			endItem.SetParent(m_Cha.tinyObject);
			BoneFollower endFollower = endItem.GetComponent<BoneFollower>();
			if (!endFollower)
			{
				endFollower = endItem.gameObject.AddComponent<BoneFollower>();
			}
			// Binds the follower to the character's skeleton at DD_hand9, ignores bone rotation
			// and z, and copies the skeleton's current FlipX so the item starts out facing the
			// same way.
			endFollower.SkeletonRenderer = m_Cha.ani;
			endFollower.boneName = "DD_hand9";
			endFollower.followBoneRotation = false;
			endFollower.followZPosition = false;
			endFollower.followFlip = true;
			endFollower.flipX = m_Cha.ani.Skeleton.FlipX;
			endFollower.offset = Vector3.zero;
			endFollower.initRotation = new Vector3(0,0,0);
			endFollower.enabled = true;

			// Offset is reset to zero above, and only ID 6403 is given (0.2, -0.4).
			if (endPickUpItemTrigger.triggerID == 6403)
			{
				endFollower.offset = new Vector3(0.2f, -0.4f, 0);
			}


			// followZPosition is false, so this local z of -0.01 stays as written while the
			// follower drives x and y.
			endItem.localPosition = new Vector3(endItem.localPosition.x, endItem.localPosition.y, -0.01f);
			// Kinematic so physics does not pull the item away from the bone while it is held.
			endPickUpItemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
			m_Cha.holdTinyObject = true;
			// Disables the item's interactive field and marks it taken; the putdown branches undo
			// both.
			SceneController.Get().SetInteractiveFieldByID(endPickUpItemTrigger.triggerID, false);
			SceneController.Get().GetInteractiveFieldByID(endPickUpItemTrigger.triggerID).hasTaken = true;
			AudioController.Play("ABI_pickup", transform.position);
			break;
		}
	}
	
	/// <summary>
	/// Runs when an entry leaves the track; it reads the track's current entry in the same way as
	/// the other handlers.
	/// </summary>
	protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
	{
		base.HandleEnd(state, trackIndex);
		switch (state.GetCurrent(trackIndex).animation.Name)
		{
		default:
			break;
		case "DD_jump1_3":
			// Both jump-landing names clear prepare-jump and allow movement again. The full-body
			// one goes to a random idle, and the _body one goes to DD_stay_body.
			m_Cha.SetPrepareJump(false);
			m_Cha.canMoveWhenPrepareJump = true;
			string endJumpState3 = m_Cha.RandomIdleState();
			ChangeToState(endJumpState3, trackIndex);
			break;
		case "DD_jump1_3_body":
			m_Cha.SetPrepareJump(false);
			m_Cha.canMoveWhenPrepareJump = true;
			ChangeToState("DD_stay_body", trackIndex);
			break;
		}
	}
	
	/// <summary>
	/// Switches on the Spine event's data name. Every S_ case plays a sound, and the A_ cases
	/// change scene or character state.
	/// </summary>
	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);
		switch (e.Data.Name)
		{
		default:
			break;
		case "A_DD_pickup":
			// Looks up the trigger registered for the pending pickup ID; the branches below pick
			// the attach settings by that ID.
			var pickUpItemTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);

			if (pickUpItemTrigger.triggerID == 6302)
			{
				Transform item = pickUpItemTrigger.transform.parent;
				// Turns off stayOnColliders on the item's AdjustJumpPos06 before it is carried.
				pickUpItemTrigger.transform.parent.GetComponentInChildren<AdjustJumpPos06>().stayOnColliders = false;
				item.SetParent(m_Cha.tinyObject);
				BoneFollower follower = item.GetComponent<BoneFollower>();
				if (!follower)
				{
					follower = item.gameObject.AddComponent<BoneFollower>();
				}
				follower.SkeletonRenderer = m_Cha.ani;
				follower.boneName = "DD_hand9";
				follower.followBoneRotation = false;
				follower.followZPosition = false;
				follower.followFlip = true;
				follower.flipX = m_Cha.ani.Skeleton.FlipX;
				follower.offset = Vector3.zero;
				follower.initRotation = Vector3.zero;
				follower.enabled = true;
				// The final offset for this item is (0.4, -0.22), which replaces the zero assigned
				// just above.
				follower.offset = new Vector3(0.4f, -0.22f, 0f);
				// This item gets local z +0.01, whereas the 64xx items get -0.01.
				item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, 0.01f);
				pickUpItemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
				m_Cha.holdTinyObject = true;
				SceneController.Get().SetInteractiveFieldByID(6302, false);
				SceneController.Get().GetInteractiveFieldByID(6302).hasTaken = true;
				// With hasBuildBridge now false, both bridge obstacles become active
				// (SetActive(!false)) and both bridge jump triggers are switched off. A_DD_putdown
				// later sets them from this same flag.
				m_Cha.hasBuildBridge = false;
				GameObject.Find("Scene/Puzzles/Puzzle-3/Obstacles").transform.Find("BridgeLeft").gameObject.SetActive(!m_Cha.hasBuildBridge);
				GameObject.Find("Scene/Puzzles/Puzzle-3/Obstacles").transform.Find("BridgeRight").gameObject.SetActive(!m_Cha.hasBuildBridge);
				Transform BridgeJumpRight = GameObject.Find("Scene/Puzzles/Puzzle-3/Triggers/Jump").transform.Find("BridgeJumpRight");
				Transform BridgeJumpLeft = GameObject.Find("Scene/Puzzles/Puzzle-3/Triggers/Jump").transform.Find("BridgeJumpLeft");
				BridgeJumpRight.gameObject.SetActive(false);
				BridgeJumpLeft.gameObject.SetActive(false);
				// Picking up this item also wakes the magnet bot.
				GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/MagnetBot/magnetbot").transform.GetComponent<MagnetBot>().Wakeup();
				AudioController.Play("DDPickUpStealBridge", transform.position);
				
			}
			else if (pickUpItemTrigger.triggerID == 6303)
			{
				Transform item = pickUpItemTrigger.transform.parent;
				// The item's own BoxCollider is off while it is carried; the 6303 putdown branch
				// turns it back on.
				item.GetComponent<BoxCollider>().enabled = false;
				item.SetParent(m_Cha.tinyObject);
				BoneFollower follower = item.GetComponent<BoneFollower>();
				if (!follower)
				{
					follower = item.gameObject.AddComponent<BoneFollower>();
				}
				follower.SkeletonRenderer = m_Cha.ani;
				follower.boneName = "DD_hand9";
				follower.followBoneRotation = false;
				follower.followZPosition = false;
				follower.followFlip = true;
				follower.flipX = m_Cha.ani.Skeleton.FlipX;
				follower.offset = Vector3.zero;
				follower.initRotation = new Vector3(0, 0, 0);
				follower.enabled = true;
				item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, 0.01f);
				pickUpItemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
				m_Cha.holdTinyObject = true;
				SceneController.Get().SetInteractiveFieldByID(6303, false);
				SceneController.Get().GetInteractiveFieldByID(6303).hasTaken = true;
				AudioController.Play("ABI_pickup_doorbar", transform.position);
			}
			else if (pickUpItemTrigger.triggerID == 6401
				|| pickUpItemTrigger.triggerID == 6402 
				|| pickUpItemTrigger.triggerID == 6403 
				|| pickUpItemTrigger.triggerID == 6404
				|| pickUpItemTrigger.triggerID == 6405 
				|| pickUpItemTrigger.triggerID == 6407
				|| pickUpItemTrigger.triggerID == 6408
				|| pickUpItemTrigger.triggerID == 6409
				|| pickUpItemTrigger.triggerID == 6411
				|| pickUpItemTrigger.triggerID == 6413)
			{
				// One attach path for ten trigger IDs; only the offset and the extra step for 6413
				// differ.
				Transform item = pickUpItemTrigger.transform.parent;
				item.SetParent(m_Cha.tinyObject);
				BoneFollower follower = item.GetComponent<BoneFollower>();
				if (!follower)
				{
					follower = item.gameObject.AddComponent<BoneFollower>();
				}
				follower.SkeletonRenderer = m_Cha.ani;
				follower.boneName = "DD_hand9";
				follower.followBoneRotation = false;
				follower.followZPosition = false;
				follower.followFlip = true;
				follower.flipX = m_Cha.ani.Skeleton.FlipX;
				follower.offset = Vector3.zero;
				follower.initRotation = new Vector3(0, 0, 0);
				follower.enabled = true;
				// Offsets by ID: 6403 gets (0.2, -0.4), 6405 gets (0, -0.3), and every other ID in
				// the list keeps zero.
				if (pickUpItemTrigger.triggerID == 6403)
				{
					follower.offset = new Vector3(0.2f, -0.4f, 0);
				}
				else if (pickUpItemTrigger.triggerID == 6405 )
				{
					follower.offset = new Vector3(0f, -0.3f, 0);
				}
				item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, -0.01f);
				pickUpItemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
				m_Cha.holdTinyObject = true;
				SceneController.Get().SetInteractiveFieldByID(pickUpItemTrigger.triggerID, false);
				SceneController.Get().GetInteractiveFieldByID(pickUpItemTrigger.triggerID).hasTaken = true;
				AudioController.Play("ABI_pickup", transform.position);

				// For 6413 it also enables the receipt behavior tree, but only if that object
				// exists and is active.
				if (pickUpItemTrigger.triggerID == 6413)
				{
					var receiptBehaviour = GameObject.Find("Scene/Puzzles/Puzzle-4/Behaviours/TriggerDialogReceipt");
					if (receiptBehaviour && receiptBehaviour.activeSelf)
					{
						receiptBehaviour.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().EnableBehavior();
					}
				}
			}
			break;
		// Only a held item with trigger ID 6102 is thrown; any other held item stays attached.
		case "A_DD_throw":
			if (m_Cha.holdTinyObject)
			{
				var trigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				if (trigger.triggerID == 6102)
				{
					trigger.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					// The follower is disabled first because Destroy below takes effect only at
					// the end of the frame; until then an enabled follower would keep moving the
					// item.
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody throwItemRigid = trigger.GetComponentInParent<Rigidbody>();
					throwItemRigid.isKinematic = false;
					// Push direction follows facing: with FlipX true the force is (-50, 0, 0),
					// otherwise (50, 0, 0). A torque of 100 about z spins the item.
					throwItemRigid.AddForce(new Vector3(m_Cha.ani.Skeleton.FlipX ? -50 : 50, 0, 0));
					throwItemRigid.AddTorque(Vector3.forward * 100);
					m_Cha.holdTinyObject = false;
					// Makes 6102 interactive again and clears its taken mark, so it can be picked
					// up once more.
					SceneController.Get().SetInteractiveFieldByID(6102, true);
					SceneController.Get().GetInteractiveFieldByID(6102).hasTaken = false;
					BoneFollower boneFollower = trigger.transform.parent.GetComponent<BoneFollower>();
					if (boneFollower)
					{
						GameObject.Destroy(boneFollower);
					}
				}
			}
			break;
		case "A_DD_putdown":
			if (m_Cha.holdTinyObject)
			{
				var trigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				// Releases the 6302 item with a sideways push of 100 in the facing direction, then
				// restores the bridge objects.
				if (trigger.triggerID == 6302)
				{
					trigger.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody downItemRigid = trigger.GetComponentInParent<Rigidbody>();
					downItemRigid.isKinematic = false;
					downItemRigid.AddForce(new Vector3(m_Cha.ani.Skeleton.FlipX ? -100 : 100, 0, 0));
					m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(6302, true);
					SceneController.Get().GetInteractiveFieldByID(6302).hasTaken = false;
					BoneFollower boneFollower = trigger.transform.parent.GetComponent<BoneFollower>();
					if (boneFollower)
					{
						GameObject.Destroy(boneFollower);
					}
					Transform BridgeLeft = GameObject.Find("Scene/Puzzles/Puzzle-3/Obstacles").transform.Find("BridgeLeft");
					Transform BridgeRight = GameObject.Find("Scene/Puzzles/Puzzle-3/Obstacles").transform.Find("BridgeRight");
					Transform BridgeJumpRight = GameObject.Find("Scene/Puzzles/Puzzle-3/Triggers/Jump").transform.Find("BridgeJumpRight");
					Transform BridgeJumpLeft = GameObject.Find("Scene/Puzzles/Puzzle-3/Triggers/Jump").transform.Find("BridgeJumpLeft");
					// The bridge jump triggers follow hasBuildBridge and the bridge obstacles take
					// the opposite. For example, with hasBuildBridge true the jumps turn on and
					// both obstacles turn off.
					BridgeJumpRight.gameObject.SetActive(m_Cha.hasBuildBridge);
					BridgeJumpLeft.gameObject.SetActive(m_Cha.hasBuildBridge);
					BridgeLeft.gameObject.SetActive(!m_Cha.hasBuildBridge);
					BridgeRight.gameObject.SetActive(!m_Cha.hasBuildBridge);
					AudioController.Play("DDPutDownStealBridge", transform.position);
				}
				else if (trigger.triggerID == 6303)
				{
					// Restores the collider that was disabled on pickup. This item gets no push
					// and simply falls.
					trigger.transform.parent.GetComponent<BoxCollider>().enabled = true;
					trigger.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					Rigidbody downItemRigid = trigger.GetComponentInParent<Rigidbody>();
					downItemRigid.isKinematic = false;
					m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(6303, true);
					SceneController.Get().GetInteractiveFieldByID(6303).hasTaken = false;
					BoneFollower boneFollower = trigger.transform.parent.GetComponent<BoneFollower>();
					if (boneFollower)
					{
						GameObject.Destroy(boneFollower);
					}
				}
				else if (trigger.triggerID == 6401
					|| trigger.triggerID == 6402
					|| trigger.triggerID == 6403
					|| trigger.triggerID == 6404
					|| trigger.triggerID == 6405
					|| trigger.triggerID == 6407
					|| trigger.triggerID == 6408
					|| trigger.triggerID == 6409
					|| trigger.triggerID == 6411
					|| trigger.triggerID == 6413)
				{
					// The 64xx items destroy their follower at once, without disabling it first.
					// Their Rigidbody is read from the item itself rather than from a parent
					// lookup.
					Transform item = trigger.transform.parent;
					item.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					GameObject.Destroy(item.GetComponent<BoneFollower>());
					Rigidbody itemRigid = item.GetComponent<Rigidbody>();
					itemRigid.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 itemPosition = item.localPosition;
					// Sets local z to -0.12 under the items container.
					itemPosition.z = -0.12f;
					item.localPosition = itemPosition;
					SceneController.Get().SetInteractiveFieldByID(trigger.triggerID, true);
					SceneController.Get().GetInteractiveFieldByID(trigger.triggerID).hasTaken = false;
				}
			}
			break;
		case "A_DD_whaleshipfirstdoor":
			// Acts only when nothing is held. The item comes from pickUpItemTriggerID, but the
			// field disabled below is always 6102.
			if (!m_Cha.holdTinyObject)
			{
				var itemTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
				Transform item = itemTrigger.transform.parent;
				item.SetParent(m_Cha.tinyObject);
				BoneFollower follower = item.GetComponent<BoneFollower>();
				if (!follower)
				{
					follower = item.gameObject.AddComponent<BoneFollower>();
				}
				follower.SkeletonRenderer = m_Cha.ani;
				follower.boneName = "DD_hand9";
				// Unlike the other attach branches, this one follows bone rotation and leaves
				// offset and initRotation as they were.
				follower.followBoneRotation = true;
				follower.followZPosition = false;
				follower.followFlip = true;
				follower.flipX = m_Cha.ani.Skeleton.FlipX;
				follower.enabled = true;
				item.localPosition = new Vector3(item.localPosition.x, item.localPosition.y, 0.01f);
				itemTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
				m_Cha.holdTinyObject = true;
				// Resizes the child Intro_6102 collider to (1, 1.5, 2) and turns off
				// DDCanInteractive for the carried item.
				item.Find("Intro_6102").GetComponent<BoxCollider>().size = new Vector3(1, 1.5f, 2);
				item.GetComponentInChildren<InteractiveFieldTest>().DDCanInteractive = false;
				SceneController.Get().SetInteractiveFieldByID(6102, false);
				SceneController.Get().GetInteractiveFieldByID(6102).hasTaken = true;
			}
			break;
		case "A_DD_pushbuttons":
			var shopFirstButton = SceneController.Get().GetTriggerByID(4);
			var shopSecondButton = SceneController.Get().GetTriggerByID(39);
			var robotErrorSolveButton = SceneController.Get().GetTriggerByID(37);
			var factoryLeftGateButton = SceneController.Get().GetTriggerByID(63);
			// The buttons are checked in order and at most one branch runs. The Unity bool test on
			// each trigger skips IDs that are missing or destroyed.
			if (shopFirstButton && shopFirstButton.GetConnetObjectByID(2))
			{
				SceneController.Get().PlayAnimation(9, "push");
				AudioController.Play("DD_pushbutton", transform.position);
			}
			else if (shopSecondButton && shopSecondButton.GetConnetObjectByID(2))
			{
				SceneController.Get().PlayAnimation(18, "buttonshopfirstfloor_open");
				AudioController.Play("DD_handle", transform.position);
			}
			else if (robotErrorSolveButton && robotErrorSolveButton.GetConnetObjectByID(2))
			{
				SceneController.Get().PlayAnimation(16, "happyrobothome_click");
				AudioController.Play("abi_button", transform.position);
			}
			else if (factoryLeftGateButton && factoryLeftGateButton.GetConnetObjectByID(2))
			{
				SceneController.Get().PlayAnimation(19, "buttonshopfinaldoor_press");
				SceneController.Get().PlayAnimation(20, "door_open");
				// Besides the two animations, this branch switches on Light4 under the
				// second-floor shop light group and adds effect 20001 at the origin.
				GameObject.Find("Scene_02/Light/shop2F_light").transform.Find("Light4").gameObject.SetActive(true);
				AudioController.Play("DD_rollinggate_button", transform.position);
				EffectMgr.Get().AddEffect(20001, Vector3.zero);
			}
			break;
		case "A_DD_falltoseesaw":
			var seesaw = SceneController.Get().GetSkeletonAnimationByID(12);
			Vector3 seesawPos = seesaw.transform.position;
			// Moves the character onto the seesaw's x and y and keeps its own z.
			transform.position = new Vector3(seesawPos.x, seesawPos.y, transform.position.z);
			break;
		case "A_DD_interact":
				SceneController.Get().PlayAnimation(1, "ABI_interactwithdd");
			break;
		case "S_DD_sit":
			AudioController.Play("DD_sitdwon", transform.position);
			break;
		case "S_DD_knockdoor":
			AudioController.Play("DD_trytoopenshipgate", transform.position);
			break;
		case "S_DD_walk":
			AudioController.Play("DD_move", transform.position);
			break;
		case "S_DD_hitseesaw":
			AudioController.Play("DD_touchseesaw", transform.position);
			break;
		case "S_DD_seesaw":
		case "S_DD_ground":
			AudioController.Play("DD_jump1_3", transform.position);
			break;
		case "S_DD_sandjump":
			AudioController.Play("DD_surfsand", transform.position);
			break;
		case "A_DD_magnetized":
			break;
		// Attaches the pending pickup item with the same settings the 6403 branch uses: hand bone
		// DD_hand9, offset (0.2, -0.4) and z -0.01.
		case "A_DD_cactusfollow":
			var cactusTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
			Transform cactuswItem = cactusTrigger.transform.parent;
			cactuswItem.SetParent(m_Cha.tinyObject);
			BoneFollower cactusFollower = cactuswItem.GetComponent<BoneFollower>();
			if (!cactusFollower)
			{
				cactusFollower = cactuswItem.gameObject.AddComponent<BoneFollower>();
			}
			cactusFollower.SkeletonRenderer = m_Cha.ani;
			cactusFollower.boneName = "DD_hand9";
			cactusFollower.followBoneRotation = false;
			cactusFollower.followZPosition = false;
			cactusFollower.followFlip = true;
			cactusFollower.flipX = m_Cha.ani.Skeleton.FlipX;
			cactusFollower.offset = Vector3.zero;
			cactusFollower.initRotation = new Vector3(0, 0, 0);
			cactusFollower.enabled = true;
			cactusFollower.offset = new Vector3(0.2f, -0.4f, 0);
			cactuswItem.localPosition = new Vector3(cactuswItem.localPosition.x, cactuswItem.localPosition.y, -0.01f);
			cactusTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
			m_Cha.holdTinyObject = true;
			SceneController.Get().SetInteractiveFieldByID(cactusTrigger.triggerID, false);
			SceneController.Get().GetInteractiveFieldByID(cactusTrigger.triggerID).hasTaken = true;
			AudioController.Play("ABI_pickup", transform.position);

			break;
		case "S_DD_landing":
			AudioController.Play("DD_jump1_3", transform.position);
			break;
			
		case "A_DD_electricroomhit":
			// Reuses the jump effect prefab as the hit effect, placed at the character.
			var hiteffect = GameObject.Instantiate(m_Cha.jumpEffect);
			hiteffect.transform.position = m_Cha.transform.position;
			break;
		}
	}
}
