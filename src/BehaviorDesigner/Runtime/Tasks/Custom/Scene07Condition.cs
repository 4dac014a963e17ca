/*
 * Answers one scene question per behavior tree tick and, for some questions, also carries out the
 * matching scene change. The condition field picks one branch of a single switch in OnUpdate. Each
 * branch reads input from InputController and scene state from SceneController (triggers by ID,
 * characters 1 and 2, skeleton animations) and sets a local flag, which becomes Success or
 * Failure. Branches share state through character fields such as pickUpItemTriggerID,
 * holdTinyObject, pipeState, treeState and waterPipeLunched. Pick-up branches write the held
 * item's trigger ID, which put-down, watering and pipe branches later test, so a pick-up must
 * succeed before those can.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    /// <summary>
    /// Derives from Behavior Designer's Action but works as a test: OnUpdate returns Success when
    /// the chosen condition holds and Failure otherwise, and some branches change the scene as they
    /// do so.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("whethe fit to condition in Scene06")]
    public class Scene07Condition : Action
    {
        /// <summary>
        /// Selects which branch OnUpdate runs. Some members, such as ABIPickUp2, ABIPutDown3,
        /// DDPickUp, DDPutDown and DDPutDown3, have no case in the switch, so choosing them leaves
        /// the result false and the task always fails.
        /// </summary>
        public enum Condition
        {
            ClimbLadder,
            OnTheLadder,
            OnTheUpField,
            OnTheDownField,
            ABIPickUp,
            ABIPickUp2,
            ABIPickUp3,
            ABIPutDown,
            ABIPutDown2,
            ABIPutDown3,
            DDPickUp,
            DDPickUp2,
            DDPickUp3,
            DDPutDown,
            DDPutDown2,
            DDPutDown3,
            ABIHoldTinyObject,
            DDHoldTinyObject,
            InitStart,
            RestoreScale,
            SowSeed,
            UpSlope,
            DownSlope,
            Watering,
            OperaterPipeMachine,
            LinkWaterPipe,
            LinkLightPipe,
            ABIThrowAway,
            DDThrowAway,
            HasWatering,
            HasLighting,
            CompleteWatering,
            CompleteLighting,
            CheckLinkWaterPipe,
            CheckSowSeed,
            InteractCowBoy,
            InitRiver,
            BuildBridge,
            InteractSuck,
            InitRoom,
            EnterTent,
            PickUpLeaf,
            ClimbRoof,
            CheckOnTentSofa,
            RescueJamie,
            CheckHoldLeaf,
            PutDownTubeOnCliffEdge,
            PutDownTubeOnConsole,
            CheckHoldTube,
            EnterRiver,
            InteractSuckInRiver,
            Debarkation,
            TriggerDialogPrologue,
            TriggerDialogGarden,
            CheckLinkLightPipe,
            ABIPickUp5,
            CheckWaterPipeLunched,
            JamieSitOnDD,
            CheckLifterRised,
            DDRiseLifter,
            ABIJump,
            TriggerDialogCowboy,
            TriggerDialogOwl,
            TriggerDialogTent,
            JamieSleepOnDD,
            DDPickUp4,
            RescueJamieSuccess,
            EnterNextScene
        }

        /// <summary>
        /// Public, so each task instance in the tree can pick its own condition; it is read again
        /// on every OnUpdate call.
        /// </summary>
        public Condition condition;

        /// <summary>
        /// Evaluates the selected condition once per call and never returns Running, so the task
        /// completes on the same tick. Nothing is cached in this class between ticks: each check
        /// calls SceneController.Get() and the lookup methods again.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            // Starts false, so any branch whose checks fail, and any condition with no case,
            // yields Failure.
            bool judge = false;
            switch (condition)
            {
                case Condition.OnTheLadder:
                    // Passes character 1's WhetherClimbLadder result straight through and reads no
                    // input.
                    judge = SceneController.Get().GetCharacterByID(1).WhetherClimbLadder();
                    break;
                case Condition.OnTheUpField:
                    // Needs upward input (y > 0). Triggers 11, 13 and 15 are each tested in turn,
                    // and each match overwrites curInteractive, so when several match the last one
                    // wins. For example, with 11 and 15 both connected to character 1, the ladder
                    // becomes Ladder2.
                    if (InputController.Get().y > 0)
                    {
                        if (SceneController.Get().GetTriggerByID(11) && SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(1))
                        {
                            // GameObject.Find only finds active objects, and the path must match
                            // the scene hierarchy exactly.
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Section-1/Points/Ladder0");
                            judge = true;
                        }
                        if (SceneController.Get().GetTriggerByID(13) && SceneController.Get().GetTriggerByID(13).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Section-1/Points/Ladder1");
                            judge = true;
                        }
                        if (SceneController.Get().GetTriggerByID(15) && SceneController.Get().GetTriggerByID(15).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Section-7/Points/Ladder2");
                            judge = true;
                        }
                    }
                    break;
                case Condition.OnTheDownField:
                    // Mirror of OnTheUpField for downward input, using triggers 12, 14 and 16
                    // against the same three ladders; again the last matching trigger decides
                    // curInteractive.
                    if (InputController.Get().y < 0)
                    {
                        if (SceneController.Get().GetTriggerByID(12) && SceneController.Get().GetTriggerByID(12).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Section-1/Points/Ladder0");
                            judge = true;
                        }
                        if (SceneController.Get().GetTriggerByID(14) && SceneController.Get().GetTriggerByID(14).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Section-1/Points/Ladder1");
                            judge = true;
                        }
                        if (SceneController.Get().GetTriggerByID(16) && SceneController.Get().GetTriggerByID(16).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Section-7/Points/Ladder2");
                            judge = true;
                        }
                    }
                    break;
                case Condition.ClimbLadder:
                    // Any vertical input counts. When character 1 is already climbing, the trigger
                    // checks are skipped; otherwise standing in any one of triggers 11 to 16 is
                    // enough. Unlike the field cases, this branch does not set curInteractive.
                    if (InputController.Get().y != 0)
                    {
                        Character character = SceneController.Get().GetCharacterByID(1);
                        // Nothing succeeds while canControl is false, even if character 1 is
                        // already on a ladder.
                        if (character.canControl)
                        {
                            if (character.WhetherClimbLadder())
                            {
                                judge = true;
                            }
                            else if ((SceneController.Get().GetTriggerByID(11) && SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(1)) ||
                                    (SceneController.Get().GetTriggerByID(12) && SceneController.Get().GetTriggerByID(12).GetConnetObjectByID(1)) ||
                                    (SceneController.Get().GetTriggerByID(13) && SceneController.Get().GetTriggerByID(13).GetConnetObjectByID(1)) ||
                                    (SceneController.Get().GetTriggerByID(14) && SceneController.Get().GetTriggerByID(14).GetConnetObjectByID(1)) ||
                                    (SceneController.Get().GetTriggerByID(15) && SceneController.Get().GetTriggerByID(15).GetConnetObjectByID(1)) ||
                                    (SceneController.Get().GetTriggerByID(16) && SceneController.Get().GetTriggerByID(16).GetConnetObjectByID(1)))
                            {
                                judge = true;
                            }
                        }
                    }
                    break;
                case Condition.ABIPickUp:
                    // E pick-up of item 7108 by character 1, allowed only while the trigger's
                    // parent Rigidbody is not kinematic. ABIPickUp5 runs the same test for the
                    // kinematic case, so the two split on isKinematic.
                    if (InputController.Get().Ebutton)
                    {
                        // The explicit cast throws if character 1 is not an ABI_Character07; a
                        // null result casts fine and is caught by the truthiness check on abi that
                        // follows.
                        ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi && abi.canControl && abi.isGrounded && SceneController.Get().JudgeInteractiveByID(7108) &&
                            !SceneController.Get().GetTriggerByID(7108).transform.parent.GetComponent<Rigidbody>().isKinematic)
                        {
                            if (SceneController.Get().GetTriggerByID(7108) && SceneController.Get().GetTriggerByID(7108).GetConnetObjectByID(1))
                            {
                                // Recording 7108 here is what lets ABIThrowAway, LinkWaterPipe and
                                // LinkLightPipe recognise the held item later.
                                abi.pickUpItemTriggerID = 7108;
                                judge = true;
                            }
                        }
                    }
                    break;
				// Same as ABIPickUp, except that it requires the parent Rigidbody of trigger 7108
				// to be kinematic.
				case Condition.ABIPickUp5:
					if (InputController.Get().Ebutton)
					{
						ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
						if (abi && abi.canControl && abi.isGrounded && SceneController.Get().JudgeInteractiveByID(7108) &&
							SceneController.Get().GetTriggerByID(7108).transform.parent.GetComponent<Rigidbody>().isKinematic)
						{
							if (SceneController.Get().GetTriggerByID(7108) && SceneController.Get().GetTriggerByID(7108).GetConnetObjectByID(1))
							{
								abi.pickUpItemTriggerID = 7108;
								judge = true;
							}
						}
					}
					break;
                case Condition.ABIPutDown:
					// T press while holding the item recorded as 7302 by PickUpLeaf; only the
					// check is made and no state is changed here.
					if (InputController.Get().Tbutton)
                    {
                        ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi && abi.canControl && abi.isGrounded && abi.holdTinyObject && abi.pickUpItemTriggerID == 7302)
                        {
                            judge = true;
                        }
                    }
                    break;
                case Condition.ABIThrowAway:
                    // Same shape as ABIPutDown, but for the item recorded as 7108.
                    if (InputController.Get().Tbutton)
                    {
                        ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi && abi.canControl && abi.isGrounded && abi.holdTinyObject && abi.pickUpItemTriggerID == 7108)
                        {
                            judge = true;
                        }
                    }
                    break;
                case Condition.ABIPickUp3:
                    // Two candidate items. 7102 is tested first, so when character 1 stands at
                    // both triggers the pick-up ID becomes 7102 and 7106 is not considered.
                    if (InputController.Get().Ebutton)
                    {
                        ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi && abi.canControl && abi.isGrounded)
                        {
                            if (SceneController.Get().JudgeInteractiveByID(7102) && SceneController.Get().GetTriggerByID(7102) && SceneController.Get().GetTriggerByID(7102).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 7102;
                                judge = true;
                            }
                            else if (SceneController.Get().JudgeInteractiveByID(7106) && SceneController.Get().GetTriggerByID(7106) && SceneController.Get().GetTriggerByID(7106).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 7106;
                                judge = true;
                            }
                        }
                    }
                    break;
                case Condition.ABIPutDown2:
					// Accepts either item ABIPickUp3 can record, 7102 or 7106; any other held ID
					// fails.
					if (InputController.Get().Tbutton)
                    {
                        ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi && abi.canControl && abi.isGrounded && abi.holdTinyObject)
                        {
                            if (abi.pickUpItemTriggerID == 7102 || abi.pickUpItemTriggerID == 7106)
                            {
                                judge = true;
                            }
                        }
                    }
                    break;
                case Condition.PutDownTubeOnCliffEdge:
                    // Adds CheckOnCliffEdge to the put-down test for tube ID 7106, so a T press
                    // that passes here also passes ABIPutDown2.
                    if (InputController.Get().Tbutton)
                    {
                        ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi && abi.canControl && abi.isGrounded && abi.holdTinyObject && abi.pickUpItemTriggerID == 7106 && abi.CheckOnCliffEdge())
                        {
                            judge = true;
                        }
                    }
                    break;
                case Condition.PutDownTubeOnConsole:
                    // No button is read, so this holds on every tick while the tube is held at the
                    // console. A variable declared directly in a switch section shares the whole
                    // switch block's scope, which is why each such case uses its own name, such as
                    // abi1 or abi22.
                    ABI_Character07 abi1 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    if (abi1 && abi1.canControl && abi1.isGrounded && abi1.holdTinyObject && abi1.pickUpItemTriggerID == 7106 && abi1.CheckOnConsole())
                    {
                        judge = true;
                    }
                    break;
                case Condition.DDPickUp2:
                    // Runs the same checks as DDPickUp4 on character 2 and item 7102, with empty
                    // hands required. The two differ only in the result of
                    // CheckHeightDiffMoreThan(target, 2f): this one needs false, DDPickUp4 needs
                    // true.
                    if (InputController.Get().Ebutton)
                    {
                        DD_Character07 dd = (DD_Character07)SceneController.Get().GetCharacterByID(2);
                        if (dd && dd.canControl && dd.isGrounded && !dd.holdTinyObject && SceneController.Get().JudgeInteractiveByID(7102) &&
                        SceneController.Get().GetTriggerByID(7102) && SceneController.Get().GetTriggerByID(7102).GetConnetObjectByID(2))
                        {
                            // The height is compared against the parent of trigger 7102's
                            // transform, not the trigger itself.
                            Transform target = SceneController.Get().GetTriggerByID(7102).transform.parent;
                            if (!dd.CheckHeightDiffMoreThan(target, 2f))
                            {
                                dd.pickUpItemTriggerID = 7102;
                                judge = true;
                            }
                        }
                    }
                    break;
                // Counterpart of DDPickUp2 for when CheckHeightDiffMoreThan(target, 2f) returns
                // true.
                case Condition.DDPickUp4:
                    if (InputController.Get().Ebutton)
                    {
                        DD_Character07 dd = (DD_Character07)SceneController.Get().GetCharacterByID(2);
                        if (dd && dd.canControl && dd.isGrounded && !dd.holdTinyObject && SceneController.Get().JudgeInteractiveByID(7102) &&
                        SceneController.Get().GetTriggerByID(7102) && SceneController.Get().GetTriggerByID(7102).GetConnetObjectByID(2))
                        {
                            Transform target = SceneController.Get().GetTriggerByID(7102).transform.parent;
                            if (dd.CheckHeightDiffMoreThan(target, 2f))
                            {
                                dd.pickUpItemTriggerID = 7102;
                                judge = true;
                            }
                        }
                    }
                    break;
                case Condition.DDPickUp3:
                    // Character 2 prefers 7201 over 7202 when both triggers are connected, in the
                    // same way ABIPickUp3 prefers 7102.
                    if (InputController.Get().Ebutton)
                    {
                        DD_Character07 dd = (DD_Character07)SceneController.Get().GetCharacterByID(2);
                        if (dd && dd.canControl && dd.isGrounded && !dd.holdTinyObject)
                        {
                            if (SceneController.Get().JudgeInteractiveByID(7201) && SceneController.Get().GetTriggerByID(7201) && SceneController.Get().GetTriggerByID(7201).GetConnetObjectByID(2))
                            {
                                dd.pickUpItemTriggerID = 7201;
                                judge = true;
                            }
                            else if (SceneController.Get().JudgeInteractiveByID(7202) && SceneController.Get().GetTriggerByID(7202) && SceneController.Get().GetTriggerByID(7202).GetConnetObjectByID(2))
                            {
                                dd.pickUpItemTriggerID = 7202;
                                judge = true;
                            }
                        }
                    }
                    break;
				case Condition.DDPutDown2:
					if (InputController.Get().Tbutton)
					{
						DD_Character07 dd = (DD_Character07)SceneController.Get().GetCharacterByID(2);
						if (dd && dd.canControl && dd.isGrounded && dd.holdTinyObject)
						{
							// Item 7102 can always be put down; 7201 or 7202 only when
							// CheckBuildBridge is false. When it is true, the press belongs to
							// BuildBridge instead. For example, with 7201 held at a bridge spot,
							// this branch fails and BuildBridge succeeds.
							if (dd.pickUpItemTriggerID == 7102 ||
								((dd.pickUpItemTriggerID == 7201 || dd.pickUpItemTriggerID == 7202) && !dd.CheckBuildBridge()))
							{
								judge = true;
							}
						}
					}
					break;
                case Condition.InitStart:
                    // Setup step that always succeeds: it places Jamie's follow target, turns
                    // following on and shrinks Jamie and both characters to 0.7. It must run only
                    // once, because the collider radius is multiplied rather than set: a radius of
                    // 1.25 becomes 0.875 after one run and about 0.61 after two.
                    JamieFollowController jamie = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamie.JamieTarget.position = new Vector3(245.3f, -3f, 4.85f);
                    jamie.follow = true;
                    jamie.m_CurState = JamieFollowController.State.Idle;
                    // The z scale stays -1 both here and in RestoreScale; only x and y change.
                    Vector3 changeScale = new Vector3(0.7f, 0.7f, -1f);
                    SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().transform.localScale = changeScale;
                    SceneController.Get().GetCharacterByID(1).transform.localScale = changeScale;
                    SceneController.Get().GetCharacterByID(2).transform.localScale = changeScale;
                    SceneController.Get().GetCharacterByID(1).GetComponent<CharacterController>().radius *= changeScale.x;
                    SceneController.Get().GetCharacterByID(2).GetComponent<CharacterController>().radius *= changeScale.x;
                    Transform abiTrans1 = SceneController.Get().GetCharacterByID(1).transform;
                    Transform ddTrans1 = SceneController.Get().GetCharacterByID(2).transform;
                    // These originalZ values pair with RestoreScale, which later sets them back to
                    // -0.1 and 0.
                    abiTrans1.GetComponent<ChangeZIndexItem>().originalZ = 4.9f;
                    ddTrans1.GetComponent<ChangeZIndexItem>().originalZ = 5f;
                    judge = true;
                    break;
                case Condition.RestoreScale:
                    // Fires when either character touches trigger 7101. The trigger is switched
                    // off with SetTriggerByID before the InitStart changes are undone.
                    if ((SceneController.Get().GetTriggerByID(7101) && SceneController.Get().GetTriggerByID(7101).GetConnetObjectByID(1))
                        || (SceneController.Get().GetTriggerByID(7101) && SceneController.Get().GetTriggerByID(7101).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(7101, false);
                        JamieFollowController jamie1 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                        Vector3 restoreScale = new Vector3(1, 1, -1);
                        jamie1.transform.localScale = restoreScale;
                        Transform abiTrans = SceneController.Get().GetCharacterByID(1).transform;
                        Transform ddTrans = SceneController.Get().GetCharacterByID(2).transform;
                        abiTrans.localScale = restoreScale;
                        ddTrans.localScale = restoreScale;
                        // Radii are set to fixed values rather than divided by 0.7, so the result
                        // is the same however many times InitStart scaled them.
                        abiTrans.GetComponent<CharacterController>().radius = 0.4f;
                        ddTrans.GetComponent<CharacterController>().radius = 1.25f;
                        abiTrans.GetComponent<ChangeZIndexItem>().originalZ = -0.1f;
                        ddTrans.GetComponent<ChangeZIndexItem>().originalZ = 0f;
                        // Each character's local z is moved to its new originalZ (-0.1 and 0).
                        // Jamie's follow target and Jamie's own local z are then set to 0 below.
                        Vector3 pos = abiTrans.localPosition;
                        pos.z = -0.1f;
                        abiTrans.localPosition = pos;
                        pos = ddTrans.localPosition;
                        pos.z = 0f;
                        ddTrans.localPosition = pos;
                        Vector3 targetPosition = jamie1.JamieTarget.position;
                        targetPosition.z = 0f;
                        jamie1.JamieTarget.position = targetPosition;
                        pos = jamie1.transform.localPosition;
                        pos.z = targetPosition.z;
                        jamie1.transform.localPosition = pos;
                        // GameObject.Find only finds active objects, but Transform.Find also
                        // returns inactive children, which is how DesertBorder can be found while
                        // hidden and then shown.
                        GameObject.Find("Scene/Puzzles/Puzzle-1/Obstacles").transform.Find("DesertBorder").gameObject.SetActive(true);
                        // Music and ambience change in the same tick as the scale restore.
                        AudioController.PlayMusic("BGM_ForestPeace", 1f,0,0);
                        AudioController.PlayAmbienceSound("AMB_Forest", 1f, 0, 0);
                        judge = true;
                    }
                    break;
                case Condition.SowSeed:
                    // Counts either character 1 at trigger 7103 or character 2 at trigger 7118; no
                    // held item is required.
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7103) && SceneController.Get().GetTriggerByID(7103).GetConnetObjectByID(1))
                    {
                        judge = true;
                    }
                    else if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7118) && SceneController.Get().GetTriggerByID(7118).GetConnetObjectByID(2))
                    {
                        judge = true;
                    }
                    break;
                case Condition.UpSlope:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7104) && SceneController.Get().GetTriggerByID(7104) && SceneController.Get().GetTriggerByID(7104).GetConnetObjectByID(1))
                    {
                        ABI_Character07 abi2 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        // The climb succeeds whether or not character 1 holds a tiny object. The
                        // camera change is only requested when its hands are empty: character 1
                        // gets a target height of 4.4, and both characters have ifChangeCameraY
                        // raised.
                        if (!abi2.holdTinyObject)
                        {
                            DD_Character07 dd2 = (DD_Character07)SceneController.Get().GetCharacterByID(2);
                            abi2.ifChangeCameraY = true;
                            abi2.cameraTargetY = 4.4f; 
                            dd2.ifChangeCameraY = true;
                        }
                        judge = true;
                    }
                    break;
                case Condition.DownSlope:
                    // Plain E press by character 1 at trigger 7105.
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7105) && SceneController.Get().GetTriggerByID(7105) && SceneController.Get().GetTriggerByID(7105).GetConnetObjectByID(1))
                    {
                        judge = true;
                    }
                    break;
                case Condition.Watering:
                    // Needs the tube, ID 7106, in hand at trigger 7107. This branch does not
                    // change treeState; CompleteWatering does that.
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7107) && SceneController.Get().GetTriggerByID(7107) && SceneController.Get().GetTriggerByID(7107).GetConnetObjectByID(1))
                    {
                        ABI_Character07 abi3 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi3.holdTinyObject && abi3.pickUpItemTriggerID == 7106)
                        {
                            judge = true;
                        }
                    }
                    break;
                case Condition.CheckWaterPipeLunched:
                    // Reads the flag that, in this class, only OperaterPipeMachine sets.
                    ABI_Character07 abi8 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    if (abi8.waterPipeLunched)
                    {
                        judge = true;
                    }
                    break;
                case Condition.OperaterPipeMachine:
                    // Operating the machine at trigger 7111 always succeeds, but waterPipeLunched
                    // is only set when pipeState is 1, the value LinkWaterPipe writes. With
                    // pipeState 2 from LinkLightPipe, the press succeeds without setting the flag.
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7111) && SceneController.Get().GetTriggerByID(7111) && SceneController.Get().GetTriggerByID(7111).GetConnetObjectByID(1))
                    {
                        ABI_Character07 abi9 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi9.pipeState == 1)
                        {
                            abi9.waterPipeLunched = true;
                        }
                        judge = true;
                    }
                    break;
                case Condition.CompleteLighting:
                    ABI_Character07 abi4 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    // treeState is a bit set in which 4 marks lighting and 2 marks watering. OR
                    // keeps earlier bits, so lighting after watering gives 2 | 4 = 6, and running
                    // this branch twice leaves the value unchanged.
                    int lightTreeState = 4;
                    abi4.treeState = abi4.treeState | lightTreeState;
                    judge = true;
                    break;
                case Condition.CompleteWatering:
                    ABI_Character07 abi5 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    int waterTreeState = 2;
                    abi5.treeState = abi5.treeState | waterTreeState;
                    judge = true;
                    break;
                case Condition.HasWatering:
                    ABI_Character07 abi6 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    int watering = 2;
                    // Tests a single bit. With treeState 4 (lighting only), 4 & 2 = 0 and the test
                    // fails; with 6 it gives 2 and succeeds.
                    judge = (abi6.treeState & watering) > 0;
                    break;
                case Condition.HasLighting:
                    ABI_Character07 abi7 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    int lighting = 4;
                    // Same test on bit 4: treeState 2 gives 0 and fails, while 6 gives 4 and
                    // succeeds.
                    judge = (abi7.treeState & lighting) > 0;
                    break;
                case Condition.LinkLightPipe:
                    // Both pipe links need item 7108 in hand. pipeState holds one value, so a
                    // later link replaces an earlier one: after LinkWaterPipe then LinkLightPipe
                    // it is 2, and CheckLinkWaterPipe fails.
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7110) && SceneController.Get().GetTriggerByID(7110) && SceneController.Get().GetTriggerByID(7110).GetConnetObjectByID(1))
                    {
                        ABI_Character07 abi10 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi10.holdTinyObject && abi10.pickUpItemTriggerID == 7108)
                        {
                            abi10.pipeState = 2;
                            judge = true;
                        }
                    }
                    break;
                case Condition.LinkWaterPipe:
                    // Needs item 7108 in hand at trigger 7109. It sets pipeState to 1, the value
                    // that OperaterPipeMachine and CheckLinkWaterPipe test.
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7109) && SceneController.Get().GetTriggerByID(7109) && SceneController.Get().GetTriggerByID(7109).GetConnetObjectByID(1))
                    {
                        ABI_Character07 abi11 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        if (abi11.holdTinyObject && abi11.pickUpItemTriggerID == 7108)
                        {
                            abi11.pipeState = 1;
                            judge = true;
                        }
                    }
                    break;
                case Condition.CheckLinkWaterPipe:
                    ABI_Character07 abi14 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    // True only for pipeState 1, the value LinkWaterPipe writes.
                    if (abi14.pipeState == 1)
                    {
                        judge = true;
                    }
                    break;
                case Condition.CheckLinkLightPipe:
                    ABI_Character07 abi16 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    // True only for pipeState 2, the value LinkLightPipe writes.
                    if (abi16.pipeState == 2)
                    {
                        judge = true;
                    }
                    break;
                case Condition.CheckSowSeed:
                    ABI_Character07 abi15 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    // Passes for any positive treeState, so the value 4 set by CompleteLighting
                    // alone also passes.
                    if (abi15.treeState >= 1)
                    {
                        judge = true;
                    }
                    break;
                case Condition.InteractCowBoy:
                    // Plain E press by character 1 at trigger 7112.
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7112) && SceneController.Get().GetTriggerByID(7112) && SceneController.Get().GetTriggerByID(7112).GetConnetObjectByID(1))
                    {
                        judge = true;
                    }
                    break;
                case Condition.InitRiver:
                    // Setup step that always succeeds: it moves Jamie's follow target, turns
                    // following on and calls SleepOnDD.
                    JamieFollowController jamie2 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamie2.JamieTarget.position = new Vector3(352.3761f, 4.65f, 0f);
                    jamie2.follow = true;
                    jamie2.SleepOnDD(36000);
                    judge = true;
                    break;
                case Condition.BuildBridge:
                    if (InputController.Get().Tbutton)
				    {
					    DD_Character07 dd = (DD_Character07)SceneController.Get().GetCharacterByID(2);
					    // CheckBuildBridge being true here is the same condition that makes
					    // DDPutDown2 reject items 7201 and 7202. CalculateBuildBridgePoint runs
					    // before canBuildBridge is raised.
					    if (dd && dd.canControl && dd.isGrounded && dd.holdTinyObject && dd.CheckBuildBridge())
					    {
						    judge = true;
						    dd.CalculateBuildBridgePoint();
						    dd.canBuildBridge = true;
					    }
				    }
				    break;
                case Condition.InteractSuck:
                    // Either character entering trigger 7209 sets character 1's walk state. It
                    // then deactivates the trigger's whole GameObject, rather than calling
                    // SetTriggerByID as the other single-use triggers do.
                    if ((SceneController.Get().GetTriggerByID(7209) && SceneController.Get().GetTriggerByID(7209).GetConnetObjectByID(1))
                        || (SceneController.Get().GetTriggerByID(7209) && SceneController.Get().GetTriggerByID(7209).GetConnetObjectByID(2)))
                    {
                        ABI_Character07 abi17 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        abi17.walkState = "ABI_run";
                        SceneTrigger suckTrigger = SceneController.Get().GetTriggerByID(7209);
                        suckTrigger.gameObject.SetActive(false);
                        judge = true;
                    }
                    break;
                case Condition.InitRoom:
                    // Setup step that always succeeds: it moves skeleton 7201 to InitSuckPoint and
                    // pins Jamie to that skeleton's bone9 through a BoneFollower.
                    SkeletonAnimation animation1 = SceneController.Get().GetSkeletonAnimationByID(7201);
                    animation1.transform.position = GameObject.Find("Scene/Puzzles/Puzzle-3/Points/InitSuckPoint").transform.position;
                    JamieFollowController jamie3 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    // canChangeState is turned off and track 1 cleared before the sleep animation
                    // is forced. RescueJamieSuccess later turns canChangeState back on.
                    jamie3.canChangeState = false;
                    jamie3.m_CurState = JamieFollowController.State.Idle;
                    jamie3.GetComponent<SkeletonAnimation>().state.ClearTrack(1);
                    jamie3.GetComponent<Jamie_AnimationStateListener07>().ChangeToState("jamie_sleep_stay", 0, false);
                    BoneFollower boneF = jamie3.GetComponent<BoneFollower>();
                    // An existing BoneFollower is reused, so running this branch again does not
                    // add a second one.
                    if (!boneF)
                    {
                        boneF = jamie3.gameObject.AddComponent<BoneFollower>();
                    }
                    boneF.SkeletonRenderer = animation1;
                    boneF.boneName = "bone9";
                    boneF.followBoneRotation = false;
                    boneF.followZPosition = false;
                    boneF.followFlip = true;
                    // flipX is copied from the skeleton's FlipX as it is at this moment.
                    boneF.flipX = animation1.Skeleton.FlipX;
                    boneF.offset = new Vector3(-0.3f, -0.75f, 0);
                    boneF.enabled = true;
                    // Jamie's world z is set to 0 after the follower is set up.
                    Vector3 jamie3Pos = jamie3.transform.position;
                    jamie3Pos.z = 0f;
                    jamie3.transform.position = jamie3Pos;
                    ABI_Character07 abi18 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    abi18.walkState = "ABI_run";
                    // The idle animation list is replaced by one entry with weight 10.
                    // CaculateIdleWight is called only after both lists have changed, so it works
                    // on the new pair.
                    abi18.idleState.Clear();
                    abi18.idleState.Add("ABI_stay_scared");
                    abi18.Weight.Clear();
                    abi18.Weight.Add(10);
                    abi18.CaculateIdleWight();
                    judge = true;
                    break;
                case Condition.EnterTent:
                    // Plain E press by character 1 at trigger 7301.
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7301) && SceneController.Get().GetTriggerByID(7301) && SceneController.Get().GetTriggerByID(7301).GetConnetObjectByID(1))
                    {
                        judge = true;
                    }
                    break;
                case Condition.PickUpLeaf:
                	if (InputController.Get().Ebutton)
				    {
					    ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
					    // Allowed only when character 1's hands are empty. It records 7302, the ID
					    // that ABIPutDown and CheckHoldLeaf test.
					    if (abi && abi.canControl && abi.isGrounded && !abi.holdTinyObject && SceneController.Get().JudgeInteractiveByID(7302) &&
						    SceneController.Get().GetTriggerByID(7302) && SceneController.Get().GetTriggerByID(7302).GetConnetObjectByID(1))
					    {
						    abi.pickUpItemTriggerID = 7302;
						    judge = true;
					    }
				    }
                    break;
                case Condition.ClimbRoof:
                    if (InputController.Get().Ebutton)
				    {
					    ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
					    // E press by character 1 at trigger 7303, gated on control and grounding;
					    // the held item is not checked.
					    if (abi && abi.canControl && abi.isGrounded && SceneController.Get().JudgeInteractiveByID(7303) &&
						    SceneController.Get().GetTriggerByID(7303) && SceneController.Get().GetTriggerByID(7303).GetConnetObjectByID(1))
					    {
						    judge = true;
					    }
				    }
                    break;
                case Condition.CheckOnTentSofa:
                    // Reads no input: true on every tick while character 1 stays in trigger 7305.
                    if (SceneController.Get().GetTriggerByID(7305) && SceneController.Get().GetTriggerByID(7305).GetConnetObjectByID(1))
                    {
                        judge = true;
                    }
                    break;
                case Condition.RescueJamie:
                    // E press by character 1 at trigger 7304. Jamie's state is changed separately,
                    // by RescueJamieSuccess.
                    if (InputController.Get().Ebutton)
				    {
					    ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
					    if (abi && abi.canControl && abi.isGrounded && SceneController.Get().JudgeInteractiveByID(7304) &&
						    SceneController.Get().GetTriggerByID(7304) && SceneController.Get().GetTriggerByID(7304).GetConnetObjectByID(1))
					    {
						    judge = true;
					    }
				    }
                    break;
                case Condition.CheckHoldLeaf:
                    ABI_Character07 abi19 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
					// True while character 1 holds the item recorded by PickUpLeaf.
					if (abi19.holdTinyObject && abi19.pickUpItemTriggerID == 7302)
					{
					    judge = true;
					}
                    break;
                case Condition.CheckHoldTube:
                    ABI_Character07 abi22 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    // True while character 1 holds the tube recorded as 7106.
                    if (abi22.holdTinyObject && abi22.pickUpItemTriggerID == 7106)
                    {
                        judge = true;
                    }
                    break;
                case Condition.DDHoldTinyObject:
                    // Both hold checks read holdTinyObject through the Character type that
                    // GetCharacterByID returns, so no cast is needed.
                    judge = SceneController.Get().GetCharacterByID(2).holdTinyObject;
                    break;
				case Condition.ABIHoldTinyObject:
					judge = SceneController.Get().GetCharacterByID(1).holdTinyObject;
					break;
                case Condition.EnterRiver:
                    // Either character at trigger 7115 counts; the trigger is switched off with
                    // SetTriggerByID before success is reported.
                    if ((SceneController.Get().GetTriggerByID(7115) && SceneController.Get().GetTriggerByID(7115).GetConnetObjectByID(2))
                        || (SceneController.Get().GetTriggerByID(7115) && SceneController.Get().GetTriggerByID(7115).GetConnetObjectByID(1)))
                    {
                        SceneController.Get().SetTriggerByID(7115, false);
                        judge = true;
                    }
                    break;
                case Condition.InteractSuckInRiver:
                    // Only character 2 counts at trigger 7210.
                    if (SceneController.Get().GetTriggerByID(7210) && SceneController.Get().GetTriggerByID(7210).GetConnetObjectByID(2))
                    {
                        SceneController.Get().SetTriggerByID(7210, false);
                        judge = true;
                    }
                    break;
                case Condition.Debarkation:
                    if ((SceneController.Get().GetTriggerByID(7211) && SceneController.Get().GetTriggerByID(7211).GetConnetObjectByID(1))
                        || (SceneController.Get().GetTriggerByID(7211) && SceneController.Get().GetTriggerByID(7211).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(7211, false);
                        // Stores save point 4. PlayerPrefs.Save writes the preferences to disk at
                        // once, rather than waiting for the application to quit.
                        PlayerPrefs.SetInt("SavePoint", 4);
                        PlayerPrefs.Save();
                        judge = true;
                    }
                    break;
                // Dialog triggers 7116, 7117, 7212, 7213 and 7306 share this pattern: either
                // character entering switches the trigger off and the branch succeeds.
                case Condition.TriggerDialogPrologue:
                    if ((SceneController.Get().GetTriggerByID(7116) && SceneController.Get().GetTriggerByID(7116).GetConnetObjectByID(1))
                        || (SceneController.Get().GetTriggerByID(7116) && SceneController.Get().GetTriggerByID(7116).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(7116, false);
                        judge = true;
                    }
                    break;
                case Condition.TriggerDialogGarden:
                    if ((SceneController.Get().GetTriggerByID(7117) && SceneController.Get().GetTriggerByID(7117).GetConnetObjectByID(1))
                        || (SceneController.Get().GetTriggerByID(7117) && SceneController.Get().GetTriggerByID(7117).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(7117, false);
                        judge = true;
                    }
                    break;
                case Condition.TriggerDialogCowboy:
                    if ((SceneController.Get().GetTriggerByID(7212) && SceneController.Get().GetTriggerByID(7212).GetConnetObjectByID(1))
                        || (SceneController.Get().GetTriggerByID(7212) && SceneController.Get().GetTriggerByID(7212).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(7212, false);
                        judge = true;
                    }
                    break;
                case Condition.JamieSitOnDD:
                    JamieFollowController jamie4 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    // Calls StayOnDD and always succeeds.
                    jamie4.StayOnDD(36000);
                    judge = true;
                    break;
                case Condition.JamieSleepOnDD:
                    JamieFollowController jamie5 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    // Jamie's follow target and Jamie itself are both moved to z 5, keeping x and
                    // y, before SleepOnDD is called.
                    Vector3 jamie5Target = jamie5.JamieTarget.position;
                    jamie5Target.z = 5f;
                    jamie5.JamieTarget.position = jamie5Target;
                    jamie5Target = jamie5.transform.position;
                    jamie5Target.z = 5f;
                    jamie5.transform.position = jamie5Target;
                    jamie5.SleepOnDD(36000);
                    judge = true;
                    break;
                case Condition.CheckLifterRised:
                    // Reads the rised flag from the LifterAnimationStateListener on skeleton 7104;
                    // no input is involved.
                    judge = SceneController.Get().GetSkeletonAnimationByID(7104).GetComponent<LifterAnimationStateListener>().rised;
                    break;
                case Condition.DDRiseLifter:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(7119) && SceneController.Get().GetTriggerByID(7119) && SceneController.Get().GetTriggerByID(7119).GetConnetObjectByID(2))
                    {
                        DD_Character07 dd = (DD_Character07)SceneController.Get().GetCharacterByID(2);
                        ABI_Character07 abi = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                        // When character 2 presses E at trigger 7119, character 1's follow target
                        // is cleared with null.
                        abi.follow.SetTarget(null);
                        judge = true; 
                    }
                    break;
                case Condition.ABIJump:
                    ABI_Character07 abi20 = (ABI_Character07)SceneController.Get().GetCharacterByID(1);
                    ABI_AnimationStateListener07 listener = abi20.GetComponent<ABI_AnimationStateListener07>();
                    // Gravity simulation is switched on before Jump is called. This branch has no
                    // conditions and always succeeds.
                    listener.SimulationGravity(true);
                    listener.Jump();
                    judge = true;
                    break;
                case Condition.TriggerDialogOwl:
                    if ((SceneController.Get().GetTriggerByID(7213) && SceneController.Get().GetTriggerByID(7213).GetConnetObjectByID(1))
                        || (SceneController.Get().GetTriggerByID(7213) && SceneController.Get().GetTriggerByID(7213).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(7213, false);
                        judge = true;
                    }
                    break;
                case Condition.TriggerDialogTent:
                    if ((SceneController.Get().GetTriggerByID(7306) && SceneController.Get().GetTriggerByID(7306).GetConnetObjectByID(1))
                        || (SceneController.Get().GetTriggerByID(7306) && SceneController.Get().GetTriggerByID(7306).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(7306, false);
                        judge = true;
                    }
                    break;
                case Condition.RescueJamieSuccess:
                    SkeletonAnimation jamieAnim = SceneController.Get().GetSkeletonAnimationByID(20);
                    JamieFollowController jamieF = jamieAnim.GetComponent<JamieFollowController>();
                    BoneFollower boneF02 = jamieAnim.GetComponent<BoneFollower>();
                    // Destroy removes the BoneFollower added by InitRoom only after the current
                    // update, so the component is still present for the rest of this tick.
                    if (boneF02 != null)
                    {
                        UnityEngine.Object.Destroy(boneF02);
                    }
					jamieF.follow = true;
                    // Undoes the InitRoom settings: rotation is reset to zero, state changes are
                    // allowed again, and Jamie is put in the Move state.
                    jamieF.transform.localRotation = Quaternion.Euler(Vector3.zero);
					jamieF.canChangeState = true;
					jamieF.m_CurState = JamieFollowController.State.Move;
                    judge = true;
                    break;
                case Condition.EnterNextScene:
                    // Sets save point 0 and SceneID 8, then loads scene build index 10. LoadScene
                    // completes on the next frame, so SceneController.Clear still runs in this
                    // tick, against the current scene.
                    PlayerPrefs.SetInt("SavePoint", 0);
                    PlayerPrefs.SetInt("SceneID", 8);
                    UnityEngine.SceneManagement.SceneManager.LoadScene(10);
                    SceneController.Get().Clear();
                    judge = true;
                    break;
            }
            // Only Success or Failure is returned: a false judge from any branch makes the tree
            // treat the condition as failed.
            return judge ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
