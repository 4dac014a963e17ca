/*
 * Evaluates one selectable test of game state on each Behavior Designer tick and turns it into
 * Success or Failure, so a behaviour tree can branch on input, trigger reports, interaction checks
 * and character flags for characters 1 and 2. The public condition field picks a single switch
 * branch in OnUpdate. Most branches only read state from SceneController and InputController, but
 * several also write state for later branches to read back: pickUpItemTriggerID records the chosen
 * item, checkPipeId the inspected pipe, and cameraPosRecord a camera position. Other branches
 * raise or reset the "SavePoint" value in PlayerPrefs, reset one-shot triggers, reset Spine
 * animations or load another scene. Because of this shared state, the order in which tasks run
 * matters; for example, CheckPipeline must set checkPipeId before CheckPipe1, CheckPipe2 or
 * CheckPipelineResult can act on it.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Spine;
using Spine.Unity;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    /// <summary>
    /// Derives from Action rather than a conditional task type, yet every path through OnUpdate
    /// ends in Success or Failure within the same tick and never returns Running, so the node
    /// finishes on the tick it is evaluated.
    /// </summary>
    [TaskCategory ("Custom")]
    [TaskDescription ("whethe fit to condition in Scene06")]
    public class Scene06Condition : Action
    {
        /// <summary>
        /// Members fall into groups by what their case body does, not by their name: input-gated
        /// interaction tests, pure flag reads, one-shot trigger tests that reset their trigger, and
        /// setup steps that change state and succeed unconditionally.
        /// </summary>
        public enum Condition
        {
            /// <summary>
            /// Only the first member has an explicit value, so the rest number upward from 0 in
            /// declaration order; a saved value stored as that integer keeps pointing at the same
            /// position, so inserting or reordering members changes which condition it selects.
            /// </summary>
            ClimbLadder = 0,
            OnTheLadder,
            OnTheUpField,
            OnTheDownField,
            ABIPickUp,
            ABIPickUp2,
            ABIPickUp3,
            ABIThrowAway,
            ABIPutDown2,
            ABIPutDown3,
            DDPickUpObject,
            DDThrowAway,
            DDPutDown,
            ABIHoldTinyObject,
            DDHoldTinyObject,
            PickUpDoorknob,
            EnterElectricRoom,
            CheckPipeline,
            ABIPrePickUpPipeline,
            ABIPickUpPipeline,
            ABIInstallPipeline,
            OpenComputer,
            InteractRototArm,
            EnterTheater,
            BackTheater,
            DDPickUpObject2,
            DDPickUpObject3,
            DDPutDown2,
            DDPutDown3,
            DDRescueABI,
            DDPreRescueABI,
            EnterRestaurant,
            PickUpCactus,
            ABIInteractNapkinBox,
            PickUpSponge,
            PickUpNapkin1,
            PickUpNapkin2,
            PickUpNapkin3,
            InteractChefRobot,
            HasInteractInspector,
            ChefCookNapkin,
            EnterInspector,
            InteractInspector,
            DDHoldHamburg,
            ABIHoldHamburg,
            InspectorHoldHamburg,
            EnterShipCockpit,
            BackShipCockpit,
            EnterShipLounge,
            LaunchShip,
            DriveShip,
            CheckShipLunched,
            OpenShipSafeBox,
            InitStart,
            InitElectricRoom,
            InitCinema,
            InitBackTheater,
            InitRestaurant,
            InitShipCockpit,
            ProcessEnterTheater,
            ProcessBackTheater,
            DDPutDownSteelBridge,
            TriggerWhaleDialog,
            TriggerDialogPickDoorknob,
            CheckPipelineResult,
            CheckPipe1,
            CheckPipe2,
            InstallPipe1,
            InstallPipe2,
            TriggerDialogJamiePipeline,
            CheckPipelineComplete,
            EnterCinemaInit,
            TriggerDialogArcade,
            InteractArcade,
            InteractTimeRobot,
            InteractMemoryMachine,
            CheckABIRescued,
            ABIRescuedReady,
            TriggerDialogTimeRobot,
            DDPickUpObject4,
            DDPickUpCactus,
            DDPickUpNapkin1,
            DDPickUpNapkin2,
            DDPickUpNapkin3,
            TriggerDialogRestaurant,
            TriggerDialogReceipt,
            CheckNapkinBoxEmpty,
            DDInteractNapkinBox,
            BackRestaurant,
            CheckHumburgComplete,
            TriggerDialogPoster,
            CheckPipeLineCameraBack,
            TriggerDialogInstallPipeFail,
            TriggerElectricJamieGoAway,
            InteractMagnetBot,
            TriggerArcadegameTicket,
            JamieFlyToTheaterSeat,
            OpenHumburg,
            InteractCaptainPlayer,
            EnterElectricRoomInit,
            ABIDriveShipOver,
            EnterNextScene,
            JamieCanFollow,
        }

        /// <summary>
        /// Chosen per task instance; its value alone decides which case OnUpdate runs, and this
        /// class never changes it.
        /// </summary>
        public Condition condition;
        
        /// <summary>
        /// Runs the one case for condition, collects a bool in result and maps it to the task
        /// status at the end. Wherever characters are cast, character 1 is cast to ABI_Character06
        /// and character 2 to DD_Character06. Many cases first test InputController.Get().Ebutton
        /// or Tbutton, so they can only succeed on a tick when that flag is set.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            // Starts false, so any branch whose guards fail, and any condition with no case in the
            // switch, ends in Failure.
            bool result = false;
            switch(condition)
            {
                //梯子
                case Condition.OnTheLadder:
                    // Succeeds exactly when character 1 reports WhetherClimbLadder, with no input
                    // check, unlike ClimbLadder, which also needs vertical input.
                    result = SceneController.Get().GetCharacterByID(1).WhetherClimbLadder();
                    break;
                // Tests three ladder triggers for character 1 while vertical input is positive.
                // The ifs are not chained with else, so each match overwrites curInteractive; with
                // both 6201 and 6504 reporting ID 1, curInteractive ends on Ladder2 because the
                // 6504 check runs last.
                case Condition.OnTheUpField:
                    //上
                    if(InputController.Get().y > 0)
                    {
                        // Testing the trigger object first uses Unity's bool conversion, which is
                        // false for a missing or destroyed object, so GetConnetObjectByID is only
                        // called on a live trigger. In later comments, "reports ID n" means
                        // GetConnetObjectByID(n) is true, and "interaction x passes" means
                        // JudgeInteractiveByID(x) is true.
                        if(SceneController.Get().GetTriggerByID(6201) && SceneController.Get().GetTriggerByID(6201).GetConnetObjectByID(1))
                        {
                            // GameObject.Find returns null when no active object sits at this
                            // exact path; curInteractive is then set to null while result still
                            // becomes true.
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/Ladder0");
                            result = true;
                        }

                        if(SceneController.Get().GetTriggerByID(6203) && SceneController.Get().GetTriggerByID(6203).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/Ladder1");
                            result = true;
                        }

                        if(SceneController.Get().GetTriggerByID(6504) && SceneController.Get().GetTriggerByID(6504).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Scene/Puzzles/Puzzle-5/Points/Ladder2");
                            result = true;
                        }
                    }
                    break;
                // Mirror of OnTheUpField for negative vertical input, but only 6202 and 6204 are
                // checked, mapping to Ladder0 and Ladder1; trigger 6504 does not count when the
                // input points down.
                case Condition.OnTheDownField:
                    //下
                    if(InputController.Get().y < 0)
                    {
                        if(SceneController.Get().GetTriggerByID(6202) && SceneController.Get().GetTriggerByID(6202).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/Ladder0");
                            result = true;
                        }
                        
                        if(SceneController.Get().GetTriggerByID(6204) && SceneController.Get().GetTriggerByID(6204).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/Ladder1");
                            result = true;
                        }
                    }
                    break;
                // Any non-zero vertical input qualifies, up or down. A controllable character 1
                // succeeds when it is already climbing or when any of the five ladder triggers
                // used by OnTheUpField and OnTheDownField reports ID 1; this case does not write
                // curInteractive, which only those two cases set in this class.
                case Condition.ClimbLadder:
                    if(InputController.Get().y != 0)
                    {
                        Character character = SceneController.Get().GetCharacterByID(1);
                        // canControl gates both ways in, so input given while control is withheld
                        // never succeeds here, even for a character already on the ladder.
                        if(character.canControl)
                        {
                            if (SceneController.Get().GetCharacterByID(1).WhetherClimbLadder())
                            {
                                result = true;
                            }
                            else if((SceneController.Get().GetTriggerByID(6201) && SceneController.Get().GetTriggerByID(6201).GetConnetObjectByID(1)) ||
                                   (SceneController.Get().GetTriggerByID(6202) && SceneController.Get().GetTriggerByID(6202).GetConnetObjectByID(1)) ||
                                   (SceneController.Get().GetTriggerByID(6203) && SceneController.Get().GetTriggerByID(6203).GetConnetObjectByID(1)) ||
                                   (SceneController.Get().GetTriggerByID(6204) && SceneController.Get().GetTriggerByID(6204).GetConnetObjectByID(1)) ||
                                   (SceneController.Get().GetTriggerByID(6504) && SceneController.Get().GetTriggerByID(6504).GetConnetObjectByID(1)))
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Doorknob pickup, tested for character 1 first. The DD branch is an else of the
                // ABI control test, so it is only tried when character 1 is not an
                // ABI_Character06, has no control or is airborne; a controllable, grounded
                // character 1 that fails the window check makes the case fail on that tick without
                // looking at character 2.
                case Condition.PickUpDoorknob:
                    //拿起/放下  杜贺—ABI
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(abi && abi.canControl && abi.isGrounded)
                        {
                            // Only the on-window state succeeds here; when CheckDoorknobOnWindow
                            // is false, the 6102 branch of ABIPickUp accepts the same item
                            // instead, so the two cases split item 6102 by this flag.
                            bool onWindow = abi.CheckDoorknobOnWindow();
                            if(onWindow && SceneController.Get().JudgeInteractiveByID(6102) && SceneController.Get().GetTriggerByID(6102) && SceneController.Get().GetTriggerByID(6102).GetConnetObjectByID(1))
                            {
                                // Stored so later put-down and throw checks know which item is
                                // held; 6102 is among the IDs ABIThrowAway accepts.
                                abi.pickUpItemTriggerID = 6102;
                                result = true;
                            }
                        }
                        else if(dd && dd.canControl && dd.isGrounded)
                        {
                            // Same test as the ABI branch, but trigger 6102 must report ID 2 and
                            // the ID is stored on character 2.
                            bool onWindow = dd.CheckDoorknobOnWindow();
                            if(onWindow && SceneController.Get().JudgeInteractiveByID(6102) && SceneController.Get().GetTriggerByID(6102) && SceneController.Get().GetTriggerByID(6102).GetConnetObjectByID(2))
                            {
                                dd.pickUpItemTriggerID = 6102;
                                result = true;
                            }
                        }
                    }
                    break;
                // Succeeds on E while interaction 6101 passes and its trigger reports ID 1. The
                // camera change and save below run only when character 1 holds a tiny object;
                // success does not depend on that flag.
                case Condition.EnterElectricRoom:
                    //进入电器房
                    if(InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(6101) && SceneController.Get().GetTriggerByID(6101) && SceneController.Get().GetTriggerByID(6101).GetConnetObjectByID(1))
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        //如果持有螺丝，恢复正常摄像机拍摄方式
                        if(abi.holdTinyObject)
                        {
                            // Applied only on the holding path; when character 1 holds nothing,
                            // the camera mode is left as it was.
                            Camera.main.GetComponent<CameraController>().CameraFollowY(false, 0);

                            //记录存档进度
                            PlayerPrefs.SetInt("SavePoint", 3);
                            // Save flushes the preference immediately rather than at application
                            // quit. Apart from the reset to 0 in EnterNextScene, 3 is the lowest
                            // SavePoint this class writes; the others are 4, 5, 6 and 7.
                            PlayerPrefs.Save();
                        }
                        result = true;
                    }
                    break;
                // Runs with no input or trigger test and always succeeds. It turns ifChangeCameraY
                // off, sets camera targets of 47 for character 1 and 56 for character 2, and
                // clears judgeHeight on both follow objects, reversing EnterTheater, which turns
                // both flags on and uses 48 for character 1.
                case Condition.BackTheater:
                    //返回电影院
                    ABI_Character06 ABI1 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    DD_Character06 DD1 = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    ABI1.ifChangeCameraY = false;
                    ABI1.cameraTargetY = 47;
                    DD1.ifChangeCameraY = false;
                    DD1.cameraTargetY = 56;
                    (DD1.follow as Scene06FollowObject).judgeHeight = false;
                    (ABI1.follow as Scene06FollowObject).judgeHeight = false;
                    result = true;

                    // result was set true on the line before, so this block always runs: every
                    // evaluation writes SavePoint 5 whatever was stored, lowering a stored 7 back
                    // to 5 as well as raising a 3.
                    if(result)
                    {
                        //记录存档进度
                        PlayerPrefs.SetInt("SavePoint", 5);
                        PlayerPrefs.Save();
                    }
                    break;
                // The follow objects are reached here with GetComponent<Scene06FollowObject>() on
                // each character, whereas BackTheater casts the follow field to
                // Scene06FollowObject; both write judgeHeight.
                case Condition.EnterTheater:
                    ABI_Character06 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    DD_Character06 DD = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    ABI.ifChangeCameraY = true;
                    ABI.cameraTargetY = 48;
                    DD.ifChangeCameraY = true;
                    DD.cameraTargetY = 56;
                    ABI.GetComponent<Scene06FollowObject>().judgeHeight = true;
                    DD.GetComponent<Scene06FollowObject>().judgeHeight = true;
                    result = true;
                    break;

                // Character 1 needs interaction 6321 to pass as well as the trigger report, while
                // character 2 needs only the report. On success the save point moves only from 5
                // to 6: a stored 5 becomes 6, while 3, 7 or a missing key (GetInt returns 0) is
                // left unchanged.
                case Condition.EnterRestaurant:
                    if(InputController.Get().Ebutton)
                    {
                        if((SceneController.Get().JudgeInteractiveByID(6321) && SceneController.Get().GetTriggerByID(6321) && SceneController.Get().GetTriggerByID(6321).GetConnetObjectByID(1))  
                        || (SceneController.Get().GetTriggerByID(6321) && SceneController.Get().GetTriggerByID(6321).GetConnetObjectByID(2)))
                        {
                            int savePoint = PlayerPrefs.GetInt("SavePoint");
                            if(savePoint == 5)
                            {
                                PlayerPrefs.SetInt("SavePoint", 6);
                                PlayerPrefs.Save();
                            }

                            result = true;
                        }
                    }
                    break;
                // Each side counts only while its own character has control; character 1 also
                // needs interaction 6415 and the trigger object present, while character 2's side
                // checks only canControl and the ID 2 report.
                case Condition.BackRestaurant:
                    //返回餐厅
                    if(InputController.Get().Ebutton)
                    {
                        if((SceneController.Get().JudgeInteractiveByID(6415) && SceneController.Get().GetTriggerByID(6415) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetTriggerByID(6415).GetConnetObjectByID(1)) 
                        || (SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetTriggerByID(6415).GetConnetObjectByID(2)))
                        {
                            result = true;
                        }
                    }
                    break;
                // Step before ABIPickUpPipeline: on E, a controllable, grounded character 1
                // succeeds if any of interactions 16, 17 or 18 passes. No item ID is stored here;
                // ABIPickUpPipeline chooses it.
                case Condition.ABIPrePickUpPipeline:
                    //ABI拿起管道
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded)
                        {
                            if(SceneController.Get().JudgeInteractiveByID(16) || SceneController.Get().JudgeInteractiveByID(17) || SceneController.Get().JudgeInteractiveByID(18))
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Needs no button and, unlike most pickups, requires character 1 to be off the
                // ground and holding nothing. Triggers 17, 18 and 19 are tried in that order,
                // skipping any for which CheckPipelineComplete already returns true; with 17
                // complete and both 17 and 18 reporting ID 1, item 18 is taken.
                case Condition.ABIPickUpPipeline:
                    //ABI拿起管道
                    ABI_Character06 playerABI = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    if(playerABI && playerABI.canControl && !playerABI.isGrounded && !playerABI.holdTinyObject)
                    {
                        if(SceneController.Get().GetTriggerByID(17) && SceneController.Get().GetTriggerByID(17).GetConnetObjectByID(1) && !playerABI.CheckPipelineComplete(17))
                        {
                            // The ID is written before PickUpPipeline runs; ABIThrowAway and
                            // TriggerDialogInstallPipeFail read it back later.
                            playerABI.pickUpItemTriggerID = 17;
                            playerABI.PickUpPipeline();
                            result = true;
                        }
                        else if(SceneController.Get().GetTriggerByID(18) && SceneController.Get().GetTriggerByID(18).GetConnetObjectByID(1) && !playerABI.CheckPipelineComplete(18))
                        {
                            playerABI.pickUpItemTriggerID = 18;
                            playerABI.PickUpPipeline();
                            result = true;
                        }
                        else if(SceneController.Get().GetTriggerByID(19) && SceneController.Get().GetTriggerByID(19).GetConnetObjectByID(1) && !playerABI.CheckPipelineComplete(19))
                        {
                            playerABI.pickUpItemTriggerID = 19;
                            playerABI.PickUpPipeline();
                            result = true;
                        }
                    }
                    break;
                // Install check on E for a grounded character 1 that is not climbing; any of
                // interactions 19, 20 or 21 is enough. InstallPipe1 and InstallPipe2 test 19 and
                // 20 one at a time, so the tree can tell which of those two passed.
                case Condition.ABIInstallPipeline:
                    //ABI安装管道
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 ABI4 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(ABI4 && ABI4.canControl && ABI4.isGrounded && !ABI4.WhetherClimbLadder())
                        {
                            if(SceneController.Get().JudgeInteractiveByID(19) || SceneController.Get().JudgeInteractiveByID(20) || SceneController.Get().JudgeInteractiveByID(21))
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Records the first passing inspection point among interactions 22, 23 and 24 in
                // checkPipeId, with no control or grounded check. CheckPipe1 succeeds for 22,
                // CheckPipe2 for 23 and CheckPipelineResult uses any of them; with 24 stored,
                // neither CheckPipe case succeeds.
                case Condition.CheckPipeline:
                    //封装座 查看管道
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(SceneController.Get().JudgeInteractiveByID(22))
                        {
                            abi.checkPipeId = 22;
                            result = true;
                        }
                        else if(SceneController.Get().JudgeInteractiveByID(23))
                        {
                            abi.checkPipeId = 23;
                            result = true;
                        }
                        else if(SceneController.Get().JudgeInteractiveByID(24))
                        {
                            abi.checkPipeId = 24;
                            result = true;
                        }
                    }
                    break;
                // Moves the main camera back to curCharacter.cameraPosRecord, which only
                // CheckPipelineComplete writes in this class, so the position is the one recorded
                // at its last success. Always succeeds.
                case Condition.CheckPipeLineCameraBack:
                    //恢复正常摄像机
                    Camera.main.GetComponent<CameraController>().StartMovePosition(SceneController.Get().curCharacter.cameraPosRecord, 2, true);
                    result = true;
                    break;
                // Pure reads with no input check; each succeeds while its own interaction, 19 or
                // 20, passes.
                case Condition.InstallPipe1:
                    //安装管道1
                    result = SceneController.Get().JudgeInteractiveByID(19);
                    break;
                case Condition.InstallPipe2:
                    //安装管道2
                    result = SceneController.Get().JudgeInteractiveByID(20);
                    break;
                // Reads back the value CheckPipeline left in checkPipeId; nothing in this class
                // clears it, so an ID from an earlier inspection still counts.
                case Condition.CheckPipe1:
                    //查看管道1
                    ABI_Character06 playerABI2 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    result = (playerABI2.checkPipeId == 22);
                    break;
                case Condition.CheckPipe2:
                    //查看管道2
                    ABI_Character06 playerABI3 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    result = (playerABI3.checkPipeId == 23);
                    break;
                // Plays feedback at the field chosen by checkPipeId, so CheckPipeline must have
                // stored an ID with a matching interactive field. The field needs children named
                // "Smoke" and "Effect2", since Transform.Find returns null for a missing child and
                // the GetComponent call on it would then throw. Always succeeds.
                case Condition.CheckPipelineResult:
                    //管道检查
                    ABI_Character06 abi2 = (SceneController.Get().GetCharacterByID(1) as ABI_Character06);
                    Transform pipeField = SceneController.Get().GetInteractiveFieldByID(abi2.checkPipeId).transform;
                    // SetAnimation on track 0 with loop false plays "animation" once, replacing
                    // whatever was on that track.
                    pipeField.Find("Smoke").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);
                    pipeField.Find("Effect2").GetComponent<ParticleSystem>().Play();
                    // The sound is placed at the pipe field's position, not at the character's.
                    AudioController.Play("PipeBubble", pipeField.position);
                    result = true;
                    break;

                // On E, a controllable, grounded character 1 succeeds while interaction 6205
                // passes; no trigger report is tested.
                case Condition.OpenComputer:
                    //打开电脑
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded)
                        {
                            if(SceneController.Get().JudgeInteractiveByID(6205))
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Needs only E and interaction 6207, with no character checks; success also writes
                // SavePoint 4 and flushes it.
                case Condition.InteractRototArm:
                    //安装机械手臂
                    if(InputController.Get().Ebutton)
                    {
                        if(SceneController.Get().JudgeInteractiveByID(6207))
                        {
                            PlayerPrefs.SetInt("SavePoint", 4);
                            PlayerPrefs.Save();
                            result = true;
                        }
                    }
                    break;
                // DD pickup at the first height level. Candidates are tried in a fixed order and
                // the first match wins, so when two items qualify the earlier one in this chain is
                // stored. Each item's position is taken from its trigger's parent and passed to
                // CheckHeightLevel1; DDPickUpObject2 and DDPickUpObject4 repeat the search with
                // levels 2 and 3.
                case Condition.DDPickUpObject:
                    //DD拿起物品
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded)
                        {
                            if(SceneController.Get().JudgeInteractiveByID(6401) && SceneController.Get().GetTriggerByID(6401) && SceneController.Get().GetTriggerByID(6401).GetConnetObjectByID(2)
                            && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6401).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6401;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6402) && SceneController.Get().GetTriggerByID(6402) && SceneController.Get().GetTriggerByID(6402).GetConnetObjectByID(2)
                            && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6402).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6402;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6403) && SceneController.Get().GetTriggerByID(6403) && SceneController.Get().GetTriggerByID(6403).GetConnetObjectByID(2)
                            && !SceneController.Get().GetTriggerByID(6403).transform.parent.GetComponent<Rigidbody>().isKinematic
                            && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6403).transform.parent.position)))
                            {
                                // Reached only while 6403's parent Rigidbody is not kinematic, as
                                // for 6407, 6408 and 6409 further down; the kinematic state of
                                // those items is accepted by DDPickUpCactus and DDPickUpNapkin1 to
                                // 3 instead. Each of these parents must carry a Rigidbody for the
                                // test to run.
                                dd.pickUpItemTriggerID = 6403;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6404) && SceneController.Get().GetTriggerByID(6404) && SceneController.Get().GetTriggerByID(6404).GetConnetObjectByID(2)
                            && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6404).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6404;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6405) && SceneController.Get().GetTriggerByID(6405) && SceneController.Get().GetTriggerByID(6405).GetConnetObjectByID(2)
                            && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6405).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6405;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6411) && SceneController.Get().GetTriggerByID(6411) && SceneController.Get().GetTriggerByID(6411).GetConnetObjectByID(2)
                            && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6411).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6411;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6413) && SceneController.Get().GetTriggerByID(6413) && SceneController.Get().GetTriggerByID(6413).GetConnetObjectByID(2)
                            && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6413).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6413;
                                result = true;
                            }

                            else if(SceneController.Get().JudgeInteractiveByID(6407) && SceneController.Get().GetTriggerByID(6407) && SceneController.Get().GetTriggerByID(6407).GetConnetObjectByID(2)
                            && !SceneController.Get().GetTriggerByID(6407).transform.parent.GetComponent<Rigidbody>().isKinematic
                            && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6407).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6407;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6408) && SceneController.Get().GetTriggerByID(6408) && SceneController.Get().GetTriggerByID(6408).GetConnetObjectByID(2)
                             && !SceneController.Get().GetTriggerByID(6408).transform.parent.GetComponent<Rigidbody>().isKinematic
                             && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6408).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6408;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6409) && SceneController.Get().GetTriggerByID(6409) && SceneController.Get().GetTriggerByID(6409).GetConnetObjectByID(2)
                             && !SceneController.Get().GetTriggerByID(6409).transform.parent.GetComponent<Rigidbody>().isKinematic
                             && (dd.CheckHeightLevel1(SceneController.Get().GetTriggerByID(6409).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6409;
                                result = true;
                            }
                        }
                    }
                    break;
                // Same candidates as DDPickUpObject but tested with CheckHeightLevel2, and 6413 is
                // tried last instead of before 6407, which changes the outcome only when 6413 and
                // one of 6407 to 6409 qualify together.
                case Condition.DDPickUpObject2:
                    //DD拿起物品2
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded)
                        {
                            if(SceneController.Get().JudgeInteractiveByID(6401) && SceneController.Get().GetTriggerByID(6401) && SceneController.Get().GetTriggerByID(6401).GetConnetObjectByID(2)
                             && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6401).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6401;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6402) && SceneController.Get().GetTriggerByID(6402) && SceneController.Get().GetTriggerByID(6402).GetConnetObjectByID(2)
                             && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6402).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6402;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6403) && SceneController.Get().GetTriggerByID(6403) && SceneController.Get().GetTriggerByID(6403).GetConnetObjectByID(2)
                              && !SceneController.Get().GetTriggerByID(6403).transform.parent.GetComponent<Rigidbody>().isKinematic
                              && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6403).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6403;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6404) && SceneController.Get().GetTriggerByID(6404) && SceneController.Get().GetTriggerByID(6404).GetConnetObjectByID(2)
                             && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6404).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6404;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6405) && SceneController.Get().GetTriggerByID(6405) && SceneController.Get().GetTriggerByID(6405).GetConnetObjectByID(2)
                             && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6405).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6405;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6411) && SceneController.Get().GetTriggerByID(6411) && SceneController.Get().GetTriggerByID(6411).GetConnetObjectByID(2)
                             && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6411).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6411;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6407) && SceneController.Get().GetTriggerByID(6407) && SceneController.Get().GetTriggerByID(6407).GetConnetObjectByID(2)
                             && !SceneController.Get().GetTriggerByID(6407).transform.parent.GetComponent<Rigidbody>().isKinematic
                             && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6407).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6407;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6408) && SceneController.Get().GetTriggerByID(6408) && SceneController.Get().GetTriggerByID(6408).GetConnetObjectByID(2)
                             && !SceneController.Get().GetTriggerByID(6408).transform.parent.GetComponent<Rigidbody>().isKinematic
                             && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6408).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6408;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6409) && SceneController.Get().GetTriggerByID(6409) && SceneController.Get().GetTriggerByID(6409).GetConnetObjectByID(2)
                             && !SceneController.Get().GetTriggerByID(6409).transform.parent.GetComponent<Rigidbody>().isKinematic
                             && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6409).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6409;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6413) && SceneController.Get().GetTriggerByID(6413) && SceneController.Get().GetTriggerByID(6413).GetConnetObjectByID(2)
                             && dd.CheckHeightLevel2(SceneController.Get().GetTriggerByID(6413).transform.parent.position))
                            {
                                dd.pickUpItemTriggerID = 6413;
                                result = true;
                            }
                        }
                    }
                    break;
                // Handles items 6302 and 6303. Item 6302 qualifies when either interaction 6302 or
                // 6305 passes and trigger 6302 reports ID 2.
                case Condition.DDPickUpObject3:
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded)
                        {
                            if(SceneController.Get().JudgeInteractiveByID(6302) || SceneController.Get().JudgeInteractiveByID(6305))
                            {
                                if(SceneController.Get().GetTriggerByID(6302) && SceneController.Get().GetTriggerByID(6302).GetConnetObjectByID(2))
                                {
                                    dd.pickUpItemTriggerID = 6302;
                                    result = true;
                                    // This break leaves the whole switch, not only the if, so 6302
                                    // takes priority and the 6303 check is skipped; without it, a
                                    // DD that also qualifies for 6303 would end with 6303 stored.
                                    break;
                                }
                            }

                            if(SceneController.Get().JudgeInteractiveByID(6303) && SceneController.Get().GetTriggerByID(6303) && SceneController.Get().GetTriggerByID(6303).GetConnetObjectByID(2))
                            {
                                dd.pickUpItemTriggerID = 6303;
                                result = true;
                            }
                        }
                    }
                    break;
                // Third height level, with only 6401 and the non-kinematic 6407 to 6409 as
                // candidates, in that order.
                case Condition.DDPickUpObject4:
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded)
                        {
                            if(SceneController.Get().JudgeInteractiveByID(6401) && SceneController.Get().GetTriggerByID(6401) && SceneController.Get().GetTriggerByID(6401).GetConnetObjectByID(2)
                             && (dd.CheckHeightLevel3(SceneController.Get().GetTriggerByID(6401).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6401;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6407) && SceneController.Get().GetTriggerByID(6407) && SceneController.Get().GetTriggerByID(6407).GetConnetObjectByID(2)
                            && !SceneController.Get().GetTriggerByID(6407).transform.parent.GetComponent<Rigidbody>().isKinematic
                            && (dd.CheckHeightLevel3(SceneController.Get().GetTriggerByID(6407).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6407;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6408) && SceneController.Get().GetTriggerByID(6408) && SceneController.Get().GetTriggerByID(6408).GetConnetObjectByID(2)
                             && !SceneController.Get().GetTriggerByID(6408).transform.parent.GetComponent<Rigidbody>().isKinematic
                             && (dd.CheckHeightLevel3(SceneController.Get().GetTriggerByID(6408).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6408;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6409) && SceneController.Get().GetTriggerByID(6409) && SceneController.Get().GetTriggerByID(6409).GetConnetObjectByID(2)
                             && !SceneController.Get().GetTriggerByID(6409).transform.parent.GetComponent<Rigidbody>().isKinematic
                             && (dd.CheckHeightLevel3(SceneController.Get().GetTriggerByID(6409).transform.parent.position)))
                            {
                                dd.pickUpItemTriggerID = 6409;
                                result = true;
                            }
                        }
                    }
                    break;
                // Put-down on T for a grounded character 2 holding something. The accepted IDs are
                // exactly the ten that DDPickUpObject can store, so 6302 and 6303 from
                // DDPickUpObject3 go through DDPutDown2 instead.
                case Condition.DDPutDown:
                    //DD放下物品
                    if(InputController.Get().Tbutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded && dd.holdTinyObject)
                        {
                            if(dd.pickUpItemTriggerID == 6401 || dd.pickUpItemTriggerID == 6402 || dd.pickUpItemTriggerID == 6403 
                               || dd.pickUpItemTriggerID == 6404 || dd.pickUpItemTriggerID == 6405
                               || dd.pickUpItemTriggerID == 6407 || dd.pickUpItemTriggerID == 6408
                               || dd.pickUpItemTriggerID == 6409 || dd.pickUpItemTriggerID == 6411
                               || dd.pickUpItemTriggerID == 6413)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Put-down for DDPickUpObject3's items. ID 6302 succeeds only while
                // CheckPutDownSteelBridge is false; when it is true, DDPutDownSteelBridge takes
                // the same T press and sets hasBuildBridge. ID 6303 is accepted without that
                // check.
                case Condition.DDPutDown2:
                    //DD放下物品
                    if(InputController.Get().Tbutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded && dd.holdTinyObject)
                        {
                            
                            if(dd.pickUpItemTriggerID == 6302 && !dd.CheckPutDownSteelBridge())
                            {
                                result = true;
                            }
                            else if(dd.pickUpItemTriggerID == 6303)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Plain flag reads with no input test, through the base character type, so no cast
                // is involved.
                case Condition.DDHoldTinyObject:
                    result = SceneController.Get().GetCharacterByID(2).holdTinyObject;
                    break;
                case Condition.ABIHoldTinyObject:
                    result = SceneController.Get().GetCharacterByID(1).holdTinyObject;
                    break;
                // Second ABI pickup list with only 6301 and then 6413; ABIPutDown2 accepts exactly
                // these two IDs.
                case Condition.ABIPickUp3:
                    //拿起物品
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded)
                        {
                            if(SceneController.Get().JudgeInteractiveByID(6301) && SceneController.Get().GetTriggerByID(6301) && SceneController.Get().GetTriggerByID(6301).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6301;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6413) && SceneController.Get().GetTriggerByID(6413) && SceneController.Get().GetTriggerByID(6413).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6413;
                                result = true;
                            }
                        }
                    }
                    break;
                // T counterpart of ABIPickUp3; ABIThrowAway's list leaves out 6301 and 6413, so
                // this is the only case here that accepts them for release.
                case Condition.ABIPutDown2:
                    //放下物品
                    if(InputController.Get().Tbutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded && abi.holdTinyObject)
                        {
                           if(abi.pickUpItemTriggerID == 6301 || abi.pickUpItemTriggerID == 6413)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Main ABI pickup chain on E. Unlike ABIPickUp3, it does not test isGrounded.
                // Candidates are tried in order, and the first whose interaction passes and whose
                // trigger reports ID 1 decides the outcome.
                case Condition.ABIPickUp:
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl)
                        {
                            // If 6102 passes but the doorknob is on the window, this branch is
                            // still taken and leaves result false, so the else-if chain stops and
                            // no later item can be picked up on that tick even if it qualifies.
                            if(SceneController.Get().JudgeInteractiveByID(6102) && SceneController.Get().GetTriggerByID(6102) && SceneController.Get().GetTriggerByID(6102).GetConnetObjectByID(1))
                            {
                                bool onWindow = abi.CheckDoorknobOnWindow();
                                if(!onWindow)
                                {
                                    abi.pickUpItemTriggerID = 6102;
                                    result = true;
                                }
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6303) && SceneController.Get().GetTriggerByID(6303) && SceneController.Get().GetTriggerByID(6303).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6303;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6304) && SceneController.Get().GetTriggerByID(6304) && SceneController.Get().GetTriggerByID(6304).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6304;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6401) && SceneController.Get().GetTriggerByID(6401) && SceneController.Get().GetTriggerByID(6401).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6401;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6402) && SceneController.Get().GetTriggerByID(6402) && SceneController.Get().GetTriggerByID(6402).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6402;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6403) && SceneController.Get().GetTriggerByID(6403) && SceneController.Get().GetTriggerByID(6403).GetConnetObjectByID(1)
                            && !SceneController.Get().GetTriggerByID(6403).transform.parent.GetComponent<Rigidbody>().isKinematic)
                            {
                                // 6403 and 6405 qualify here only with a non-kinematic Rigidbody,
                                // and 6407 to 6409 below follow the same rule; the kinematic 6403
                                // and 6405 are accepted by PickUpCactus and PickUpSponge.
                                abi.pickUpItemTriggerID = 6403;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6404) && SceneController.Get().GetTriggerByID(6404) && SceneController.Get().GetTriggerByID(6404).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6404;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6405) && SceneController.Get().GetTriggerByID(6405) && SceneController.Get().GetTriggerByID(6405).GetConnetObjectByID(1)
                             && !SceneController.Get().GetTriggerByID(6405).transform.parent.GetComponent<Rigidbody>().isKinematic)
                            {
                                abi.pickUpItemTriggerID = 6405;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6407) && SceneController.Get().GetTriggerByID(6407) && SceneController.Get().GetTriggerByID(6407).GetConnetObjectByID(1)
                             && !SceneController.Get().GetTriggerByID(6407).transform.parent.GetComponent<Rigidbody>().isKinematic)
                            {
                                abi.pickUpItemTriggerID = 6407;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6408) && SceneController.Get().GetTriggerByID(6408) && SceneController.Get().GetTriggerByID(6408).GetConnetObjectByID(1)
                             && !SceneController.Get().GetTriggerByID(6408).transform.parent.GetComponent<Rigidbody>().isKinematic)
                            {
                                abi.pickUpItemTriggerID = 6408;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6409) && SceneController.Get().GetTriggerByID(6409) && SceneController.Get().GetTriggerByID(6409).GetConnetObjectByID(1)
                             && !SceneController.Get().GetTriggerByID(6409).transform.parent.GetComponent<Rigidbody>().isKinematic)
                            {
                                abi.pickUpItemTriggerID = 6409;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6411) && SceneController.Get().GetTriggerByID(6411) && SceneController.Get().GetTriggerByID(6411).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6411;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6702) && SceneController.Get().GetTriggerByID(6702) && SceneController.Get().GetTriggerByID(6702).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6702;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6703) && SceneController.Get().GetTriggerByID(6703) && SceneController.Get().GetTriggerByID(6703).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6703;
                                result = true;
                            }
                            else if(SceneController.Get().JudgeInteractiveByID(6704) && SceneController.Get().GetTriggerByID(6704) && SceneController.Get().GetTriggerByID(6704).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 6704;
                                result = true;
                            }
                        }
                    }
                    break;
                // Throw on T for a grounded character 1 that is not climbing and holds an ID from
                // the list, which is every ID ABIPickUp can store plus 17 to 19. Without T, the
                // else branch still succeeds when ladder trigger 6202 or 6203 reports ID 1 while
                // character 1 holds pipeline 17, 18 or 19.
                case Condition.ABIThrowAway:
                    //ABI扔掉物品
                    if(InputController.Get().Tbutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded && abi.holdTinyObject && !abi.WhetherClimbLadder())
                        {
                            if(abi.pickUpItemTriggerID == 6102 || abi.pickUpItemTriggerID == 17 || abi.pickUpItemTriggerID == 18
                            || abi.pickUpItemTriggerID == 19 || abi.pickUpItemTriggerID == 6303 || abi.pickUpItemTriggerID == 6304
                            || abi.pickUpItemTriggerID == 6401 || abi.pickUpItemTriggerID == 6402 || abi.pickUpItemTriggerID == 6403
                            || abi.pickUpItemTriggerID == 6404 || abi.pickUpItemTriggerID == 6405 || abi.pickUpItemTriggerID == 6407
                            || abi.pickUpItemTriggerID == 6408 || abi.pickUpItemTriggerID == 6409 || abi.pickUpItemTriggerID == 6411
                            || abi.pickUpItemTriggerID == 6702 || abi.pickUpItemTriggerID == 6703 || abi.pickUpItemTriggerID == 6704)
                            {
                                result = true;
                            }
                        }
                    }
                    else if((SceneController.Get().GetTriggerByID(6202) && SceneController.Get().GetTriggerByID(6202).GetConnetObjectByID(1)) 
                    || (SceneController.Get().GetTriggerByID(6203) && SceneController.Get().GetTriggerByID(6203).GetConnetObjectByID(1)))
                    {
                        //更管道互动，中断行为
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded && abi.holdTinyObject && !abi.WhetherClimbLadder())
                        {
                            if(abi.pickUpItemTriggerID == 17 ||  abi.pickUpItemTriggerID == 18
                            || abi.pickUpItemTriggerID == 19)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // On E, a controllable, grounded character 2 with interaction 6306 passing;
                // DDPreRescueABI uses the same interaction and adds more conditions.
                case Condition.InteractMagnetBot:
                    //交互杜冲更
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded && SceneController.Get().JudgeInteractiveByID(6306))
                        {
                            result = true;
                        }
                    }
                    break;
                // Success depends only on character 2: control, no bridge built, grounded, holding
                // nothing and interaction 6306 passing. The preparation inside runs only when
                // character 1 also has HasPipeConnect and holds ID 6304, so success alone does not
                // mean PreRescueAbi was called.
                case Condition.DDPreRescueABI:
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && !dd.hasBuildBridge && dd.isGrounded && !dd.holdTinyObject && SceneController.Get().JudgeInteractiveByID(6306))
                        {
                            ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                            if(abi.HasPipeConnect && abi.pickUpItemTriggerID == 6304)
                            {
                                // Both follow targets are cleared before PreRescueAbi, the same
                                // order ABIRescuedReady uses.
                                abi.follow.SetTarget(null);
                                dd.follow.SetTarget(null);
                                dd.PreRescueAbi();
                            }

                            result = true;
                        }
                    }
                    break;
                // Polling check with no input: succeeds while character 1 has HasPipeConnect,
                // holds ID 6304 and character 2 has not built the bridge. Every successful
                // evaluation repeats the target clearing, PreRescueAbi and the offset change.
                case Condition.ABIRescuedReady:
                    ABI_Character06 ABI2 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    DD_Character06 DD2 = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    bool ABIRescueFinished = ABI2.HasPipeConnect && !DD2.hasBuildBridge && ABI2.holdTinyObject && ABI2.pickUpItemTriggerID == 6304;
                    if(ABIRescueFinished)
                    {
                       ABI2.follow.SetTarget(null);
                       DD2.follow.SetTarget(null);
                       DD2.PreRescueAbi();

                       // Vector3 is a struct, so the offset is copied, its y set to 0.115 and the
                       // copy assigned back; x and z keep their previous values.
                       BoneFollower abi_mem_boneFollower = ABI2.tinyObject.Find("MemoryPipe").GetComponent<BoneFollower>();
                       Vector3 offset = abi_mem_boneFollower.offset;
                       offset.y = 0.115f;
                       abi_mem_boneFollower.offset = offset;
                    }
                    result = ABIRescueFinished ;
                    break;
                // Succeeds while character 2's beginRescuingABI flag is set, calling RescueAbi on
                // each such evaluation.
                case Condition.DDRescueABI:
                    DD_Character06 DD3 = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    if(DD3 && DD3.beginRescuingABI)
                    {
                        DD3.RescueAbi();
                        result = true;
                    }
                    break;
                
                // ABI pickup of 6403 only while its parent Rigidbody is kinematic, the opposite of
                // ABIPickUp's test for the same ID.
                case Condition.PickUpCactus:
                    //ABI拿仙人掌
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded && SceneController.Get().JudgeInteractiveByID(6403) && SceneController.Get().GetTriggerByID(6403) && SceneController.Get().GetTriggerByID(6403).GetConnetObjectByID(1))
                        {
                            Transform target = SceneController.Get().GetTriggerByID(6403).transform.parent;
                            if(target.GetComponent<Rigidbody>().isKinematic)
                            {
                                abi.pickUpItemTriggerID = 6403;
                                result = true;
                            }
                        }
                    }
                    break;
                // Character 2 version of PickUpCactus, with the same kinematic requirement and
                // trigger 6403 reporting ID 2.
                case Condition.DDPickUpCactus:
                     //DD拿起仙人掌
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded && SceneController.Get().JudgeInteractiveByID(6403)
                        && SceneController.Get().GetTriggerByID(6403) && SceneController.Get().GetTriggerByID(6403).GetConnetObjectByID(2))
                        {
                            Transform target = SceneController.Get().GetTriggerByID(6403).transform.parent;
                            if(target.GetComponent<Rigidbody>().isKinematic)
                            {
                                dd.pickUpItemTriggerID = 6403;
                                result = true;
                            }
                        }
                    }
                    break;
                // On E, a controllable, grounded character with interaction 6406 passing and the
                // trigger reporting its own ID; the ABI and DD cases mirror each other and store
                // no item ID.
                case Condition.ABIInteractNapkinBox:
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded && SceneController.Get().JudgeInteractiveByID(6406) && SceneController.Get().GetTriggerByID(6406) && SceneController.Get().GetTriggerByID(6406).GetConnetObjectByID(1))
                        {
                            result = true;
                        }
                    }
                    break;
                case Condition.DDInteractNapkinBox:
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded && SceneController.Get().JudgeInteractiveByID(6406) && SceneController.Get().GetTriggerByID(6406) && SceneController.Get().GetTriggerByID(6406).GetConnetObjectByID(2))
                        {
                            result = true;
                        }
                    }
                    break;
                // Like PickUpCactus but for 6405; ABIPickUp covers the non-kinematic state of the
                // same item.
                case Condition.PickUpSponge:
                    //ABI拿海绵
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded && SceneController.Get().JudgeInteractiveByID(6405) && SceneController.Get().GetTriggerByID(6405) && SceneController.Get().GetTriggerByID(6405).GetConnetObjectByID(1))
                        {
                            Transform target = SceneController.Get().GetTriggerByID(6405).transform.parent;
                            if(target.GetComponent<Rigidbody>().isKinematic)
                            {
                                abi.pickUpItemTriggerID = 6405;
                                result = true;
                            }
                        }
                    }
                    break;
                // Character 2 is tried only in the else, when character 1 is not an
                // ABI_Character06, has no control or is airborne; a controllable, grounded
                // character 1 for which trigger 6410 does not report ID 1 makes the case fail even
                // if character 2 qualifies.
                case Condition.InteractChefRobot:
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(abi && abi.canControl && abi.isGrounded)
                        {
                            if(SceneController.Get().JudgeInteractiveByID(6410) && SceneController.Get().GetTriggerByID(6410) && SceneController.Get().GetTriggerByID(6410).GetConnetObjectByID(1))
                            {
                                result = true;
                            }
                        }
                        else
                        {
                            DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                            if(dd && dd.canControl && dd.isGrounded && SceneController.Get().JudgeInteractiveByID(6410) && SceneController.Get().GetTriggerByID(6410) && SceneController.Get().GetTriggerByID(6410).GetConnetObjectByID(2))
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Succeeds if either character's hasInteractInspector flag is set; no input is
                // needed.
                case Condition.HasInteractInspector:
                   ABI_Character06 abi1 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    DD_Character06 dd1 = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    result = abi1.hasInteractInspector || dd1.hasInteractInspector;
                    break;
                case Condition.ChefCookNapkin:
                    // GameObject.Find only returns active objects, while Transform.Find also finds
                    // inactive children, so "UI Root/UI" must be active but its Hamburg child may
                    // be hidden. CheckCookNapkin supplies the result directly.
                    result = GameObject.Find("UI Root/UI").transform.Find("Hamburg").GetComponent<UI_Hamburg>().CheckCookNapkin();
                    break;
                case Condition.CheckHumburgComplete:
                    result = GameObject.Find("UI Root/UI").transform.Find("Hamburg").GetComponent<UI_Hamburg>().CheckComplete();
                    break;
                // Needs E, interaction 6412 and a report for either ID, without any canControl
                // check on the characters.
                case Condition.EnterInspector:
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(SceneController.Get().JudgeInteractiveByID(6412) && SceneController.Get().GetTriggerByID(6412))
                        {
                            if(SceneController.Get().GetTriggerByID(6412).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(6412).GetConnetObjectByID(2))
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Pairs each ID with its own character's control: character 1 counts only while it
                // has control and 6416 reports ID 1, and character 2 likewise with ID 2.
                case Condition.InteractInspector:
                    if(InputController.Get().Ebutton)
                    {
                        if(SceneController.Get().JudgeInteractiveByID(6416) && SceneController.Get().GetTriggerByID(6416))
                        {
                            if((SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetTriggerByID(6416).GetConnetObjectByID(1)) 
                            || (SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetTriggerByID(6416).GetConnetObjectByID(2)))
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Only ID 6411 counts, so holding any other item returns false; the DD and ABI
                // versions differ only in which character is read.
                case Condition.DDHoldHamburg:
                    DD_Character06 dd3 = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    result = dd3.holdTinyObject && dd3.pickUpItemTriggerID == 6411;
                    break;
                case Condition.ABIHoldHamburg:
                    ABI_Character06 abi3 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    result = abi3.holdTinyObject && abi3.pickUpItemTriggerID == 6411;
                    break;
                // Reads holdHamburg from the listener on skeleton animation 6416, the same ID
                // InteractInspector tests as an interaction.
                case Condition.InspectorHoldHamburg:
                    result = SceneController.Get().GetSkeletonAnimationByID(6416).GetComponent<Inspector_AnimationStateListener06>().holdHamburg;
                    break;
                
                // Uses the same per-character control pairing as InteractInspector, here for 6417;
                // success writes SavePoint 7, the highest value stored by this class.
                case Condition.EnterShipCockpit:
                    if(InputController.Get().Ebutton)
                    {
                        if(SceneController.Get().JudgeInteractiveByID(6417) && SceneController.Get().GetTriggerByID(6417))
                        {
                            if((SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetTriggerByID(6417).GetConnetObjectByID(1)) ||
                            (SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetTriggerByID(6417).GetConnetObjectByID(2)))
                            {
                                PlayerPrefs.SetInt("SavePoint", 7);
                                PlayerPrefs.Save();
                                result = true;
                            }
                        }
                    }
                    break;
                // Only character 1 qualifies: it must have control, be grounded, interaction 6501
                // must pass and its trigger must report ID 1.
                case Condition.EnterShipLounge:
                    //进入休息室
                    if(InputController.Get().Ebutton)
                    {
                        result = (SceneController.Get().GetCharacterByID(1).canControl 
                        && SceneController.Get().GetCharacterByID(1).isGrounded 
                        && SceneController.Get().JudgeInteractiveByID(6501)
                        && SceneController.Get().GetTriggerByID(6501)
                        && SceneController.Get().GetTriggerByID(6501).GetConnetObjectByID(1));
                    }
                    break;
                // No input and no interaction test: succeeds as soon as a controllable, grounded
                // character 1 gets a report from trigger 6503.
                case Condition.BackShipCockpit:
                    //返回驾驶舱
                    result = (SceneController.Get().GetCharacterByID(1).canControl 
                        && SceneController.Get().GetCharacterByID(1).isGrounded 
                        && SceneController.Get().GetTriggerByID(6503)
                        && SceneController.Get().GetTriggerByID(6503).GetConnetObjectByID(1));
                    break;
                // Needs E, interaction 6502 and a report for ID 1, but no control or grounded test
                // on character 1.
                case Condition.LaunchShip:
                    //发射飞机
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        if(SceneController.Get().JudgeInteractiveByID(6502) && SceneController.Get().GetTriggerByID(6502) && SceneController.Get().GetTriggerByID(6502).GetConnetObjectByID(1))
                        {
                            result = true;
                        }
                    }
                    break;
                // Character 2 counterpart of EnterShipLounge, for interaction 6603.
                case Condition.DriveShip:
                    //驾驶飞船
                    if(InputController.Get().Ebutton)
                    {
                        result = (SceneController.Get().GetCharacterByID(2).canControl 
                        && SceneController.Get().GetCharacterByID(2).isGrounded
                        && SceneController.Get().JudgeInteractiveByID(6603)
                        && SceneController.Get().GetTriggerByID(6603)
                        && SceneController.Get().GetTriggerByID(6603).GetConnetObjectByID(2));
                    }
                    break;
                // Reads character 2's checkShipLunched flag directly; nothing in this class sets
                // it.
                case Condition.CheckShipLunched:
                    DD_Character06 dd4 = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    result = dd4.checkShipLunched;
                    break;
                // On E, a controllable, grounded character 1 with interaction 6505 passing and its
                // trigger reporting ID 1.
                case Condition.OpenShipSafeBox:
                    //打开保险柜
                    if(InputController.Get().Ebutton)
                    {
                        ABI_Character06 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                        result = abi.canControl && abi.isGrounded && SceneController.Get().JudgeInteractiveByID(6505) && SceneController.Get().GetTriggerByID(6505) && SceneController.Get().GetTriggerByID(6505).GetConnetObjectByID(1);
                    }
                    break;
                // Setup steps that always succeed: each Init case takes the JamieFollowController
                // on skeleton animation 20, moves its target to a fixed point, enables following
                // and forces state Idle. Every target uses z = -0.15.
                case Condition.InitStart:
                     //初始化开始
                    JamieFollowController jamieFollowController0 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollowController0.JamieTarget.position = new Vector3(-504, 86, -0.15f);
                    jamieFollowController0.follow = true;
                    jamieFollowController0.m_CurState = JamieFollowController.State.Idle;
                    // Only the start setup activates this light; transform.Find lets the light
                    // itself start inactive, but its "Scene/StaticObject/Light" parent must be
                    // active for GameObject.Find.
                    GameObject.Find("Scene/StaticObject/Light").transform.Find("Directional light_exterior").gameObject.SetActive(true);
                     result = true;
                    break;
                // Same steps as InitStart at its own target position, without the light.
                case Condition.InitElectricRoom:
                    //初始化电器房
                    JamieFollowController jamieFollowController = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollowController.JamieTarget.position = new Vector3(18.8f, 27.7f, -0.15f);
                    jamieFollowController.follow = true;
                    jamieFollowController.m_CurState = JamieFollowController.State.Idle;
                    result = true;
                    break;
                case Condition.InitCinema:
                    //初始化电影院
                    JamieFollowController jamieFollowController1 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollowController1.JamieTarget.position = new Vector3(127.41f, 15.7f, -0.15f);
                    // InitCinema and EnterCinemaInit are the only cases that activate the
                    // controller's GameObject; the other Init cases leave its active state as it
                    // is.
                    jamieFollowController1.gameObject.SetActive(true);
                    jamieFollowController1.follow = true;
                    jamieFollowController1.m_CurState = JamieFollowController.State.Idle;
                    result = true;
                    break;
                case Condition.InitBackTheater:
                    //初始化返回电影院
                    JamieFollowController jamieFollowController2 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollowController2.JamieTarget.position = new Vector3(103.9959f, 15.701f, -0.15f);
                    jamieFollowController2.follow = true;
                    jamieFollowController2.m_CurState = JamieFollowController.State.Idle;
                    result = true;
                    break;

                case Condition.InitRestaurant:
                    //初始化餐厅
                    JamieFollowController jamieFollowController3 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollowController3.JamieTarget.position = new Vector3(214.0252f, 12.761f, -0.15f);
                    jamieFollowController3.follow = true;
                    jamieFollowController3.m_CurState = JamieFollowController.State.Idle;
                    result = true;
                    break;

                 case Condition.InitShipCockpit:
                    //初始化 否极泰来
                    JamieFollowController jamieFollowController4 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollowController4.JamieTarget.position = new Vector3(-67.2f, 30.271f, -0.15f);
                    jamieFollowController4.follow = true;
                    jamieFollowController4.m_CurState = JamieFollowController.State.Idle;
                    result = true;
                    break;

                // Tells the Jamie listener to SitInTheater and sets character 1's jumpSpeed to 13;
                // no case in this class sets jumpSpeed back, ProcessBackTheater included.
                case Condition.ProcessEnterTheater:
                    //进入电影院过程
                    Jamie_AnimationStateListener06 js = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<Jamie_AnimationStateListener06>();
                    js.SitInTheater();

                    ABI_Character06 abi5 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    abi5.jumpSpeed = 13;
                    result = true;
                    break;
                // Exit sequence that always succeeds: places skeleton animation 6325 at a fixed
                // point and flips it, moves character 1 to z 0.08, repeats BackTheater's camera
                // and judgeHeight settings, clears both follow targets, resets character 1's
                // animation, tells Jamie to LeaveTheater and writes SavePoint 5.
                case Condition.ProcessBackTheater:
                   //退出电影院过程
                   SkeletonAnimation closemouthAni = SceneController.Get().GetSkeletonAnimationByID(6325);
                   closemouthAni.transform.position = new Vector3(109f, 13.674f, 0f);
                   closemouthAni.skeleton.flipX = true;

                    ABI_Character06 ABI6 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    Vector3 v = ABI6.transform.position;
                    // Only z changes; x and y come from the copied current position, so the
                    // character keeps its place in the plane.
                    v.z = 0.08f;
                    ABI6.transform.position = v;

                    DD_Character06 DD5 = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    ABI6.ifChangeCameraY = false;
                    ABI6.cameraTargetY = 47;
                    DD5.ifChangeCameraY = false;
                    DD5.cameraTargetY = 56;
                    ABI6.follow.SetTarget(null);
                    DD5.follow.SetTarget(null);
                    (DD5.follow as Scene06FollowObject).judgeHeight = false;
                    (ABI6.follow as Scene06FollowObject).judgeHeight = false;
                    // ClearTrack(0) removes only track 0, unlike ClearTracks in EnterCinemaInit;
                    // SetToSetupPose then resets the bones, since clearing a track by itself
                    // leaves the last applied pose on the skeleton.
                    ABI6.ani.state.ClearTrack(0);
                    ABI6.ani.skeleton.SetToSetupPose();

                    SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<Jamie_AnimationStateListener06>().LeaveTheater();

                    //记录存档进度
                    PlayerPrefs.SetInt("SavePoint", 5);
                    PlayerPrefs.Save();

                    result = true;
                    break;
                // On T, succeeds when CheckPutDownSteelBridge is true and then sets
                // hasBuildBridge; while that flag stays true, DDPreRescueABI and ABIRescuedReady
                // fail, since both require it to be false.
                case  Condition.DDPutDownSteelBridge:
                     //DD放下物品
                    if(InputController.Get().Tbutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        result = dd.CheckPutDownSteelBridge();
                        if(result)
                        {
                            dd.hasBuildBridge = true;
                        }
                    }
                    break;
                // One-shot trigger pattern shared by several cases below: && binds tighter than
                // ||, so the expression reads (trigger present and reports ID 1) or (trigger
                // present and reports ID 2). On success SetTriggerByID(id, false) is called before
                // returning.
                case Condition.TriggerWhaleDialog:
                    //跳板
                    result = SceneController.Get().GetTriggerByID(6103) && SceneController.Get().GetTriggerByID(6103).GetConnetObjectByID(1) ||
                    SceneController.Get().GetTriggerByID(6103) && SceneController.Get().GetTriggerByID(6103).GetConnetObjectByID(2);

                    if(result)
                    {
                        SceneController.Get().SetTriggerByID(6103, false);
                    }
                    break;
                case Condition.TriggerDialogPickDoorknob:
                    result = SceneController.Get().GetTriggerByID(6104) && SceneController.Get().GetTriggerByID(6104).GetConnetObjectByID(1) ||
                    SceneController.Get().GetTriggerByID(6104) && SceneController.Get().GetTriggerByID(6104).GetConnetObjectByID(2);

                    if(result)
                    {
                        SceneController.Get().SetTriggerByID(6104, false);
                    }
                    break;
                case Condition.TriggerDialogPoster:
                    result = SceneController.Get().GetTriggerByID(6105) && SceneController.Get().GetTriggerByID(6105).GetConnetObjectByID(1) ||
                    SceneController.Get().GetTriggerByID(6105) && SceneController.Get().GetTriggerByID(6105).GetConnetObjectByID(2);

                    if(result)
                    {
                        SceneController.Get().SetTriggerByID(6105, false);
                    }
                    break;
                // Unlike the other dialog triggers, only a report for ID 1 counts for 6206.
                case Condition.TriggerDialogJamiePipeline:
                    //首次碰到电路管，触发剧情
                    result = SceneController.Get().GetTriggerByID(6206) && SceneController.Get().GetTriggerByID(6206).GetConnetObjectByID(1);
                    if(result)
                    {
                        SceneController.Get().SetTriggerByID(6206, false);
                    }
                    break;
                // Requires CheckPipelineComplete to return true for all three of 17, 18 and 19.
                // Before succeeding, it records the main camera position in the current
                // character's cameraPosRecord, which CheckPipeLineCameraBack later moves the
                // camera back to.
                case Condition.CheckPipelineComplete:
                    //安装管道后检查更
                    ABI_Character06 playABI = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    bool b1 = playABI.CheckPipelineComplete(17) && playABI.CheckPipelineComplete(18) && playABI.CheckPipelineComplete(19);
                    if(b1)
                    {
                        SceneController.Get().curCharacter.cameraPosRecord = Camera.main.transform.position;
                    }
                    
                    result =  b1;
                    break;

                // Repeats InitCinema's placement and activation of Jamie, then clears all
                // animation tracks and restores the setup pose for Jamie and both characters, and
                // turns off ifChangeCameraY for both characters without changing their
                // cameraTargetY.
                case Condition.EnterCinemaInit:
                    //杰米重生
                    JamieFollowController jamieFollowController5 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollowController5.JamieTarget.position = new Vector3(127.41f, 15.7f, -0.15f);
                    jamieFollowController5.gameObject.SetActive(true);
                    jamieFollowController5.follow = true;
                    jamieFollowController5.m_CurState = JamieFollowController.State.Idle;
                    Jamie_AnimationStateListener06 js0 = jamieFollowController5.GetComponent<Jamie_AnimationStateListener06>();
                    js0.GetAnimation().skeleton.SetToSetupPose();
                    js0.GetAnimation().state.ClearTracks();
                    ABI_Character06 abi0 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    DD_Character06 dd0 = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    abi0.ani.skeleton.SetToSetupPose();
                    abi0.ani.state.ClearTracks();
                    dd0.ani.skeleton.SetToSetupPose();
                    dd0.ani.state.ClearTracks();
                    abi0.ifChangeCameraY = false;
                    dd0.ifChangeCameraY = false;
                     result = true;
                    break;

                // One-shot trigger 6323, in the same form as TriggerWhaleDialog.
                case Condition.TriggerDialogArcade:
                    //触发电玩店对话
                    result = SceneController.Get().GetTriggerByID(6323) && SceneController.Get().GetTriggerByID(6323).GetConnetObjectByID(1) ||
                            SceneController.Get().GetTriggerByID(6323) && SceneController.Get().GetTriggerByID(6323).GetConnetObjectByID(2);
                    if(result)
                    {
                        SceneController.Get().SetTriggerByID(6323, false);
                    }
                    break;
                // Character 1 needs interaction 6324 as well as the report, while character 2
                // needs only the report. On success, SetMoving(false) is called on
                // IOSMoveController before returning.
                case Condition.InteractArcade:
                    if(InputController.Get().Ebutton)
                    {
                        if((SceneController.Get().JudgeInteractiveByID(6324) && SceneController.Get().GetTriggerByID(6324) && SceneController.Get().GetTriggerByID(6324).GetConnetObjectByID(1)) 
                        || (SceneController.Get().GetTriggerByID(6324) && SceneController.Get().GetTriggerByID(6324).GetConnetObjectByID(2)))
                        {
                            IOSMoveController.Get().SetMoving(false);
                            result = true;
                        }
                    }
                    break;
                // Like InteractInspector, each ID counts only while its character has control;
                // interaction 6325 is required only on character 1's side.
                case Condition.InteractTimeRobot:
                    //交互时光机器人
                    if(InputController.Get().Ebutton)
                    {
                        if((SceneController.Get().JudgeInteractiveByID(6325) && SceneController.Get().GetCharacterByID(1).canControl
                        && SceneController.Get().GetTriggerByID(6325) && SceneController.Get().GetTriggerByID(6325).GetConnetObjectByID(1))
                        || (SceneController.Get().GetCharacterByID(2).canControl
                        && SceneController.Get().GetTriggerByID(6325) && SceneController.Get().GetTriggerByID(6325).GetConnetObjectByID(2)))
                        {
                            IOSMoveController.Get().SetMoving(false);
                            result = true;
                        }
                    }
                    break;
                // Only character 1 can use interaction 6326, and only while it has control.
                case Condition.InteractMemoryMachine:
                    //交互记忆机器
                    if(InputController.Get().Ebutton)
                    {
                        if(SceneController.Get().JudgeInteractiveByID(6326) && SceneController.Get().GetCharacterByID(1).canControl
                        && SceneController.Get().GetTriggerByID(6326) && SceneController.Get().GetTriggerByID(6326).GetConnetObjectByID(1))
                        {
                            result = true;
                        }
                    }
                    break;

                // GetInt returns 0 for a missing key, so a fresh save fails here. This class
                // writes 3, 4, 5, 6, 7 and 0: after BackTheater or ProcessBackTheater writes 5 the
                // check passes, and after EnterNextScene resets the key to 0 it fails again.
                case Condition.CheckABIRescued:
                    int curSavePoint = PlayerPrefs.GetInt("SavePoint");
                    result = curSavePoint >= 5; // ABI被救出来，存档5
                    break;

                case Condition.TriggerDialogTimeRobot:
                    //触发时光机器人对话
                    result = SceneController.Get().GetTriggerByID(6327) && SceneController.Get().GetTriggerByID(6327).GetConnetObjectByID(1) ||
                            SceneController.Get().GetTriggerByID(6327) && SceneController.Get().GetTriggerByID(6327).GetConnetObjectByID(2);
                    if(result)
                    {
                        SceneController.Get().SetTriggerByID(6327, false);
                    }
                    break;

                // Character 2 takes 6407 only while its parent Rigidbody is kinematic, the
                // complement of DDPickUpObject's test for the same item; Napkin2 and Napkin3 do
                // the same for 6408 and 6409.
                case Condition.DDPickUpNapkin1:
                    //捡起餐巾纸1
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded && SceneController.Get().JudgeInteractiveByID(6407) && SceneController.Get().GetTriggerByID(6407)
                        && SceneController.Get().GetTriggerByID(6407).transform.parent.GetComponent<Rigidbody>().isKinematic && SceneController.Get().GetTriggerByID(6407).GetConnetObjectByID(2))
                        {
                            dd.pickUpItemTriggerID = 6407;
                            result = true;
                        }
                    }
                    break;
                case Condition.DDPickUpNapkin2:
                    //捡起餐巾纸2
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded && SceneController.Get().JudgeInteractiveByID(6408) && SceneController.Get().GetTriggerByID(6408)
                        && SceneController.Get().GetTriggerByID(6408).transform.parent.GetComponent<Rigidbody>().isKinematic && SceneController.Get().GetTriggerByID(6408).GetConnetObjectByID(2))
                        {
                            dd.pickUpItemTriggerID = 6408;
                            result = true;
                        }
                    }
                    break;
                case Condition.DDPickUpNapkin3:
                    //捡起餐巾纸3
                    if(InputController.Get().Ebutton)
                    {
                        DD_Character06 dd = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                        if(dd && dd.canControl && dd.isGrounded && SceneController.Get().JudgeInteractiveByID(6409) && SceneController.Get().GetTriggerByID(6409)
                        && SceneController.Get().GetTriggerByID(6409).transform.parent.GetComponent<Rigidbody>().isKinematic && SceneController.Get().GetTriggerByID(6409).GetConnetObjectByID(2))
                        {
                            dd.pickUpItemTriggerID = 6409;
                            result = true;
                        }
                    }
                    break;

                // TriggerDialogRestaurant and TriggerDialogReceipt test and reset the same trigger
                // 6414 with identical code, so they succeed under exactly the same conditions.
                case Condition.TriggerDialogRestaurant:
                    //触发餐厅对话
                    result = SceneController.Get().GetTriggerByID(6414) && SceneController.Get().GetTriggerByID(6414).GetConnetObjectByID(1) ||
                            SceneController.Get().GetTriggerByID(6414) && SceneController.Get().GetTriggerByID(6414).GetConnetObjectByID(2);
                    if(result)
                    {
                        SceneController.Get().SetTriggerByID(6414, false);
                    }
                    break;
                case Condition.TriggerDialogReceipt:
                    //检查餐巾纸
                    result = SceneController.Get().GetTriggerByID(6414) && SceneController.Get().GetTriggerByID(6414).GetConnetObjectByID(1) ||
                            SceneController.Get().GetTriggerByID(6414) && SceneController.Get().GetTriggerByID(6414).GetConnetObjectByID(2);
                    if(result)
                    {
                        SceneController.Get().SetTriggerByID(6414, false);
                    }
                    break;
                // Reads CheckEmpty from the NapkinBoxListener on skeleton animation 6406, the same
                // ID the napkin box interaction cases use.
                case Condition.CheckNapkinBoxEmpty:
                    result = SceneController.Get().GetSkeletonAnimationByID(6406).GetComponent<NapkinBoxListener>().CheckEmpty();
                    break;

                // Succeeds when CheckPipelineComplete returns true for whatever ID character 1
                // last stored; after ABIPickUpPipeline took 18, pipeline 18 is checked, and if
                // another pickup stored a later ID, that ID is passed instead.
                case Condition.TriggerDialogInstallPipeFail:
                    //失败对话触发
                    ABI_Character06 abi4 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    result = abi4.CheckPipelineComplete(abi4.pickUpItemTriggerID);
                    break;
                // One-shot trigger 6208, in the same form as the other dialog triggers.
                case Condition.TriggerElectricJamieGoAway:
                    result = SceneController.Get().GetTriggerByID(6208) && SceneController.Get().GetTriggerByID(6208).GetConnetObjectByID(1) ||
                            SceneController.Get().GetTriggerByID(6208) && SceneController.Get().GetTriggerByID(6208).GetConnetObjectByID(2);
                    if(result)
                    {
                        SceneController.Get().SetTriggerByID(6208, false);
                    }
                    break;

                // A report for ID 1 from 6329 plays "stay2" on skeleton 6328; the trigger is not
                // reset here, so each evaluation while the report lasts calls PlayAnimation again.
                case Condition.TriggerArcadegameTicket:
                    if(SceneController.Get().GetTriggerByID(6329) && SceneController.Get().GetTriggerByID(6329).GetConnetObjectByID(1))
                    {
                        SceneController.Get().PlayAnimation(6328, "stay2", false, true, 1);
                        result = true;
                    }
                    break;
                // Only Jamie's z changes, to 0.1, with x and y kept; jamieTran is already a
                // Transform, so jamieTran.transform is the same object.
                case Condition.JamieFlyToTheaterSeat:
                    Transform jamieTran = SceneController.Get().GetSkeletonAnimationByID(20).transform;
                    Vector3 pos0 = jamieTran.position;
                    pos0.z = 0.1f;
                    jamieTran.transform.position = pos0;
                    result = true;
                    break;

                // Calls OpenHamburg on the UI panel found the same way as in ChefCookNapkin;
                // always succeeds.
                case Condition.OpenHumburg:
                    GameObject.Find("UI Root/UI").transform.Find("Hamburg").GetComponent<UI_Hamburg>().OpenHamburg();
                    result = true;
                    break;

                // Character 1 only, with control, interaction 6604 passing and its trigger
                // reporting ID 1.
                case Condition.InteractCaptainPlayer:
                    if(InputController.Get().Ebutton)
                    {
                        if(SceneController.Get().JudgeInteractiveByID(6604) && SceneController.Get().GetCharacterByID(1).canControl 
                        && SceneController.Get().GetTriggerByID(6604)&& SceneController.Get().GetTriggerByID(6604).GetConnetObjectByID(1))
                        {
                            result = true;
                        }
                    }
                    break;

                // Resets both characters: rotation to identity, track 0 cleared and setup pose
                // restored. Character 1's holdTinyObject is cleared, and character 2 is forced to
                // count as grounded. Character 1 is used through the base Character type, so no
                // cast is needed.
                case Condition.EnterElectricRoomInit:
                    //初始状态
                    Character initCharacter = SceneController.Get().GetCharacterByID(1);
                    initCharacter.transform.rotation = Quaternion.Euler(Vector3.zero);
                    initCharacter.ani.state.ClearTrack(0);
                    initCharacter.ani.skeleton.SetToSetupPose();
                    initCharacter.holdTinyObject = false;

                    DD_Character06 dd_character = SceneController.Get().GetCharacterByID(2) as DD_Character06;
                    dd_character.transform.rotation = Quaternion.Euler(Vector3.zero);
                    dd_character.ani.state.ClearTrack(0);
                    dd_character.ani.skeleton.SetToSetupPose();
                    dd_character.isGrounded = true;
                    result = true;
                    break;

                // Releases what character 1 holds: clears holdTinyObject, resets throwCtrl and
                // destroys the first child of tinyObject. tinyObject must have at least one child,
                // since GetChild(0) throws otherwise, and Destroy takes effect at the end of the
                // frame.
                case Condition.ABIDriveShipOver:
                    ABI_Character06 ABI_Character06 = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
                    ABI_Character06.holdTinyObject = false;
                    UIController.Instance.throwCtrl.ABIPickUp = false;
                    UIController.Instance.throwCtrl.Remove();
                    GameObject.Destroy(ABI_Character06.tinyObject.GetChild(0).gameObject);
                    result = true;
                    break;

                // Resets SavePoint to 0, stores SceneID 7 and loads build index 9. LoadScene in
                // single mode completes on a later frame, so SceneController.Clear still runs in
                // this tick, before the current scene is unloaded.
                case Condition.EnterNextScene:
                    //进入下一个场景(Scene07)
                    PlayerPrefs.SetInt("SavePoint", 0);
                    PlayerPrefs.SetInt("SceneID", 7);
                    UnityEngine.SceneManagement.SceneManager.LoadScene(9);
                    SceneController.Get().Clear();
                    result = true;
                    break;

                // Only re-enables following on Jamie's controller; its target position and state
                // are left unchanged.
                case Condition.JamieCanFollow:
                    Transform Jamie = SceneController.Get().GetSkeletonAnimationByID(20).transform;
                    Jamie.GetComponent<JamieFollowController>().follow = true;
                    result = true;
                    break;
            }

            return result ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
