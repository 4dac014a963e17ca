/*
 * Drives one Spine-animated character's side effects from its animation callbacks and moves it
 * each frame along ladders and jump arcs. HandleStart plays sounds as clips begin, HandleComplete
 * chains finished clips into follow-up states and updates scene flags, HandleEnd cleans up, and
 * HandleEvent attaches or releases held objects and starts ladder moves. Update consumes the flags
 * those callbacks set: m_ClimbUp and m_ClimbDown interpolate between points of m_ClimbPointArray
 * indexed by curFloor, m_ClimbDownSlide glides to point 0, and a non-zero m_jumpVelocity
 * integrates a gravity arc. Jump starts that arc, and landing in Update clears the flags that
 * HandleComplete reads for "ABI_jump1_1".
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class ABI_AnimationStateListener08 : AnimationStateListener {
	private ABI_Character08 m_Cha;
    private bool m_ClimbUp;
    /// <summary>
    /// Set from outside this file; Update consumes it together with curFloor and clears it once the
    /// climb-down curve has run its full duration.
    /// </summary>
    [HideInInspector] public bool m_ClimbDown;
    /// <summary>
    /// When set, Update glides the character straight to m_ClimbPointArray[0] and then resets
    /// curFloor to 0.
    /// </summary>
    [HideInInspector] public bool m_ClimbDownSlide;
    /// <summary>
    /// Elapsed seconds of the current climb curve, reset to 0 by each climb event.
    /// </summary>
    private float m_CurTime;
    /// <summary>
    /// Time of the last key of the active curve, so a climb lasts exactly as long as its curve is
    /// defined.
    /// </summary>
    private float m_Duration;

    /// <summary>
    /// Keyed by ladder number 0 to 3, each holding that ladder object's children in sibling order.
    /// </summary>
    public Dictionary<int, List<Transform>> ladderDic;
    public AnimationCurve climbUpCurve;
    public AnimationCurve climbDownCurve;
    /// <summary>
    /// Index into m_ClimbPointArray of the floor being climbed to or currently stood on; 0 is the
    /// bottom.
    /// </summary>
    public int curFloor;
    /// <summary>
    /// Top floor index is floorCount - 1, which HandleComplete checks to switch to the
    /// top-of-ladder state.
    /// </summary>
    public int floorCount;
    /// <summary>
    /// Ordered climb points, one per floor; Update reads index curFloor - 1 going up and curFloor +
    /// 1 going down.
    /// </summary>
    public List<Transform> m_ClimbPointArray;
    public bool canLeaveLadder;

    private void Awake() {
		m_Cha = GetComponent<ABI_Character08>();
        m_ClimbUp = false;
        m_ClimbDown = false;
        m_ClimbDownSlide = false;
        canLeaveLadder = true;
        curFloor = 0;

        ladderDic = new Dictionary<int, List<Transform>>();
        // Looks for "Ladder0" to "Ladder3"; a missing ladder, or one with no children, gets no
        // dictionary entry, and each i is added at most once so Add never sees a duplicate key.
        for (int i = 0; i < 4; i++)
        {
            GameObject objLadder = GameObject.Find("Ladder" + i);
            if (objLadder != null)
            {
                int childCount = objLadder.transform.childCount;
                if (childCount > 0)
                {
                    List<Transform> objList = new List<Transform>();
                    for (int j = 0; j < childCount; j++)
                    {
                        objList.Add(objLadder.transform.GetChild(j));
                    }
                    ladderDic.Add(i, objList);
                }
            }
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex) {
		base.HandleStart(state, trackIndex);
        string curAniName = state.GetCurrent(trackIndex).animation.Name;

        // Only sound and effect work happens here; state changes are left to HandleComplete and
        // HandleEnd.
        switch (curAniName) {
            case "ABI_greetings": {
				AudioController.Play("ABI_greetings", base.transform.position, null);
                break;
            }
            case "ABI_jump1_1": {
                AudioController.Play("ABI_jump1_1", base.transform.position, null);
                break;
            }
            case "ABI_jump1_3": {
                // Each probe reaches 0.5 units below the character; layer "Sound1" is tested
                // before "Sound2", and sand is the fallback when neither is hit.
                if (Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound1")))
				{
					AudioController.Play("ABI_jump1_3_box", base.transform.position, null);
				}
				else if (Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
				{
					AudioController.Play("ABI_jump_metal", base.transform.position, null);
				}
				else
				{
					AudioController.Play("ABI_jump_sand", base.transform.position, null);
				}

				GameObject effectGO = Instantiate (m_Cha.jumpEffect);
				// The character's own local z is set to -0.1, and the effect is then placed at its
				// world position, so the effect spawns at that depth.
				Vector3 effectGOPos = m_Cha.transform.localPosition;
				effectGOPos.z = -0.1f;
				m_Cha.transform.localPosition = effectGOPos;
				effectGO.transform.position = m_Cha.transform.position;
                break;
            }
            case "ABI_toohighwontjump": {
				AudioController.Play("ABI_fear", base.transform.position, null);
                break;
            }
            case "ABI_walk1": {
				// Standing on another character's head counts as metal even when no "Sound2"
				// surface is below; HandleEnd stops both move sounds when the clip ends.
				if (m_Cha.isOnHead || Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
				{
					AudioController.Play("ABI_move_metal", base.transform);
				}
				else
				{
					AudioController.Play("ABI_move", base.transform);
				}
                break;
            }
            case "ABI_talk1":
			case "ABI_talk1_raise":
			case "ABI_talk2":
			case "ABI_talk3":
            case "ABI_seeshadow": {
				AudioController.Play("ABI_talk", base.transform);
				break;
			}
			case "ABI_talk4": {
				AudioController.Play("ABI_ask", base.transform);
				break;
			}
			case "ABI_talk5":
			case "ABI_talk5_raise": {
				AudioController.Play("ABI_laugh", base.transform);
				break;
			}
			case "ABI_talk6": {
				AudioController.Play("ABI_depressed", base.transform);
				break;
			}
            case "ABI_interactwithdd":
            {
                AudioController.Play("interact", base.transform.position, null);
                break;
            }
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		base.HandleComplete(state, trackIndex, loopCount);
        string curAniName = state.GetCurrent(trackIndex).animation.Name;
        switch (curAniName) {
            case "ABI_stay1":
            case "ABI_stay2":
            case "ABI_stay3":
            // Idle clips loop through a random choice, and ForceChangeToState is used so the pick
            // takes effect even when it names the clip already playing.
            case "ABI_stay4": {
                string nextState = m_Cha.RandomIdleState();
                ForceChangeToState(nextState, trackIndex, false);
                break;
            }
            case "ABI_jump1_1": {
                // m_JumpCantControl is true only during a scripted Jump arc, so the character's
                // own jump request is made only for player jumps; both paths go on to jumpState2.
                if (!m_JumpCantControl)
                {
                    m_Cha.jump = true;
                    m_Cha.SetFinishJumpState1(true);
                }
                ChangeToState(m_Cha.jumpState2, trackIndex, false);
                break;
            }
            case "ABI_climbUp1_3": {
                m_Cha.ClimbLadder(false);
                ChangeToState(m_Cha.idleState[0], trackIndex, false);
                break;
            }
            case "ABI_climbUp2_1":
            case "ABI_climbUp2_2": {
                // Reaching floor 0 means the character is off the ladder: control returns to idle,
                // vertical input is zeroed so the climb doesn't restart, and every interaction
                // hint in the scene is marked complete.
                if (curFloor == 0) {
                    m_Cha.ClimbLadder(false);
                    ChangeToState (m_Cha.idleState [0], trackIndex, false);

                    InputController.Get().y = 0f;

                    Dictionary<int, InteractiveFieldTest> fieldDic = SceneController.Get().GetInteractiveFieldDic();
                    foreach (var item in fieldDic.Values)
                    {
                        item.CompleteHint();
                    }

                    if (InteractiveEachOtherField.Get())
                    {
                        InteractiveEachOtherField.Get().CompleteHint();
                    }

                    // The characters are checked through Unity's implicit bool before their
                    // jumpCtrl is used, so a character absent from the scene is skipped.
                    if (SceneController.Get().GetCharacterByID((int)Enums.ID.BFDIA) && SceneController.Get().GetCharacterByID((int)Enums.ID.BFDIA).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID((int)Enums.ID.BFDIA).jumpCtrl.CompleteHint((int)Enums.ID.BFDIA);
                    }
                    if (SceneController.Get().GetCharacterByID((int)Enums.ID.GAS) && SceneController.Get().GetCharacterByID((int)Enums.ID.GAS).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID((int)Enums.ID.GAS).jumpCtrl.CompleteHint((int)Enums.ID.GAS);
                    }
                }
                break;
            }
            case "ABI_climbUp1_1":
            case "ABI_climbUp1_2": {
                // On the top floor, for example floor 2 when floorCount is 3, the looping
                // top-of-ladder state replaces the usual climb idle.
                if (curFloor == floorCount - 1) {
                    ChangeToState("ABI_withlightbulb_hightest_stay", trackIndex, true);
                }
				AudioController.Play("ABI_footstep", base.transform.position, null);
                break;
            }
            case "ABI_unableclimbup1_1": {
                ChangeToState(m_Cha.unableWalk2, trackIndex, true);
                break;
            }
            case "ABI_talk1":
            case "ABI_talk2":
            case "ABI_talk3":
            case "ABI_talk4":
            case "ABI_talk5": {
                ChangeToState(m_Cha.idleState[0], trackIndex, false);
                break;
            }
			// Handing control back ends the switch; if the kitchen card was held, the lock is
			// released and field 8208 is reset and plays "off", as in the "ABI_IDcard_takeback"
			// case below.
			case "ABI_switchcharacter": {
				m_Cha.canControl = true;
				changeComplete = true;
				if (m_Cha.controlKitchenCard)
				{
					m_Cha.controlKitchenCard = false;
					m_Cha.isLocked = false;
					SceneController.Get().GetInteractiveFieldByID(8208).DDCanInteractive = true;
					SceneController.Get().PlayAnimation(8208, "off", false, true);
				}
				break;
			}
			case "ABI_jump4": {
				// The clip moves the character visually, so the transform is shifted by the same
				// -2.7942 on x before idle plays, which keeps the character from snapping back.
				transform.position += new Vector3(-2.7942f, 0);
				ChangeToState("ABI_stay1", trackIndex);
				break;
			}
			case "ABI_interactwithdd": {
				m_Cha.dontChangeState = false;
				// The offset follows facing: with FlipX true the character moves (-0.9, 3.08),
				// otherwise (0.9, 3.08); after that the other character is told to act as a head
				// platform.
				transform.position += new Vector3(0.9f * (m_Cha.ani.skeleton.FlipX ? -1 : 1), 3.08f, 0f);
				ChangeToState ("ABI_stay1", trackIndex);
				((DD_Character08)SceneController.Get ().GetCharacterByID ((int)Enums.ID.GAS)).SetHeadPlatform(true);
				break;
			}
			case "ABI_interactwithdd2": {
				m_Cha.dontChangeState = false;
				break;
			}
			case "ABI_interactwithdd3": {
				m_Cha.dontChangeState = false;
				break;
			}
			case "ABI_unabletomove": {
				m_Cha.dontChangeState = false;
				// Movement input is turned off while these refusal clips play and turned back on
				// here.
				IOSMoveController.Get ().CanMove (true);
				break;
			}
			case "ABI_toohighwontjump": {
				m_Cha.dontChangeState = false;
				IOSMoveController.Get ().CanMove (true);
				break;
			}
			case "ABI_stayup": {
				ChangeToState("ABI_stay1", trackIndex);
				break;
			}
			case "ABI_memoryscene_climbout": {
				// The found object's local position is set to fixed coordinates before idle is
				// forced.
				GameObject.Find ("ABI_S06(Clone)").transform.localPosition = new Vector3 (100.96f, 46.05099f, 0);
				ForceChangeToState ("ABI_stay1", trackIndex);
				break;
			}
			case "ABI_waitingforhelp2": {
				ChangeToState ("ABI_waitingforhelp3", trackIndex);
				break;
			}
			case "ABI_getthecactus":
			case "ABI_getthesponge":
			case "ABI_getthenapkin": {
				// Skipped while something is already held, so a second pickup can't reparent a new
				// object over the first.
				if (m_Cha.holdTinyObject != true)
				{
					SceneTrigger curTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
	                switch (m_Cha.pickUpItemTriggerID)
	                {
	                    // Only these trigger IDs attach at clip completion; any other ID leaves
	                    // the object where it is.
	                    case 6403:
	                    case 6405:
	                    case 6407:
	                    case 6408:
	                    case 6409: {
							// The trigger's parent is the object itself, reparented under the
							// character's holder so the BoneFollower positions it at "left_hand".
							Transform tinyObject = curTrigger.transform.parent;
		                    tinyObject.SetParent(m_Cha.tinyObject);
		                    BoneFollower boneFollower = tinyObject.GetComponent<BoneFollower>();
		                    if (!boneFollower)
		                    {
		                        boneFollower = tinyObject.gameObject.AddComponent<BoneFollower>();
		                    }
		                    boneFollower.SkeletonRenderer = m_Cha.ani;
		                    boneFollower.boneName = "left_hand";
		                    boneFollower.followBoneRotation = false;
		                    boneFollower.followZPosition = false;
		                    boneFollower.followFlip = true;
		                    boneFollower.flipX = m_Cha.ani.Skeleton.FlipX;
		                    boneFollower.enabled = true;

		                    // Kinematic stops physics from pulling the object away from the hand,
		                    // and the field is disabled and marked taken so it can't be picked up
		                    // again.
		                    curTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
		                    m_Cha.holdTinyObject = true;
		                    
		                    SceneController.Get().SetInteractiveFieldByID(curTrigger.triggerID, false);
		                    SceneController.Get().GetInteractiveFieldByID(curTrigger.triggerID).hasTaken = true;

							AudioController.Play("ABI_pickup", base.transform.position, null);
	                        break;
						}
	                }
				}
				break;
			}
			case "ABI_stay_onDDhead": {
				// Cycles onDDhead, onDDhead2, onDDhead3 and back, always on track 0 whatever track
				// fired.
				ChangeToState("ABI_stay_onDDhead2", 0);
				break;
			}
			case "ABI_stay_onDDhead2": {
				ChangeToState("ABI_stay_onDDhead3", 0);
				break;
			}
			case "ABI_stay_onDDhead3": {
				ChangeToState("ABI_stay_onDDhead", 0);
				break;
			}
			case "ABI_stay_onDDhead4": {
				// The bone's skeleton coordinates are converted to world space through this
				// transform, lowered by 0.351853, and become the character's new position before
				// the button clip starts.
				Spine.Bone bone = m_Cha.ani.skeleton.FindBone("ABIbone");
				Vector3 pos = transform.TransformPoint (new Vector3(bone.WorldX, bone.WorldY, 0));
				pos.y -= 0.351853f;
				transform.position = pos;
				ChangeToState("ABI_elevatorbutton", 0);
				break;
			}
			case "ABI_IDcard_puton": {
				// Putting on the card and taking it back set isLocked and controlKitchenCard to
				// opposite values, with field 8208's DDCanInteractive always the reverse of the
				// lock.
				m_Cha.isLocked = true;
				m_Cha.controlKitchenCard = true;
				SceneController.Get().GetInteractiveFieldByID(8208).DDCanInteractive = false;
				break;
			}
			case "ABI_IDcard_takeback": {
				m_Cha.isLocked = false;
				m_Cha.controlKitchenCard = false;
				SceneController.Get().GetInteractiveFieldByID(8208).DDCanInteractive = true;
				break;
			}
        }
	}

	protected override void HandleEnd(Spine.AnimationState state, int trackIndex) {
		base.HandleEnd(state, trackIndex);
		string curAniName = state.GetCurrent(trackIndex).animation.Name;
		switch (curAniName)
		{
			// The landing clip ending clears the prepare-jump flag and returns to the first idle
			// state.
			case "ABI_jump1_3": {
				m_Cha.SetPrepareJump(false);
				ChangeToState(m_Cha.idleState[0], trackIndex, false);
				break;
			}
			case "ABI_walk1": {
				AudioController.Stop("ABI_move_metal");
				AudioController.Stop("ABI_move");
				break;
			}
		}
	}

	/// <summary>
	/// Spine events fire at keyed frames inside clips, so pickups, releases and ladder motion line
	/// up with the animation rather than with clip boundaries.
	/// </summary>
	protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e) {
		base.HandleEvent(state, trackIndex, e);
        string eName = e.Data.Name;
        switch (eName) {
            case "A_Abi_pickup": {
				// A second pickup event while holding an object is ignored.
				if (m_Cha.holdTinyObject)
				{
					break;
				}
				SceneTrigger curTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
				Transform tinyObject = curTrigger.transform.parent;
                // The three attach variants differ only in hand setup: 8102 and 8206 follow bone
                // rotation at z 0.01; 8309 also sits 0.4 above the bone and plays its own sound;
                // 8210 and 8211 keep a fixed zero rotation, sit 0.35 above the bone and stay at z
                // 0.
                switch (m_Cha.pickUpItemTriggerID)
                {
                    case 8102:
                    case 8206: {
                        tinyObject.SetParent(m_Cha.tinyObject);
                        BoneFollower boneFollower = tinyObject.GetComponent<BoneFollower>();
                        if (!boneFollower)
                        {
                            boneFollower = tinyObject.gameObject.AddComponent<BoneFollower>();
                        }
                        boneFollower.SkeletonRenderer = m_Cha.ani;
                        boneFollower.boneName = "left_hand";
                        boneFollower.followBoneRotation = true;
                        boneFollower.followZPosition = false;
                        boneFollower.followFlip = true;
                        boneFollower.flipX = m_Cha.ani.Skeleton.FlipX;
						tinyObject.localPosition = new Vector3(tinyObject.localPosition.x, tinyObject.localPosition.y, 0.01f);
                        boneFollower.enabled = true;

						curTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
                        m_Cha.holdTinyObject = true;

                        SceneController.Get().SetInteractiveFieldByID(curTrigger.triggerID, false);
                        SceneController.Get().GetInteractiveFieldByID(curTrigger.triggerID).hasTaken = true;

						AudioController.Play("ABI_pickup", base.transform.position, null);
                        break;
					}
					case 8309: {
						tinyObject.SetParent(m_Cha.tinyObject);
						BoneFollower boneFollower = tinyObject.GetComponent<BoneFollower>();
						if (!boneFollower)
						{
							boneFollower = tinyObject.gameObject.AddComponent<BoneFollower>();
						}
						boneFollower.SkeletonRenderer = m_Cha.ani;
						boneFollower.boneName = "left_hand";
						boneFollower.followBoneRotation = true;
						boneFollower.followZPosition = false;
						boneFollower.followFlip = true;
						boneFollower.flipX = m_Cha.ani.Skeleton.FlipX;
						boneFollower.offset = new Vector3(0, 0.4f);
						tinyObject.localPosition = new Vector3(tinyObject.localPosition.x, tinyObject.localPosition.y, 0.01f);
						boneFollower.enabled = true;

						curTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
						m_Cha.holdTinyObject = true;

						SceneController.Get().SetInteractiveFieldByID(curTrigger.triggerID, false);
						SceneController.Get().GetInteractiveFieldByID(curTrigger.triggerID).hasTaken = true;

						AudioController.Play("MopPickUp", base.transform.position, null);
						break;
					}
                    case 8210:
                    case 8211: {
                        tinyObject.SetParent(m_Cha.tinyObject);
                        BoneFollower boneFollower = tinyObject.GetComponent<BoneFollower>();
                        if (!boneFollower)
                        {
                            boneFollower = tinyObject.gameObject.AddComponent<BoneFollower>();
                        }
                        boneFollower.SkeletonRenderer = m_Cha.ani;
                        boneFollower.boneName = "left_hand";
                        boneFollower.followBoneRotation = false;
                        boneFollower.followZPosition = false;
                        boneFollower.followFlip = true;
                        boneFollower.flipX = m_Cha.ani.Skeleton.FlipX;
                        boneFollower.initRotation = Vector3.zero;
                        boneFollower.offset = new Vector3(0f, 0.35f, 0f);
                        tinyObject.localPosition = new Vector3(tinyObject.localPosition.x, tinyObject.localPosition.y, 0);
                        boneFollower.enabled = true;

                        curTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
                        m_Cha.holdTinyObject = true;

                        SceneController.Get().SetInteractiveFieldByID(curTrigger.triggerID, false);
                        SceneController.Get().GetInteractiveFieldByID(curTrigger.triggerID).hasTaken = true;

						AudioController.Play("ABI_pickup", base.transform.position, null);
                        break;
                    }
                }
                break;
            }
            case "A_Abi_throw": {
				// Release only works on the object actually under the holder, found through its
				// SceneTrigger child, not through pickUpItemTriggerID.
				if (!m_Cha.holdTinyObject)
				{
					break;
				}
				SceneTrigger curTrigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
                Transform tinyObject = curTrigger.transform.parent;

				switch (curTrigger.triggerID)
                {
                    case 8206:
                    case 8102:
                    case 8309: {
                        // The object goes back under the scene's item container, and its follower
                        // is destroyed so it no longer tracks the hand.
                        tinyObject.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
						BoneFollower boneFollower = tinyObject.GetComponent<BoneFollower>();
						if (boneFollower)
						{
							Destroy(boneFollower);
                        }

                        Rigidbody rigid = curTrigger.GetComponentInParent<Rigidbody>();
                        rigid.isKinematic = false;
                        rigid.useGravity = true;
						// A sideways push of 50 in the facing direction: negative x when FlipX is
						// true.
						rigid.AddForce(new Vector3(m_Cha.ani.Skeleton.FlipX ? -50 : 50, 0));

                        // The field is enabled again and hasTaken cleared, so the thrown object
                        // can be picked up once more.
                        m_Cha.holdTinyObject = false;

                        SceneController.Get().SetInteractiveFieldByID(curTrigger.triggerID, true);
                        SceneController.Get().GetInteractiveFieldByID(curTrigger.triggerID).hasTaken = false;
                        break;
                    }
                }
                break;
            }
            case "A_Abi_putdown": {
				if (!m_Cha.holdTinyObject)
				{
					break;
				}
				SceneTrigger curTrigger = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				Transform tinyObject = curTrigger.transform.parent;
                // Put-down releases only 8210 and 8211 and adds no force, so they just drop under
                // gravity, while the thrown IDs above get a push.
                switch (curTrigger.triggerID)
                {
                    case 8210:
                    case 8211: {
                        tinyObject.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
						BoneFollower boneFollower = tinyObject.GetComponent<BoneFollower>();
						if (boneFollower)
						{
							Destroy(boneFollower);
                        }

                        Rigidbody rigid = curTrigger.GetComponentInParent<Rigidbody>();
                        rigid.isKinematic = false;
                        rigid.useGravity = true;

                        m_Cha.holdTinyObject = false;

                        SceneController.Get().SetInteractiveFieldByID(curTrigger.triggerID, true);
                        SceneController.Get().GetInteractiveFieldByID(curTrigger.triggerID).hasTaken = false;
                        break;
                    }
                }
                break;
            }
            case "A_Abi_whaleshipseconddoor": {
                // The trigger reference is fetched before the removal call, and its parent object
                // is then destroyed.
                SceneTrigger trigger = SceneController.Get().GetTriggerByID(31);
                SceneController.Get().RemoveTriggerByID(31);
                Destroy(trigger.transform.parent.gameObject);
                break;
            }
            case "A_Abi_climbup":{
                // Update treats curFloor as the floor being climbed to, so it must already hold
                // that value when this event fires; the curve must have at least one key for the
                // duration lookup.
                m_ClimbUp = true;
                m_CurTime = 0;
                m_Duration = climbUpCurve[climbUpCurve.length - 1].time;
                break;
            }
            case "A_Abi_climbdown": {
                m_ClimbDown = true;
                m_CurTime = 0;
                m_Duration = climbDownCurve[climbDownCurve.length - 1].time;
                break;
            }
            case "A_Abi_pushbuttons": {
                // Trigger 4 is tested first; trigger 37 is used only when trigger 4 is absent or
                // not connected to Enums.ID.BFDIA, and the button sound plays in every case.
                if (SceneController.Get().GetTriggerByID(4) && SceneController.Get().GetTriggerByID(4).GetConnetObjectByID((int)Enums.ID.BFDIA))
                {
                    SceneController.Get().PlayAnimation((int)Enums.ID.Flappy_R, "push", false, true);
                }
                else if (SceneController.Get().GetTriggerByID(37) && SceneController.Get().GetTriggerByID(37).GetConnetObjectByID((int)Enums.ID.BFDIA))
                {
                    SceneController.Get().PlayAnimation((int)Enums.ID.RLiquid, "happyrobothome_click", false, true);
                }
				AudioController.Play("abi_button", base.transform.position, null);
                break;
            }
			case "S_Abi_climbdown1": {
				AudioController.Play("ABI_footstep", base.transform.position, null);
				break;
			}
			case "S_Abi_happy": {
				AudioController.Play("ABI_laugh", base.transform.position, null);
				break;
			}
			case "A_Abi_showicecream": {
				// Forces the held item to 8102 and attaches it like the 8102 pickup, without
				// checking holdTinyObject first, and then shows the throw UI for this character.
				m_Cha.pickUpItemTriggerID = 8102;
				SceneTrigger curTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
				Transform tinyObject = curTrigger.transform.parent;
				tinyObject.SetParent(m_Cha.tinyObject);
				BoneFollower boneFollower = tinyObject.GetComponent<BoneFollower>();
				if (!boneFollower)
				{
					boneFollower = tinyObject.gameObject.AddComponent<BoneFollower>();
				}
				boneFollower.SkeletonRenderer = m_Cha.ani;
				boneFollower.boneName = "left_hand";
				boneFollower.followBoneRotation = true;
				boneFollower.followZPosition = false;
				boneFollower.followFlip = true;
				boneFollower.flipX = m_Cha.ani.Skeleton.FlipX;
				tinyObject.localPosition = new Vector3(tinyObject.localPosition.x, tinyObject.localPosition.y, 0.01f);
				boneFollower.enabled = true;

				curTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
				m_Cha.holdTinyObject = true;

				SceneController.Get().SetInteractiveFieldByID(curTrigger.triggerID, false);
				SceneController.Get().GetInteractiveFieldByID(curTrigger.triggerID).hasTaken = true;

				AudioController.Play("ABI_pickup", base.transform.position, null);

				UIController.Instance.throwCtrl.ABIPickUp = true;
				UIController.Instance.throwCtrl.Visible(true);
				break;
			}
        }
	}

    private void Update()
    {
        // The curve value scales the step between two points: with points (0,0) and (0,2) and a
        // curve value of 0.5, the character is at (0,1).
        if (m_ClimbUp)
        {
            transform.position = m_ClimbPointArray[curFloor - 1].position + climbUpCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor].position - m_ClimbPointArray[curFloor - 1].position);
            m_CurTime += Time.deltaTime;
            // Once time passes the duration the position snaps exactly to the target point, so the
            // last frame's overshoot never leaves it off the ladder point.
            if (m_CurTime > m_Duration)
            {
                transform.position = m_ClimbPointArray[curFloor].position;
                m_ClimbUp = false;
            }
        }
        if (m_ClimbDown)
        {
            // Descending runs from point curFloor + 1 toward curFloor: with (0,4) and (0,2) and a
            // curve value of 0.25, the position is (0,3.5).
            transform.position = m_ClimbPointArray[curFloor + 1].position - climbDownCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor + 1].position - m_ClimbPointArray[curFloor].position);
            m_CurTime += Time.deltaTime;
            if (m_CurTime > m_Duration)
            {
                transform.position = m_ClimbPointArray[curFloor].position;
                m_ClimbDown= false;
            }
        }
        if (m_ClimbDownSlide)
        {
            Vector3 dir = (m_ClimbPointArray[0].position - transform.position).normalized;
            // Moves at 3 units per second toward point 0, about 0.05 per frame at 60 fps, until it
            // is level with or below that point.
            transform.position += dir * Time.deltaTime * 3f;
            if (transform.position.y <= m_ClimbPointArray[0].position.y)
            {
                transform.position = m_ClimbPointArray[0].position;
                m_ClimbDownSlide = false;
                m_Cha.ClimbLadder(false);
                ChangeToState("ABI_stay1");
                curFloor = 0;
            }
        }

        // A zero velocity means no scripted jump is active, which is also how the arc is stopped
        // after landing.
        if (m_jumpVelocity != Vector3.zero)
        {
            // Update position
            m_Cha.controller.Move(new Vector3(m_jumpVelocity.x, m_jumpVelocity.y) * Time.deltaTime);
            // Update velocity
            m_jumpVelocity.y -= m_Cha.gravity * Time.deltaTime;

            var grounded = m_Cha.isGrounded;
            // Landing needs a falling velocity as well as ground contact, so the first frames of a
            // jump that starts on the ground don't end it.
            if (grounded && m_jumpVelocity.y < 0)
            {
                m_jumpVelocity = Vector3.zero;

                m_JumpComplete = true;
                m_JumpCantControl = false;
                m_Cha.specialState = false;
            }
        }
    }

    private Vector3 m_jumpVelocity;
    private Vector3 m_jumpTarget;
    private bool m_JumpStart;
    private bool m_JumpCantControl;
    private bool m_JumpComplete;

    /// <summary>
    /// Starts a scripted arc that Update integrates; specialState is set only when a follow target
    /// exists and is cleared on landing.
    /// </summary>
    public void Jump(Vector3 velocity)
    {
        if (m_Cha.follow.GetTarget())
        {
            m_Cha.specialState = true;
        }
        m_jumpVelocity = velocity;
        m_JumpComplete = false;
        // Keeps HandleComplete for "ABI_jump1_1" from firing the character's own jump while this
        // arc runs.
        m_JumpCantControl = true;
        ChangeToState("ABI_jump1_1");
    }

    /// <summary>
    /// Stays false from Jump until Update detects the landing.
    /// </summary>
    public bool JumpComplete()
    {
        return m_JumpComplete;
    }
}
