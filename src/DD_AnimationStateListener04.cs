/*
 * Responds to Spine animation callbacks for the character driven by DD_Character04. Start,
 * complete, end and custom events are matched by animation or event name to play sounds, chain the
 * next animation, shift the transform by fixed offsets, and drive other scene objects that
 * SceneController looks up by numeric ID. A scripted jump runs in a set order: Jump() marks the
 * jump uncontrolled and starts DD_jump1_1, its completion sets m_StartJump, and Update moves the
 * arc each frame until a threshold is crossed, which sets the flag CompleteJump() reports. Pick-up
 * events attach objects to a hand bone through BoneFollower, and put-down events detach them,
 * keeping holdTinyObject in step.
 */
using UnityEngine;
using Spine;

public sealed class DD_AnimationStateListener04 : AnimationStateListener
{
	private DD_Character04 m_Cha;
	/// <summary>
	/// Velocity of the scripted jump, set in Jump and reduced by gravity every frame in Update
	/// while m_StartJump is true.
	/// </summary>
	private Vector2 m_Velocity;
	/// <summary>
	/// End point of the scripted jump: crossing its x or falling to its y ends the arc, and an x of
	/// 1000 means the position is not snapped to it.
	/// </summary>
	private Vector3 m_Target;
	/// <summary>
	/// Set when DD_jump1_1 completes during a scripted jump; while true, Update moves the
	/// controller.
	/// </summary>
	private bool m_StartJump = false;
	/// <summary>
	/// True from Jump() until Update ends the arc; it makes the jump handlers skip the
	/// player-controlled path.
	/// </summary>
	private bool m_CantControlJump = false;
	/// <summary>
	/// Reported by CompleteJump(); cleared in Jump() and set once Update finishes the arc.
	/// </summary>
	private bool m_CompleteJump = false;
	private GameObject m_GarbageObstacle2;
	
	private void Awake()
	{
		// Every handler below dereferences m_Cha, so the DD_Character04 component must sit on the
		// same GameObject.
		m_Cha = GetComponent<DD_Character04>();
	}
	
	protected override void HandleStart(Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart(state, trackIndex);
		
		// The switch uses the name of the entry now playing on the track that raised the callback.
		switch(state.GetCurrent(trackIndex).Animation.Name)
		{
		case "DD_jump1_1":
		case "DD_jump1_1_body":
			// Movement during the jump wind-up is blocked only for a player-controlled jump;
			// HandleEnd sets it back to true when DD_jump1_3 ends.
			if(!m_CantControlJump)
			{
				m_Cha.canMoveWhenPrepareJump = false;
			}
			AudioController.Play("DD_jump1_1", transform.position);
			break;
		
		case "DD_touchfirstlifthandle":
			// The lift's current floor, read from its listener, chooses which lift interaction
			// plays; floors other than 1 to 3 play nothing.
			int floor = SceneController.Get().GetSkeletonAnimationByID(4).GetComponent<Lift04_AnimationStateListener>().curLiftFloor;
			switch(floor)
			{
			case 1:
				SceneController.Get().PlayAnimation(4, "interact_ABI2");
				break;
			case 2:
				SceneController.Get().PlayAnimation(4, "interact_ABI3");
				break;
			case 3:
				SceneController.Get().PlayAnimation(4, "interact_ABI4");
				break;
			}
			break;
		
		case "DD_jump_firstlift":
			// Character 1 is affected only while trigger 11 reports the player connected; it is
			// locked in its state and parented under trigger 10's parent so it moves with that
			// object until HandleComplete undoes both.
			if(SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(ConnectObjectID.PLAYER))
			{
				SceneController.Get().GetCharacterByID(1).dontChangeState = true;
        		SceneController.Get().GetCharacterByID(1).transform.SetParent(SceneController.Get().GetTriggerByID(10).transform.parent);
			}
			break;
		
		case "DD_walk_glide_flee":
			// The glide always faces unflipped, and the body is rotated back to identity over 0.1.
			m_Cha.ani.Skeleton.FlipX = false;
		    m_Cha.RotateBody(Quaternion.identity, 0.1f);
		    AudioController.Play("dd_slide", transform.position);
			break;
		
		case "DD_stay_withturtle4":
		case "DD_stay_withturtle_noshell":
			break;
		
		case "DD_surprised":
			m_Cha.ani.Skeleton.FlipX = true;
			break;
		case "DD_jump1_3":
		case "DD_jump1_3_body":
			AudioController.Play("DD_jump1_3", transform.position);
			break;
		case "DD_rescueinjured":
			AudioController.Play("DD_handup", transform.position);
			break;
		case "DD_fallingdown3":
			EffectMgr.Get().AddEffect((int)HitEffectType.ABI_DISAPPERA, Vector3.zero);
			AudioController.Play("DD_falldown", transform.position);
			break;
		case "DD_defend_success":
			AudioController.Play("DD_attackcollector", transform.position);
			break;
		case "DD_rescueabi":
			AudioController.Play("DD_putabionhead", transform.position);
			break;
		case "DD_getabidown":
			AudioController.Play("DD_putdownabi", transform.position);
			break;
		case "DD_beatjamie":
			AudioController.Play("DD_pickupwell", transform.position);
			break;
		}
	}
	
	/// <summary>
	/// Completion handlers mostly chain the next animation and apply a fixed offset so the
	/// transform matches where the finished animation left the body; changing an animation's travel
	/// means changing its offset here.
	/// </summary>
	protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete(state, trackIndex, loopCount);

		switch(state.GetCurrent(trackIndex).Animation.Name)
		{
		case "DD_stay":
			// A finished DD_stay is replaced by a random idle chosen by the character.
			string stateName = m_Cha.RandomIdleState();
			ForceChangeToState(stateName, trackIndex);
			break;
		case "DD_jump1_1":
			// In a scripted jump the character's own jump flag is not set; Update moves the body
			// instead. Otherwise the character jumps with its prepared horizontal speed.
			if(m_CantControlJump)
			{
				m_StartJump = true;
			}
			else
			{
				m_Cha.jump = true;
				m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
			}
			m_Cha.SetFinishJumpState1(true);
			// The next jump phase comes from the character's jumpState2 rather than a fixed name.
			ChangeToState(m_Cha.jumpState2, trackIndex);
			
			break;
		case "DD_jump1_1_body":
			if(m_CantControlJump)
			{
				m_StartJump = true;
			}
			else
			{
				m_Cha.jump = true;
				m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
			}
			m_Cha.SetFinishJumpState1(true);
			// The body variant splits the next phase into body on this track and feet on track 1.
			ChangeToState("DD_jump1_2_body", trackIndex);
			ChangeToState("DD_jump1_2_feet", 1);
			break;
		case "DD_switchcharacter":
			m_Cha.canControl = true;
			// Control returns, and the inherited changeComplete flag is set, only once the switch
			// animation finishes.
			changeComplete = true;
			break;
		case "DD_interactwithabi":
			m_Cha.dontChangeState = false;
			break;
		case "DD_interactwithabi2":
			m_Cha.dontChangeState = false;
			break;
		case "DD_infrontofentrance":
			ChangeToState("DD_stay", trackIndex);
			break;
		case "DD_jump_firstlift":
			if(SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(ConnectObjectID.PLAYER))
			{
				SceneController.Get().GetCharacterByID(1).dontChangeState = false;
        		// Undoes the parenting done in HandleStart, moving character 1 back under the
        		// Instances object.
        		SceneController.Get().GetCharacterByID(1).transform.SetParent(GameObject.Find("Instances").transform);
			}
			break;
		case "DD_firsttimeengage1":
			ChangeToState("DD_firsttimeengage1_stay", trackIndex, true);
			break;
		case "DD_firsttimeengage6":
			// Shifts the transform 4.4768 to the right and flips the skeleton, then runs from then
			// on and stops the camera from scrolling left.
			transform.position += new Vector3(4.4768f, 0f, 0f);
			m_Cha.ani.Skeleton.FlipX = true;
			m_Cha.walkState = "DD_run";
			ChangeToState("DD_stay", trackIndex);
			Camera.main.GetComponent<CameraController>().SetCameraDontGoLeft(true);
			// Follow and stop ranges are narrowed, and SetFollowDistance is called after all four
			// are set so it sees the new values.
			m_Cha.follow.followDistanceMin = 0.5f;
			m_Cha.follow.followDistanceMax = 0.8f;
			m_Cha.follow.stopDistanceMin = 0.05f;
			m_Cha.follow.stopDistanceMax = 0.2f;
			m_Cha.follow.SetFollowDistance();
			break;
		case "DD_walk_glide_flee":
			// Rotation lock is released before the transform is moved by (-9.737, -7.828), the
			// fixed drop of the glide.
			m_Cha.lockRotation = false;
			transform.position += new Vector3(-9.737f, -7.828f, 0f);
			ChangeToState("DD_stay", trackIndex);
			break;
		case "DD_rescueabi":
			// These obstacles stay active from DD_rescueabi until DD_getabidown turns them off
			// again.
			transform.Find("LeftObstacle").gameObject.SetActive(true);
			transform.Find("RightObstacle").gameObject.SetActive(true);
			transform.Find("Offset/BottomObstacle").gameObject.SetActive(true);
			break;
		case "DD_run_hit":
		case "DD_stay_withturtle4":
			// Either animation ending turns off character 2's tiny-object flag and gives control
			// back to whichever character is current.
			SceneController.Get().GetCharacterByID(2).enableTinyObject = false;
			SceneController.Get().curCharacter.canControl = true;
			break;
		case "DD_fallingdown3":
			// DD_fallingdown3 moves the transform 7.6916 right and then chains DD_fallingdown4,
			// which flips the skeleton and returns to DD_stay.
			transform.position += new Vector3(7.6916f, 0f, 0f);
		    ChangeToState("DD_fallingdown4", trackIndex);
			break;
		case "DD_fallingdown4":
			m_Cha.ani.Skeleton.FlipX = true;
		    ChangeToState("DD_stay", trackIndex);
			break;
		case "DD_fnl2":
			ChangeToState("DD_fnl3", trackIndex, true);
			break;
		case "DD_fnl4":
			transform.position += new Vector3(2.4063f, 0f, 0f);
			m_Cha.ani.Skeleton.FlipX = true;
			ChangeToState("DD_stay", trackIndex, true);
			break;
		case "DD_fnl5":
			transform.position += new Vector3(0.6917f, 0f, 0f);
			ChangeToState("DD_stay", trackIndex, true);
			break;
		case "DD_suckaway2_0":
			transform.position -= new Vector3(1.7601f, 0f, 0f);
			ChangeToState("DD_suckaway2_1", trackIndex);
			break;
		case "DD_getabidown":
			transform.Find("LeftObstacle").gameObject.SetActive(false);
			transform.Find("RightObstacle").gameObject.SetActive(false);
			transform.Find("Offset/BottomObstacle").gameObject.SetActive(false);
			break;
		case "DD_ending0":
			// Uses localPosition, so the 3.11 shift is measured in the parent's space, unlike the
			// other offsets here.
			transform.localPosition -= new Vector3(3.11f, 0f, 0f);
			ChangeToState("DD_ending1", trackIndex);
			break;
		}
	}
	
	protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
	{
		base.HandleEnd(state, trackIndex);

		switch(state.GetCurrent(trackIndex).Animation.Name)
		{
		case "DD_jump1_3":
			// When DD_jump1_3 ends, the wind-up state is cleared and movement allowed again before
			// a random idle is chosen.
			m_Cha.SetPrepareJump(false);
			m_Cha.canMoveWhenPrepareJump = true;
			string stateName = m_Cha.RandomIdleState();
			ChangeToState(stateName, trackIndex);
			break;
		}
	}
	
	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent(state, trackIndex, e);
		
		// Unlike the other handlers, this switch uses the name of the event keyed inside the
		// animation.
		switch(e.Data.Name)
		{
		case "A_DD_interact":
			SceneController.Get().PlayAnimation(1, "ABI_interactwithdd");
			break;
		case "A_DD_firstlift1":
			// Each of these three events acts only when the lift is on its matching floor, so one
			// animation carrying all three triggers a single lift jump and camera move.
			if(SceneController.Get().GetSkeletonAnimationByID(4).GetComponent<Lift04_AnimationStateListener>().curLiftFloor == 1)
			{
				SceneController.Get().PlayAnimation(4, "jump1");
				Camera.main.GetComponent<CameraOffsetYZController>().ChangeY(true, false, 1.5f, 0f, 1f);
			}
			break;
		case "A_DD_firstlift2":
			if(SceneController.Get().GetSkeletonAnimationByID(4).GetComponent<Lift04_AnimationStateListener>().curLiftFloor == 2)
			{
				SceneController.Get().PlayAnimation(4, "jump2");
				Camera.main.GetComponent<CameraOffsetYZController>().ChangeY(true, false, 0f, 0f, 1f);
			}
			break;
		case "A_DD_firstlift3":
			if(SceneController.Get().GetSkeletonAnimationByID(4).GetComponent<Lift04_AnimationStateListener>().curLiftFloor == 3)
			{
				SceneController.Get().PlayAnimation(4, "junp3");
				// On floor 3, Jamie is sent to a fixed point and switching characters is turned
				// off.
				SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().MoveToPosition(new Vector3(103f, -6f, -0.14f));
				SceneController.Get().canChangeCharacter = false;
			}
			break;
		case "A_DD_pickupturtle":
			// A second pick-up event while already holding something is ignored.
			if(!m_Cha.holdTinyObject)
			{
				SceneTrigger turtleTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
				// Only pick-up trigger 17 is handled; any other ID does nothing.
				switch(m_Cha.pickUpItemTriggerID)
				{
				case 17:
					Transform turtleParent = turtleTrigger.transform.parent;
					turtleParent.SetParent(m_Cha.tinyObject);
					BoneFollower turtleFollower = turtleParent.gameObject.AddComponent<BoneFollower>();
					turtleFollower.boneName = "bone";
					turtleFollower.SkeletonRenderer = m_Cha.ani;
					turtleFollower.followBoneRotation = true;
					turtleFollower.followZPosition = false;
					turtleFollower.followFlip = true;
					turtleFollower.flipX = m_Cha.ani.Skeleton.FlipX;
					turtleFollower.offset = Vector3.zero;
					// Placed at local z 0.06 under the holder, so it draws slightly apart from the
					// character.
					turtleParent.transform.localPosition = new Vector3(0f, 0f, 0.06f);
					m_Cha.holdTinyObject = true;
					AudioController.Play("dd_pickup_shield", transform.position);
					break;
				}
			}
			break;
		case "A_DD_pushbuttons":
			SceneController.Get().PlayAnimation(12, "mic");
			SceneController.Get().PlayAnimation(13, "open");
			AudioController.Play("DD_pushbutton", transform.position);
			break;
		case "A_DD_pickup":
			if(!m_Cha.holdTinyObject)
			{
				SceneTrigger trigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
				switch(m_Cha.pickUpItemTriggerID)
				{					
				case 29:
					Transform parent0 = trigger.transform.parent;
	                parent0.SetParent(m_Cha.tinyObject);
	                // A follower left over from an earlier pick-up is re-enabled, since put-down
	                // only disables it; a new one is made only the first time.
	                BoneFollower boneFollower0 = parent0.GetComponent<BoneFollower>();
	                if (boneFollower0)
	                {
	                    boneFollower0.enabled = true;
	                }
	                else
	                {
	                    boneFollower0 = parent0.gameObject.AddComponent<BoneFollower>();
	                    boneFollower0.boneName = "DD_hand9";
	                    boneFollower0.SkeletonRenderer = m_Cha.ani;
						boneFollower0.followBoneRotation = false;
						boneFollower0.followZPosition = false;
						boneFollower0.followFlip = true;
						boneFollower0.flipX = m_Cha.ani.Skeleton.FlipX;
		                boneFollower0.offset = Vector3.zero;
						boneFollower0.initRotation = Vector3.zero;
	                }
					parent0.transform.localPosition = new Vector3(0f, 0f, 0.06f);
	                // Physics is switched off while carried so the rigidbody and collider do not
	                // act against the bone following.
	                parent0.GetComponent<Rigidbody>().isKinematic = true;
	                parent0.GetComponent<BoxCollider>().enabled = false;
	                SceneController.Get().GetInteractiveFieldByID(208).hasTaken = true;
					m_Cha.holdTinyObject = true;
					AudioController.Play("DD_pickupwell", transform.position);
					break;
				case 30:
					Transform parent1 = trigger.transform.parent;
	                parent1.SetParent(m_Cha.tinyObject);
	                BoneFollower boneFollower1 = parent1.GetComponent<BoneFollower>();
	                if (boneFollower1)
	                {
	                    boneFollower1.enabled = true;
	                }
	                else
	                {
	                    boneFollower1 = parent1.gameObject.AddComponent<BoneFollower>();
	                    boneFollower1.boneName = "DD_hand9";
	                    boneFollower1.SkeletonRenderer = m_Cha.ani;
						boneFollower1.followBoneRotation = false;
						boneFollower1.followZPosition = false;
						boneFollower1.followFlip = true;
						boneFollower1.flipX = m_Cha.ani.Skeleton.FlipX;
		                boneFollower1.offset = Vector3.zero;
						boneFollower1.initRotation = Vector3.zero;
	                }
					parent1.transform.localPosition = new Vector3(0f, 0f, 0.06f);
	                parent1.GetComponent<Rigidbody>().isKinematic = true;
	                parent1.GetComponent<BoxCollider>().enabled = false;
					SceneController.Get().GetInteractiveFieldByID(209).hasTaken = true;
					// Taking object 30 is what allows object 29 to be picked up and turns on its
					// interactive field 208.
					SceneController.Get().GetTriggerByID(29).GetComponent<Well_Controller>().canPickup = true;
					SceneController.Get().SetInteractiveFieldByID(208, true);
					m_Cha.holdTinyObject = true;
					break;
				}
			}
			break;
		case "A_DD_putdown":
			if(m_Cha.holdTinyObject)
			{
				// The held object is found as the first SceneTrigger under tinyObject, and its ID
				// picks the branch.
				SceneTrigger trigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				switch(trigger.triggerID)
				{
				case 29:
					trigger.transform.parent.SetParent(GameObject.Find("Scene_04/DynamicObjects/Part4").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					// canPutDownRight is set when object 30 lands correctly. With it, BOWLING_1 at
					// trigger 28 or 35 plays wellAnimation2 and turns off field 208, trigger 29
					// and the garbage obstacle; without it, only trigger 28 counts and
					// wellAnimation1 plays.
					if(SceneController.Get().GetTriggerByID(29).GetComponent<Well_Controller>().canPutDownRight)
					{
						// && binds tighter than ||, so each trigger is checked for existence
						// before its connection is queried.
						if(SceneController.Get().GetTriggerByID(28) && SceneController.Get().GetTriggerByID(28).GetConnetObjectByID(ConnectObjectID.BOWLING_1) ||
							SceneController.Get().GetTriggerByID(35) && SceneController.Get().GetTriggerByID(35).GetConnetObjectByID(ConnectObjectID.BOWLING_1))
						{
							trigger.transform.parent.GetComponent<Animation>().Play("wellAnimation2");
							SceneController.Get().SetInteractiveFieldByID(208, false);
							SceneController.Get().SetTriggerByID(29, false);
							GameObject.Find("Scene_04/Obstacles/Part4/GarbageObstacle").SetActive(false);
						}
						else
						{
							// No placement matched, so the object falls back to physics with its
							// collider on again.
							trigger.GetComponentInParent<Rigidbody>().isKinematic = false;
	                		trigger.transform.parent.GetComponent<BoxCollider>().enabled = true;
						}
					}
					else
					{
						if(SceneController.Get().GetTriggerByID(28) && SceneController.Get().GetTriggerByID(28).GetConnetObjectByID(ConnectObjectID.BOWLING_1))
						{
							trigger.transform.parent.GetComponent<Animation>().Play("wellAnimation1");
						}
						else
						{
							trigger.GetComponentInParent<Rigidbody>().isKinematic = false;
	                		trigger.transform.parent.GetComponent<BoxCollider>().enabled = true;
							// This fallback also forces world z to -0.12.
							trigger.transform.parent.position = new Vector3(trigger.transform.parent.position.x, trigger.transform.parent.position.y, -0.12f);
						}
					}
					// The taken flag and holdTinyObject are cleared whichever branch ran.
					SceneController.Get().GetInteractiveFieldByID(208).hasTaken = false;
					m_Cha.holdTinyObject = false;
					AudioController.Play("DD_putdownwell", transform.position);
					break;
				case 30:
					trigger.transform.parent.SetParent(GameObject.Find("Scene_04/DynamicObjects/Part4").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					if(SceneController.Get().GetTriggerByID(28) && SceneController.Get().GetTriggerByID(28).GetConnetObjectByID(ConnectObjectID.BOWLING_1) ||
						SceneController.Get().GetTriggerByID(35) && SceneController.Get().GetTriggerByID(35).GetConnetObjectByID(ConnectObjectID.BOWLING_1))
					{
						// A matching placement plays garbageAni, enables the right-hand placement
						// for object 29, and turns off field 209 and trigger 30.
						trigger.transform.parent.GetComponent<Animation>().Play("garbageAni");
						SceneController.Get().GetTriggerByID(29).GetComponent<Well_Controller>().canPutDownRight = true;
						SceneController.Get().SetInteractiveFieldByID(209, false);
						SceneController.Get().SetTriggerByID(30, false);
					}
					else
					{
						trigger.GetComponentInParent<Rigidbody>().isKinematic = false;
						trigger.transform.parent.GetComponent<BoxCollider>().enabled = true;
					}
					SceneController.Get().GetInteractiveFieldByID(209).hasTaken = false;
					m_Cha.holdTinyObject = false;
					break;
				}
			}
			break;
		case "A_DD_shellflip":
			m_Cha.ani.Skeleton.FlipX = true;
			// The shell's follower is flipped with the skeleton so the carried shell stays on the
			// same side.
			SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<BoneFollower>().flipX = true;
			break;
		case "A_DD_infixshell":
			// Hands the shell over: the turtle moves to stage7, is parented under Part3 and stops
			// following the bone, and the character no longer holds anything.
			DeadTurtle_AnimationStateListener turtleListener = SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<DeadTurtle_AnimationStateListener>();
			turtleListener.ChangeToState("turtle_stage7");
			turtleListener.transform.SetParent(GameObject.Find("Scene_04/DynamicObjects/Part3").transform);
			turtleListener.GetComponent<BoneFollower>().enabled = false; 
			m_Cha.holdTinyObject = false;
			AudioController.Play("dd_putdown_shield", transform.position);
			break;
		case "A_DD_abifollowhim":
			Vector3 fleeTo = GameObject.Find("Scene_04/StaticObjects/Points/Part5Point14").transform.position;
			// Character 1 is sent to a named scene point and its z set to 0.05.
			SceneController.Get().GetCharacterByID(1).MoveTo(fleeTo, fleeTo);
			Transform abiPos = SceneController.Get().GetCharacterByID(1).transform;
			abiPos.position = new Vector3(abiPos.position.x, abiPos.position.y, 0.05f);
			break;
		case "A_DD_behinddoor":
			// Only z changes, to 0.1, leaving x and y as they are.
			transform.position = new Vector3(transform.position.x, transform.position.y, 0.1f);
			break;
		case "A_DD_awesomepick":
			SceneTrigger trigger0 = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
			switch(m_Cha.pickUpItemTriggerID)
			{
			// Only the AWESOMENESS item is handled; its follower does not mirror with the
			// skeleton, unlike the well objects.
			case (int)ItemID.AWESOMENESS:
				Transform parent = trigger0.transform.parent;
                BoneFollower boneFollower = parent.GetComponent<BoneFollower>();
                if (boneFollower)
                {
                    boneFollower.enabled = true;
                }
                else
                {
                    boneFollower = parent.gameObject.AddComponent<BoneFollower>();
                    boneFollower.boneName = "DD_hand1";
                    boneFollower.SkeletonRenderer = m_Cha.ani;
					boneFollower.followBoneRotation = false;
					boneFollower.followZPosition = false;
					boneFollower.followFlip = false;
	                boneFollower.offset = Vector3.zero;
                }
                break;
			}
			break;
		case "A_DD_awesomethrow":
            SceneTrigger trigger1 = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
            switch (m_Cha.pickUpItemTriggerID)
            {
                case (int)ItemID.AWESOMENESS:
                    // The follower is turned off before Bullet2_Controller.Init so the object
                    // stops tracking the hand bone.
                    trigger1.transform.parent.GetComponent<BoneFollower>().enabled = false;
                    trigger1.transform.parent.GetComponent<Bullet2_Controller>().Init(); 
                    break;
            }
			break;
		case "A_DD_lift":			
			SceneController.Get().PlayAnimation((int)SceneController.SkeletonType.FUNNY_LIFT, "open");
			break;
		case "S_DD_defend":
			AudioController.Play("Collector_attackdd", transform.position);
			break;
		case "S_DD_specialjump":
			AudioController.Play("dd_jump_elevator", transform.position);
			break;
		case "S_DD_walk":
			AudioController.Play("DD_move", transform.position);
			break;
		case "S_DD_hitground":
			AudioController.Play("DD_standup", transform.position);
			break;
		case "S_DD_fleeup":
			AudioController.Play("DD_jump1_1", transform.position);
			break;
		case "S_DD_survivepush":
			AudioController.Play("DD_cantpush", transform.position);
			break;
		}
	}
	
	/// <summary>
	/// Starts a scripted jump with a fixed horizontal speed of 12 and the character's jump speed
	/// upward, played from track 0.
	/// </summary>
	public void Jump()
	{
        m_Velocity = new Vector2(12f, m_Cha.jumpSpeed);
		// An x of 1000 marks the target as a height limit only: the arc ends when y drops to 0.52
		// and the position is not snapped.
		m_Target = new Vector3(1000f, 0.52f);
		m_CompleteJump = false;
		m_CantControlJump = true;
        ChangeToState("DD_jump1_1", 0);
	}
	
	public bool CompleteJump()
	{
		return m_CompleteJump;
	}
	
	/// <summary>
	/// Runs the scripted arc each frame between the completion of DD_jump1_1 and crossing the
	/// target.
	/// </summary>
	void Update()
	{
		if(m_StartJump)
		{
			// Gravity is the character's value plus 30; for example, with gravity 20 and a 0.02
			// frame, y velocity drops by 1 that frame.
			m_Velocity.y -= (m_Cha.gravity + 30f) * Time.deltaTime;
			m_Cha.controller.Move(new Vector3(m_Velocity.x, m_Velocity.y, 0f) * Time.deltaTime);
			// With the target set by Jump, x reaching 1000 is not expected, so the arc ends once y
			// falls to 0.52 or below.
			if(transform.position.x >= m_Target.x || transform.position.y <= m_Target.y)
			{
				if(m_Target.x != 1000f)
					transform.position = new Vector3(m_Target.x, m_Target.y, transform.position.z);
				m_StartJump = false;
				m_CompleteJump = true;
				// Clearing this flag makes the next jump a player-controlled one again.
				m_CantControlJump = false;
			}
		}
	}
}
