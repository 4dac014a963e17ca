/*
 * Runs one character's scene scripting from Spine animation callbacks: a track's animation
 * starting, completing or ending, and keyframe events. Each handler calls the base handler first,
 * then switches on the current animation name or the event name. It reacts by chaining to the next
 * state, shifting the transform, playing audio, or changing objects found through SceneController,
 * ElevatorController and hierarchy paths. All state is shared through the DD_Character03 cached in
 * Awake. Jump flags are set on start and complete and cleared on end, and holdTinyObject is set by
 * the pickup events and cleared by the matching putdown events.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;

public sealed class DD_AnimationStateListener03 : AnimationStateListener
{
	/// <summary>
	/// Character on the same GameObject, cached once in Awake; every handler below reads or writes
	/// its flags, so the handlers need that component present.
	/// </summary>
	DD_Character03 m_Cha;
	void Awake()
	{
		// GetComponent returns null when the GameObject has no DD_Character03, and every later
		// m_Cha access depends on this lookup succeeding.
		this.m_Cha = base.GetComponent< DD_Character03 > ();
	}

	protected override void HandleStart (Spine.AnimationState state, int trackIndex)
	{
		base.HandleStart (state, trackIndex);

		// Reacts to the animation now current on the track that fired, by name; names not listed
		// fall through with only the base handling.
		switch(state.GetCurrent (trackIndex).animation.Name)
		{

		case "DD_jump1_1":
		case "DD_jump1_1_body":
			// The prepare-jump phase blocks horizontal movement from its first frame; HandleEnd
			// for DD_jump1_3 is where canMoveWhenPrepareJump is set back to true.
			m_Cha.canMoveWhenPrepareJump = false;
			AudioController.Play("DD_jump1_1",transform.position);
			break;
		case "DD_Jamierescued3":
			// Forces the skeleton to face unflipped and shifts the body 3.3846 units left before
			// this animation plays, so it starts from a fixed facing and offset.
			m_Cha.ani.Skeleton.FlipX = false;
			transform.position += new Vector3(-3.3846f,0,0);
			break;
		case "DD_jump1_3":
		case "DD_jump1_3_body":
			AudioController.Play("DD_jump1_3",transform.position);
			break;
		case "DD_interactwithabi":
			AudioController.Play("DD_handup",transform.position);
			break;
		}
	}

	protected override void HandleComplete (Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete (state, trackIndex, loopCount);

		// Picks the follow-up for whichever animation just finished a loop; several cases set the
		// next state here, which is how multi-part sequences advance.
		switch(state.GetCurrent (trackIndex).animation.Name)
		{
		case "DD_stay":
			// Idle loops go to a randomly chosen idle state, switched with ForceChangeToState
			// rather than ChangeToState.
			string idleState = m_Cha.RandomIdleState();
			ForceChangeToState(idleState, trackIndex);
			break;
		case "DD_jump1_1":
			// Ending the prepare phase launches the jump: jump is set, x velocity comes from
			// GetPrepareJumpSpeed, and phase one is marked finished before moving to jumpState2.
			m_Cha.jump = true;
			m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
			m_Cha.SetFinishJumpState1(true);
			ChangeToState(m_Cha.jumpState2, trackIndex);
			break;
		case "DD_jump1_1_body":
			m_Cha.jump = true;
			m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
			m_Cha.SetFinishJumpState1(true);
			// The split body variant continues on two tracks: the body part on the track that
			// fired, and the feet part always on track 1.
			ChangeToState("DD_jump1_2_body", trackIndex);
			ChangeToState("DD_jump1_2_feet", 1);
			break;
		case "DD_switchcharacter":
			m_Cha.canControl = true;
			// Control returns to the character and changeComplete is set once the switch animation
			// has played through.
			changeComplete = true;
			break;
		case "DD_chapter03fall":
			// The offset and the -16.54 degree z tilt are applied before switching to the first
			// idle state, so idle starts from the moved and tilted pose.
			transform.position += new Vector3(2.9464f,-11.32090f,0);
			transform.rotation = Quaternion.Euler(new Vector3(0f,0f,-16.54f));
			ChangeToState(m_Cha.idleState[0],trackIndex);
			break;
		case "DD_interactwithabi":
			// Completing either interaction animation clears dontChangeState, so state changes are
			// accepted again.
			m_Cha.dontChangeState = false;
			break;
		case "DD_interactwithabi2":
			m_Cha.dontChangeState = false;
			break;
		case "DD_stay_withletter02":
			ChangeToState(m_Cha.idleState[0],trackIndex);
			break;
		case "DD_destroy":
			// Passes step 5 to the elevator animation once this animation completes; the
			// A_DD_pushbuttons event below starts step 1.
			ElevatorController.Instance.PlayAnimation(5);
			break;
		case "DD_Jamierescued3":
		case "DD_Jamierescued4":
			// Steps 3 and 4 both settle into the same stay state, using the three-argument
			// ChangeToState overload.
			ChangeToState("DD_Jamierescue_stay",trackIndex,true);
			break;
		case "DD_Jamierescued5":
			// Shifts 3.132 units right before chaining to step 6; step 3 shifted 3.3846 units left
			// when it started.
			transform.position += new Vector3(3.132f,0,0f);
			ChangeToState("DD_Jamierescued6",trackIndex);
			break;
		case "DD_Jamierescued6":
			ChangeToState("DD_stay",trackIndex);
			// After the final step the character idles, skeleton 4 plays its loop with the third
			// argument true, and the BoneFollower on skeleton 4 is enabled.
			SceneController.Get().PlayAnimation(4,"chamberlain_awake_stay",true);
			SceneController.Get().GetSkeletonAnimationByID(4).GetComponent<BoneFollower>().enabled = true;
			break;
		case "DD_comeoutoftube2":
			// Offset, then stay, then rotation unlocked: lockRotation is released only after the
			// position has been adjusted.
			transform.position += new Vector3(3.7611f,-0.4901f,0);
			ChangeToState("DD_stay",trackIndex);
			m_Cha.lockRotation = false;
			break;
		case "DD_enterturtle":
			// Attaches this character to the bone abiddonturtle of skeleton 22, so from here on it
			// rides that skeleton with the given offset instead of moving on its own; z is left to
			// the fixed -1.06 set next.
			BoneFollower bfollower = this.gameObject.AddComponent<BoneFollower>();
			bfollower.boneName = "abiddonturtle";
			bfollower.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(22);
			bfollower.followZPosition = false;
			bfollower.offset = new Vector3(-0.64f,0.1f,0.0f);
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,-1.06f);
			ChangeToState("DD_stay",trackIndex);
			break;
		case "DD_handle01":
		case "DD_handle02":
			// GetComponentInParent searches trigger 21's object and then its ancestors for the
			// MovingPlateController to move; both handle animations call it.
			SceneController.Get().GetTriggerByID(21).gameObject.GetComponentInParent<MovingPlateController>().Move();
			break;
		case "DD_explosion":
			ChangeToState("DD_stay",trackIndex);
			// Character switching is allowed again only after the explosion animation finishes.
			SceneController.Get().canChangeCharacter = true;
			break;
		case "DD_facepalm":
			ChangeToState("DD_stay",trackIndex);
			break;
		}
	}

	protected override void HandleEnd (Spine.AnimationState state, int trackIndex)
	{
		base.HandleEnd (state, trackIndex);
		
		// End fires when a track entry is finished, separately from Complete, and only the landing
		// animation is handled here.
		switch(state.GetCurrent (trackIndex).animation.Name)
		{
		case "DD_jump1_3":
			// Clears the prepare-jump flag and restores movement, closing the jump sequence begun
			// in HandleStart, then picks a random idle.
			m_Cha.SetPrepareJump(false);
			m_Cha.canMoveWhenPrepareJump = true;
			string idleState = m_Cha.RandomIdleState();
			ChangeToState(idleState, trackIndex);
			break;
		}
	}

	protected override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent (state, trackIndex, e);

		// Keyframe events are matched by event name; in this switch the S_ events only play audio
		// (S_DD_fall also adds an effect), while the A_ events change scene objects.
		switch(e.Data.Name)
		{
		case "S_DD_fall":
			// This sound plays at a fixed world point rather than at the character, and effect
			// 30010 is added at the origin.
			AudioController.Play("dd_falldown",new Vector3(367f,6.6f,0));
			EffectMgr.Get().AddEffect(30010,Vector3.zero);
			break;
		case "S_DD_chapterfall":
			AudioController.Play("dd_falldown",transform.position);
			break;
		case "A_DD_interact":
			SceneController.Get().PlayAnimation(1,"ABI_interactwithdd");
			break;
		case "A_DD_putdown":
			// Runs only while holding something, so a repeated putdown event after the drop does
			// nothing.
			if(m_Cha.holdTinyObject)
			{
				// Takes the first SceneTrigger under tinyObject, which is the item that
				// A_DD_pickup reparented there.
				SceneTrigger trigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				// Moves the item out of the hand into Part1 and stops its bone following, then
				// places it at a fixed local spot with no rotation.
				trigger.transform.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part1").transform);
				trigger.GetComponent<BoneFollower>().enabled = false;
				trigger.transform.localPosition = new Vector3(42,7.8f,-0.66f);
				trigger.transform.localRotation = Quaternion.identity;
				m_Cha.holdTinyObject = false;
				GameObject card = GameObject.Find("UI Root/UI/Card");
				// Plays the card tweens backwards, undoing the PlayForward done at pickup.
				card.GetComponent<TweenScale>().PlayReverse();
				card.GetComponent<TweenAlpha>().PlayReverse();
				// The coroutine hides the card's Exit object 0.3 seconds later, after the reverse
				// tweens have had time to run.
				StartCoroutine(CloseCardUI());
				AudioController.Play("ABI_dropcard",transform.position);

			}
			break;
		case "A_DD_putdownbear":	
			// Bear putdown undoes A_DD_pickupbear: the trigger's parent, which pickup reparented,
			// goes back to a scene part, bone following stops and physics turns back on.
			if(m_Cha.holdTinyObject)
			{
				SceneTrigger trigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				// Each trigger ID maps to one interactive field that is re-enabled and marked not
				// taken: 28 to 203, 29 to 204, 32 to 205, 44 to 221, 45 to 220, 46 to 219, 90 to
				// 228, 91 to 229, 92 to 230.
				if(trigger.triggerID == 28)//camera
				{
					trigger.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part2").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					var rigidbody = trigger.GetComponentInParent<Rigidbody>();
					rigidbody.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 temp = trigger.transform.parent.position;
					// Only z is replaced, keeping the drop point's x and y; each item gets its own
					// z value, here -1.277.
					trigger.transform.parent.position = new Vector3(temp.x,temp.y,-1.277f);
					SceneController.Get().SetInteractiveFieldByID(203,true);
					SceneController.Get().GetInteractiveFieldByID(203).hasTaken = false;

				}
				else if(trigger.triggerID == 29)//toyBillie
				{
					// Same steps as trigger 28 with field 204, z -1.275 and a putdown sound.
					trigger.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part2").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					var rigidbody = trigger.GetComponentInParent<Rigidbody>();
					rigidbody.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 temp = trigger.transform.parent.position;
					trigger.transform.parent.position = new Vector3(temp.x,temp.y,-1.275f);
					SceneController.Get().SetInteractiveFieldByID(204,true);
					SceneController.Get().GetInteractiveFieldByID(204).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);

				}
				else if(trigger.triggerID == 32)//toyRobot
				{
					trigger.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part2").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					var rigidbody = trigger.GetComponentInParent<Rigidbody>();
					rigidbody.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 temp = trigger.transform.parent.position;
					trigger.transform.parent.position = new Vector3(temp.x,temp.y,-1.271f);
					SceneController.Get().SetInteractiveFieldByID(205,true);
					SceneController.Get().GetInteractiveFieldByID(205).hasTaken = false;
					AudioController.Play("abi_putdown_robot",transform.position);
				}
				else if(trigger.triggerID == 44)//lastphoto
				{
					// IDs 44, 45, 46, 90, 91 and 92 go to Part3 instead of Part2, each with its
					// own field and z.
					trigger.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					var rigidbody = trigger.GetComponentInParent<Rigidbody>();
					rigidbody.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 temp = trigger.transform.parent.position;
					trigger.transform.parent.position = new Vector3(temp.x,temp.y,-1.295f);
					SceneController.Get().SetInteractiveFieldByID(221,true);
					SceneController.Get().GetInteractiveFieldByID(221).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if(trigger.triggerID == 45)//wildphoto
				{
					trigger.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					var rigidbody = trigger.GetComponentInParent<Rigidbody>();
					rigidbody.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 temp = trigger.transform.parent.position;
					trigger.transform.parent.position = new Vector3(temp.x,temp.y,-1.284f);
					SceneController.Get().SetInteractiveFieldByID(220,true);
					SceneController.Get().GetInteractiveFieldByID(220).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if(trigger.triggerID == 46)//firstphoto
				{
					trigger.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					var rigidbody = trigger.GetComponentInParent<Rigidbody>();
					rigidbody.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 temp = trigger.transform.parent.position;
					trigger.transform.parent.position = new Vector3(temp.x,temp.y,-1.270f);
					SceneController.Get().SetInteractiveFieldByID(219,true);
					SceneController.Get().GetInteractiveFieldByID(219).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if(trigger.triggerID == 90)//crayonphoto
				{
					trigger.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					var rigidbody = trigger.GetComponentInParent<Rigidbody>();
					rigidbody.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 temp = trigger.transform.parent.position;
					trigger.transform.parent.position = new Vector3(temp.x,temp.y,-1.269f);
					SceneController.Get().SetInteractiveFieldByID(228,true);
					SceneController.Get().GetInteractiveFieldByID(228).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}
				else if(trigger.triggerID == 91)//kbPan
				{
					trigger.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					var rigidbody = trigger.GetComponentInParent<Rigidbody>();
					rigidbody.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 temp = trigger.transform.parent.position;
					trigger.transform.parent.position = new Vector3(temp.x,temp.y,-1.268f);
					SceneController.Get().SetInteractiveFieldByID(229,true);
					SceneController.Get().GetInteractiveFieldByID(229).hasTaken = false;
					AudioController.Play("putdownyellowpan",transform.position);
				}
				else if(trigger.triggerID == 92)//picPaint
				{
					trigger.transform.parent.SetParent(GameObject.Find("Scene_03/DynamicObjects/Part3").transform);
					trigger.GetComponentInParent<BoneFollower>().enabled = false;
					var rigidbody = trigger.GetComponentInParent<Rigidbody>();
					rigidbody.isKinematic = false;
					m_Cha.holdTinyObject = false;
					Vector3 temp = trigger.transform.parent.position;
					trigger.transform.parent.position = new Vector3(temp.x,temp.y,-1.267f);
					SceneController.Get().SetInteractiveFieldByID(230,true);
					SceneController.Get().GetInteractiveFieldByID(230).hasTaken = false;
					AudioController.Play("abi_putdown_photoframe",transform.position);
				}

				// Re-enables the parent's BoxCollider that pickup disabled; this line runs for
				// whatever trigger ID was held.
				trigger.transform.parent.GetComponent<BoxCollider>().enabled = true;
			}
			break;
		case "A_DD_scan":
			// The Unity object test is false for a missing or destroyed trigger, which counts as a
			// failed scan.
			if(SceneController.Get().GetTriggerByID(30))
			{
				// Success needs trigger 30 connected to an object named Trigger28 and trigger 28's
				// parent to have positive x scale; anything else plays the fail animation.
				if(SceneController.Get().GetTriggerByID(30).GetConnetObjectByName("Trigger28") && SceneController.Get().GetTriggerByID(28).transform.parent.localScale.x > 0)
				{
					SceneController.Get().PlayAnimation(6,"scanning_success");
					// A successful scan stores save point 4 and writes PlayerPrefs to disk at
					// once.
					PlayerPrefs.SetInt("SavePoint",4);
					PlayerPrefs.Save();
				}
				else
				{
					SceneController.Get().PlayAnimation(6,"scanning_fail");
				}
			}
			else
			{
				SceneController.Get().PlayAnimation(6,"scanning_fail");
			}
			break;
		case "A_DD_pushbuttons":
			SceneController.Get().PlayAnimation(12,"2");
			// Starts elevator step 1; the DD_destroy completion above triggers step 5.
			ElevatorController.Instance.PlayAnimation(1);

			break;
		case "A_DD_curiousfail":
			// Transform.Find is used on the active Part2 object because GameObject.Find cannot
			// return these children while they are still inactive.
			GameObject.Find("Scene_03/DynamicObjects/Part2").transform.Find("superarmor").gameObject.SetActive(true);
			GameObject.Find("Scene_03/DynamicObjects/Part2").transform.Find("lab04_kjdb").gameObject.SetActive(true);
			SceneController.Get().PlayAnimation(40,"start");
			SceneController.Get().PlayAnimation(41,"start");
			break;
		case "A_DD_rotate":
			// Turns the skeleton to flipped and shifts 0.024 units left, the reverse facing of the
			// unflip in DD_Jamierescued3.
			m_Cha.ani.Skeleton.FlipX = true;
			transform.position -= new Vector3(0.024f,0,0);
			break;
		case "A_DD_touchcoat":
			// Direction follows relative x: a character at x 10 beside skeleton 23 at x 8 is to
			// its right, so right-to-left plays.
			if(transform.position.x > SceneController.Get().GetSkeletonAnimationByID(23).transform.position.x)
				SceneController.Get().PlayAnimation(23,"coat_passby_righttoleft");
			else
				SceneController.Get().PlayAnimation(23,"coat_passby_lefttoright");
			break;
		case "A_DD_touchhat":
			if(transform.position.x > SceneController.Get().GetSkeletonAnimationByID(24).transform.position.x)
				SceneController.Get().PlayAnimation(24,"shake_righttoleft");
			else
				SceneController.Get().PlayAnimation(24,"shake_lefttoright");
			break;
		case "A_DD_getcoat":
			// Puts skeleton 23 at a fixed world point and sets obj_bear to the same z of -1.24.
			SceneController.Get().GetSkeletonAnimationByID(23).transform.position = new Vector3(477.09f,251.58f,-1.24f);
			Transform cat = GameObject.Find("Scene_03/DynamicObjects/Part4/obj_bear").transform;
			cat.position = new Vector3(cat.position.x,cat.position.y,-1.24f);
			AudioController.Play("DD_pickup_clothes",transform.position);
			break;
		case "A_DD_pickup":
			// Only picks up with empty hands; a second pickup event while holding is ignored.
			if(!m_Cha.holdTinyObject)
			{
				SceneTrigger item = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
				Transform go = item.transform;
				// The trigger object itself goes under tinyObject, and A_DD_putdown later finds it
				// there as a child SceneTrigger.
				go.SetParent(m_Cha.tinyObject);
				BoneFollower bfollower = go.GetComponent<BoneFollower>();
				// A BoneFollower kept from an earlier pickup is re-pointed and re-enabled;
				// otherwise a new one is added with flip and z following also configured.
				if(bfollower)
				{
					bfollower.boneName = "DD_hand8";
					bfollower.SkeletonRenderer = m_Cha.ani;
					bfollower.followBoneRotation = false;
					bfollower.offset = new Vector3(0.1f,0.17f,0);
					bfollower.initRotation = new Vector3(0f,0f,25f);
					bfollower.enabled = true;
				}
				else
				{
					bfollower = go.gameObject.AddComponent<BoneFollower>();
					bfollower.boneName = "DD_hand8";
					bfollower.SkeletonRenderer = m_Cha.ani;
					bfollower.followBoneRotation = false;
					bfollower.followZPosition = false;
					bfollower.followFlip = true;
					bfollower.flipX = m_Cha.ani.Skeleton.FlipX;
					bfollower.initRotation = new Vector3(0f,0f,25f);
					bfollower.offset = new Vector3(0.1f,0.17f,0);
				}
				// Sets the item right at the parent's origin with z 0.02, leaving the offset to
				// the BoneFollower.
				go.transform.localPosition = new Vector3(0,0,0.02f);
				m_Cha.holdTinyObject = true;
				GameObject card = GameObject.Find("UI Root/UI/Card");
				// Shows the card UI by playing both tweens forward; putdown plays them in reverse.
				card.GetComponent<TweenScale>().PlayForward();
				card.GetComponent<TweenAlpha>().PlayForward();
				AudioController.Play("abi_pickup_card",transform.position);
			}
			break;
		case "A_DD_pickupbear":	
			if(!m_Cha.holdTinyObject)
			{
				SceneTrigger item = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
				// The action depends on the item ID that m_Cha stored before the event fired.
				switch(m_Cha.pickUpItemTriggerID)
				{
				// Trigger 68 does nothing here, so holdTinyObject stays false.
				case 68://towel
					break;
				case 32://robot item
					// The trigger's parent is carried, so the same parent is what the bear putdown
					// later moves and re-enables.
					Transform robot = item.transform.parent;
					robot.SetParent(m_Cha.tinyObject);
					BoneFollower rbfollower = robot.GetComponent<BoneFollower>();
					if(rbfollower)
					{
						rbfollower.boneName = "bearbone";
						rbfollower.SkeletonRenderer = m_Cha.ani;
						rbfollower.offset = Vector3.zero;
						rbfollower.enabled = true;
					}
					else
					{
						rbfollower = robot.gameObject.AddComponent<BoneFollower>();
						rbfollower.boneName = "bearbone";
						rbfollower.SkeletonRenderer = m_Cha.ani;
						rbfollower.followBoneRotation = false;
						rbfollower.followZPosition = false;
						rbfollower.followFlip = true;
						rbfollower.flipX = m_Cha.ani.Skeleton.FlipX;
						rbfollower.offset = Vector3.zero;
					}
					robot.localPosition = new Vector3(0,0,0.03f);
					robot.localRotation = Quaternion.identity;
					// Physics off and collider off while carried; putdown turns both back on.
					robot.GetComponent<Rigidbody>().isKinematic = true;
					robot.GetComponent<BoxCollider>().enabled = false;
					m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(205,false);
					SceneController.Get().GetInteractiveFieldByID(205).hasTaken = true;
					AudioController.Play("abi_pickup_robot",transform.position);					
					break;
				case 29://kid toy item
					Transform kid = item.transform.parent;
					kid.SetParent(m_Cha.tinyObject);
					BoneFollower kfollower = kid.GetComponent<BoneFollower>();
					if(kfollower)
					{
						kfollower.boneName = "bearbone";
						kfollower.SkeletonRenderer = m_Cha.ani;
						kfollower.offset = Vector3.zero;
						kfollower.enabled = true;
					}
					else
					{
						kfollower = kid.gameObject.AddComponent<BoneFollower>();
						kfollower.boneName = "bearbone";
						kfollower.SkeletonRenderer = m_Cha.ani;
						kfollower.followBoneRotation = false;
						kfollower.followZPosition = false;
						kfollower.followFlip = true;
						kfollower.flipX = m_Cha.ani.Skeleton.FlipX;
						kfollower.offset = Vector3.zero;
					}
					kid.localPosition = new Vector3(0,0,0.03f);
					kid.localRotation = Quaternion.identity;
					kid.GetComponent<Rigidbody>().isKinematic = true;
					kid.GetComponent<BoxCollider>().enabled = false;
					m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(204,false);
					SceneController.Get().GetInteractiveFieldByID(204).hasTaken = true;
					AudioController.Play("abi_pickup_photoframe",transform.position);	
					break;
				case 28://camera item
				case 44:
				case 45:
				case 46:
				case 90:
				case 91:
				case 92:
					// All these IDs share one carry setup; only field ID and sound differ in the
					// branches further down.
					Transform procam = item.transform.parent;
					
					procam.SetParent(m_Cha.tinyObject);
					BoneFollower cfollower = procam.GetComponent<BoneFollower>();
					if(cfollower)
					{
						cfollower.boneName = "bearbone";
						cfollower.SkeletonRenderer = m_Cha.ani;
						cfollower.enabled = true;
					}
					else
					{
						cfollower = procam.gameObject.AddComponent<BoneFollower>();
						cfollower.boneName = "bearbone";
						cfollower.SkeletonRenderer = m_Cha.ani;
						cfollower.followBoneRotation = false;
						cfollower.followZPosition = false;
						cfollower.followFlip = true;
						cfollower.flipX = m_Cha.ani.Skeleton.FlipX;
					}
					// Unlike the other cases, x and y of localPosition are kept and only z is set
					// to 0.056.
					procam.localPosition = new Vector3(procam.localPosition.x,procam.localPosition.y,0.056f);
					procam.localRotation = Quaternion.identity;
					// The Rigidbody is found from the trigger upwards, which here reaches the
					// parent that was just reparented.
					item.GetComponentInParent<Rigidbody>().isKinematic = true;
					procam.GetComponent<BoxCollider>().enabled = false;

					m_Cha.holdTinyObject = true;
					// Mirrors the putdown mapping: the same field is disabled and marked taken,
					// for example trigger 28 with field 203.
					if(m_Cha.pickUpItemTriggerID == 28)
					{
						SceneController.Get().SetInteractiveFieldByID(203,false);
						SceneController.Get().GetInteractiveFieldByID(203).hasTaken = true;
						AudioController.Play("abi_pickup_camera",transform.position);	
					}
					else if(m_Cha.pickUpItemTriggerID == 44)
					{
						SceneController.Get().SetInteractiveFieldByID(221,false);
						SceneController.Get().GetInteractiveFieldByID(221).hasTaken = true;
						AudioController.Play("pickuplittleitem",transform.position);
					}
					else if(m_Cha.pickUpItemTriggerID == 45)
					{
						SceneController.Get().SetInteractiveFieldByID(220,false);
						SceneController.Get().GetInteractiveFieldByID(220).hasTaken = true;
						AudioController.Play("pickuplittleitem",transform.position);
					}
					else if(m_Cha.pickUpItemTriggerID == 46)
					{
						SceneController.Get().SetInteractiveFieldByID(219,false);
						SceneController.Get().GetInteractiveFieldByID(219).hasTaken = true;
						AudioController.Play("pickuplittleitem",transform.position);
					}
					else if(m_Cha.pickUpItemTriggerID == 90)
					{
						SceneController.Get().SetInteractiveFieldByID(228,false);
						SceneController.Get().GetInteractiveFieldByID(228).hasTaken = true;
						AudioController.Play("pickuplittleitem",transform.position);
					}
					else if(m_Cha.pickUpItemTriggerID == 91)
					{
						SceneController.Get().SetInteractiveFieldByID(229,false);
						SceneController.Get().GetInteractiveFieldByID(229).hasTaken = true;
						AudioController.Play("pickupyellowpan",transform.position);
					}
					else if(m_Cha.pickUpItemTriggerID == 92)
					{
						SceneController.Get().SetInteractiveFieldByID(230,false);
						SceneController.Get().GetInteractiveFieldByID(230).hasTaken = true;
						AudioController.Play("pickuplittleitem",transform.position);
					}
					break;
					
				case 67://billie toy item
					// Trigger 67 only reconfigures an existing BoneFollower, adding none, keeps x
					// and y, and sets z to 0.057.
					Transform bt = item.transform.parent;
					bt.SetParent(m_Cha.tinyObject);
					BoneFollower btbfollower = bt.GetComponent<BoneFollower>();
					if(btbfollower)
					{
						btbfollower.boneName = "bearbone";
						btbfollower.SkeletonRenderer = m_Cha.ani;
						btbfollower.followFlip = true;
						btbfollower.offset = Vector3.zero;
						btbfollower.enabled = true;
						btbfollower.initRotation = new Vector3(0f,0f,-40);
					}
					bt.localPosition = new Vector3(btbfollower.transform.localPosition.x,btbfollower.transform.localPosition.y,0.057f);
					bt.GetComponent<Rigidbody>().isKinematic = true;
					bt.GetComponent<BoxCollider>().enabled = false;
					m_Cha.holdTinyObject = true;
					AudioController.Play("dd_pickup_toy",transform.position);
					break;
				case 69://molly item
					// For ID 69 the carried object is skeleton 19's transform, not the trigger or
					// its parent.
					Transform m = SceneController.Get().GetSkeletonAnimationByID(19).transform;
					m.SetParent(m_Cha.tinyObject);
					BoneFollower mbfollower = m.GetComponent<BoneFollower>();
					if(!mbfollower)
					{
						mbfollower = m.gameObject.AddComponent<BoneFollower>();
						mbfollower.boneName = "bearbone";
						mbfollower.SkeletonRenderer = m_Cha.ani;
						mbfollower.followBoneRotation = false;
						mbfollower.followZPosition = false;
						mbfollower.followFlip = true;
						mbfollower.flipX = m_Cha.ani.Skeleton.FlipX;
						mbfollower.initRotation = new Vector3(0f,0f,-45f);		
						mbfollower.offset = new Vector3(-0.19f,-0.34f,0f);
					}
					else
					{
						mbfollower.boneName = "bearbone";
						mbfollower.SkeletonRenderer = m_Cha.ani;
						mbfollower.flipX = m_Cha.ani.Skeleton.FlipX;
						mbfollower.initRotation = new Vector3(0f,0f,-45f);		
						mbfollower.offset = new Vector3(-0.19f,-0.34f,0f);
						mbfollower.enabled = true;
					}
					m.localPosition = new Vector3(0,0,0.03f);
					m_Cha.holdTinyObject = true;
					// Carrying this one switches off field 210 and stops the character from
					// interacting with fields 203, 204 and 205, and sets enableTinyObject.
					SceneController.Get().SetInteractiveFieldByID(210,false);
					SceneController.Get().GetInteractiveFieldByID(203).SetCharacterCanInteractive(false);
					SceneController.Get().GetInteractiveFieldByID(204).SetCharacterCanInteractive(false);
					SceneController.Get().GetInteractiveFieldByID(205).SetCharacterCanInteractive(false);
					m_Cha.enableTinyObject = true;
					AudioController.Play("pickup_jamie",transform.position);
					break;
				}
			}
			break;
		case "A_DD_jumpontoturtle":
			// Sets z only: the character to -1.096, the first held child to 0.02 in world space,
			// and skeleton 23 to -1.15.
			transform.position = new Vector3(transform.position.x,transform.position.y,-1.096f);
			Transform abi = m_Cha.tinyObject.GetChild(0).transform;
			abi.position = new Vector3(abi.position.x,abi.position.y,0.02f);
			abi = SceneController.Get().GetSkeletonAnimationByID(23).transform;
			abi.position = new Vector3(abi.position.x,abi.position.y,-1.15f);
			// Destroys the obj_bear child of tinyObject; Unity carries out Destroy at the end of
			// the frame, not immediately.
			Object.Destroy(m_Cha.tinyObject.Find("obj_bear").gameObject);
			break;
		case "A_DD_destroy":
			SceneController.Get().PlayAnimation(47,"clash4");
			AudioController.Play("DD_cleanblock",transform.position);
			break;
		case "S_DD_walk":
			// Footstep audio plays at the character on each walk event.
			AudioController.Play("DD_move",transform.position);
			break;
		case "S_DD_standby":
			AudioController.Play("dd_standby",new Vector3(16.9f,13.1f,-1.2f));
			break;
		case "S_DD_carryup":
			AudioController.Play("DD_handup",transform.position);
			break;
		case "S_DD_checkjamie":
			AudioController.Play("DD_knockcover",transform.position);
			break;

		}
	}

	/// <summary>
	/// Started from A_DD_putdown; it waits 0.3 seconds of scaled game time, then deactivates the
	/// card's Exit object, found by path.
	/// </summary>
	IEnumerator CloseCardUI()
	{
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("UI Root/UI/Card/Exit").SetActive(false);
	}

}
