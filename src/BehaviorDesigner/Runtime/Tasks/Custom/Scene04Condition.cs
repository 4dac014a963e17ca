/*
 * Drives scene-specific checks and one-shot setup steps for a Behavior Designer tree: OnUpdate
 * switches on the serialized condition value and either polls shared scene state or changes it.
 * Polling cases look up numbered triggers, characters 1 and 2 and skeletons through
 * SceneController.Get(), combine them with InputController flags and component flags, and report
 * Success when the situation holds or Failure otherwise. Setup cases move border points, reparent
 * transforms, tune follow distances and write the SavePoint and CompleteScene PlayerPrefs keys,
 * then report Success. Five cases return Running to keep the tree waiting, and some cases work
 * only after another has run, such as InitDownToFloor after InitSky.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    #region Scene04

    /// <summary>
    /// Registers the task under the Custom category of the Behavior Designer task list. Although it
    /// derives from Action, most cases behave as conditions: the tree reads Success or Failure as
    /// the answer.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("whether fit to condition in Scene04")]
    public class Scene04Condition : Action
    {
        /// <summary>
        /// Set per task instance in the tree's inspector; it selects the case OnUpdate runs, so one
        /// class serves every node that uses it.
        /// </summary>
        public Condition condition;

        /// <summary>
        /// Only ClimbLadder has an explicit value, so members take consecutive integers from 0 in
        /// declaration order; inserting or removing a member shifts the number of every member
        /// after it wherever that number has been stored.
        /// </summary>
        public enum Condition
        {
            ClimbLadder = 0,
            OnTheLadder,
            OnTheUpField,
            OnTheDownField,
            EnterPart2,
            EnterPart2_1,
            InteractWithInjuredrobot,
            InjuredrobotRescued,
            InjuredrobotScared,
            InjuredrobotKilled,
            SurveyInjuredrobot,
            ElevatorDown_1,
            ElevatorDown_2,
            ElevatorDown_3,
            ElevatorDown_4,
            InteractWithElevator,
            DDJumpOnElevator,
            InteractWithInjuredrobotLater,
            GoBackSaveDD,
            EnterPart3,
            EnterPart3_1,
            EnterPart3_2,
            JamieHideBehindDD,
            JamiePrepareToRun,
            PickUpTurtle,
            HitTurtle,
            HitCharacter,
            RestartPart3,
            RestartPart3_2,
            AttackPart2,
            AttackPart3,
            EnterPart4,
            EnterPart4_1,
            TalkIdiotrobot1,
            TalkIdiotrobot2,
            TalkIdiotrobot3,
            TalkIdiotrobot4,
            TalkIdiotrobot5,
            PressMicButton,
            FleeDown,
            FleeDown2,
            PressGarbageButton,
            PickUpGarbage,
            PutDownGarbage,
            PutDownWell,
            EnterPart2_2,
            EnterPart3_3,
            EnterPart3_4,
            EnterPart4_2,
            EnterPart4_3,
            EnterPart5,
            EnterPart5_1,
            EnterPart5_2,
            EnterPart5_3,
            ABIOpenGate,
            DeadlockQTE,
            QTEStart,
            QTEComplete,
            QTESuccess,
            EnterGarbagePath,
            ResetQTE,
            DDRescueABI,
            ResetGarbagePath,
            ShowUI,
            EnterPart2_3,
            SurveyTurtleFoot,
            TriggerJamieDialogue,
            InitSky,
            InitDownToFloor,
            DDHoldObject,
            TurtleBroken,
            DDggAnimation,
            TriggerJump,
            CantGoLeftTips,
            DontOpenMic,
            JamieSceneTips,
            JudgePutDownWellField1,
            PickUpWell,
            JudgePutDownWellField2,
            JudgePutDownWellField3,
            canPutDownWellWell,
            InteractLiftButton,
            JamieStopOnDDHead,
            TriggerGoThroughGarbage,
            StartGoThroughGarbage,
            CompleteThroughGarbage,
            CantGoBackGarbage,
            WhetherTimeout,
            PipeSuck,
            EnterPart6,
            EnterPart6_1,
            EnterPart6_2,
            Part6Ani_1,
            Part6CompleteAni_1,
            Part6Ani_2,
            Part6CompleteAni_2,
            HitCharacter_2,
            RestartPart6,
            RestartPart6_1,
            ChangeToPart6Part2,
            CollectorBeHit,
            ChangeToPeriod1,
            ThrowGarbage,
            ChangeCollectorState,
            FinalDialogue,
            FindElevator,
            StartDropDirt,
            WaitGarbageFall,
            EndingInit,
            StopMove,
            ABIandDDMove,
            JumpToMainScene,
            ToBeSoon,
            HitCharacter_2_2,
            RestartPart6_2,
            ResetGarbagePath2,
        }

        /// <summary>
        /// Runs the chosen case once per tick. Behavior Designer keeps calling OnUpdate while it
        /// returns Running and ends the task on Success or Failure, so polling cases simply fail
        /// until their situation appears and the tree decides whether to evaluate them again.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            // Result for the return at the end; every case that does not return directly either
            // sets it or leaves it false when its test fails.
            bool t = false;

            switch (condition)
            {
                // Trigger 4 is tested first so a missing trigger short-circuits to Failure.
                // Because && binds tighter than ||, the inner test reads: character 1 is inside
                // and grounded, or character 2 is inside and grounded; either one is enough.
                case Condition.EnterPart2:
                    if (SceneController.Get().GetTriggerByID(4) &&
                        (SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded ||
                        SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).isGrounded))
                    {


                        // Both characters get the same treatment, SetTarget(null) followed by
                        // StopFollow, so neither carries a follow target into the next part.
                        FollowObject fo = SceneController.Get().GetCharacterByID(1).follow;
                        fo.SetTarget(null);
                        fo.StopFollow();

                        fo = SceneController.Get().GetCharacterByID(2).follow;
                        fo.SetTarget(null);
                        fo.StopFollow();

                        t = true;
                    }
                    break;
                // Narrows the play area to x 49.5..112 by moving the two border points, calls
                // IOSMoveController.SetMoving(false) and halts both characters before re-linking
                // who follows whom.
                case Condition.EnterPart2_1:
                    {
                        GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(49.5f, 0, 0);
                        GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(112, 0, 0);
                        IOSMoveController.Get().SetMoving(false);

                        Character cha1 = SceneController.Get().GetCharacterByID(1);
                        cha1.SetMove(false);
                        Character cha2 = SceneController.Get().GetCharacterByID(2);
                        cha2.SetMove(false);
                        // The character that is not currently controlled follows the controlled
                        // one. Example: with the current character's globalID 1, character 2
                        // follows character 1's animation; any other id makes character 1 follow
                        // character 2.
                        if (SceneController.Get().curCharacter.ani.globalID == 1)
                        {
                            cha2.follow.SetTarget(cha1.ani);
                        }
                        else
                        {
                            cha1.follow.SetTarget(cha2.ani);
                        }

                        // Stores save point 3 and flushes PlayerPrefs at once; later setup cases
                        // store 4, 5, 6 and 7 the same way as the scene advances.
                        PlayerPrefs.SetInt("SavePoint", 3);
                        PlayerPrefs.Save();

                        t = true;
                    } break;
                // Applies the same 49.5..112 borders as EnterPart2_1 without touching the
                // characters, and shows the character-change control and the settings control; the
                // two cases must keep equal border values or the area differs depending on which
                // one ran.
                case Condition.EnterPart2_2:
                    {
                        GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(49.5f, 0, 0);
                        GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(112, 0, 0);
                        UIController.Instance.changeCha.Visible(true);
                        UIController.Instance.settingControl.gameObject.SetActive(true);
                        IOSMoveController.Get().SetMoving(false);

                        t = true;
                    } break;
                // Moves the target transform of the JamieFollowController on skeleton 20 to (59,
                // 4.6, -0.14) and sets its follow flag; z -0.14 is the value the other Jamie
                // target assignments here use as well.
                case Condition.EnterPart2_3:
                    {
                        JamieFollowController jfc = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                        jfc.JamieTarget.position = new Vector3(59, 4.6f, -0.14f);
                        jfc.follow = true;

                        t = true;
                    } break;
                // Needs an E press on this tick plus trigger 5 containing a character that is both
                // grounded and controllable; the same shape, with other trigger numbers, is used
                // by SurveyInjuredrobot, InteractWithElevator, InteractWithInjuredrobotLater and
                // several later cases.
                case Condition.InteractWithInjuredrobot://在垃圾车旁边按E触发对话 - 靠玩家
                    if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(5) &&
                        (SceneController.Get().GetTriggerByID(5).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded && SceneController.Get().GetCharacterByID(1).canControl ||
                        SceneController.Get().GetTriggerByID(5).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).isGrounded && SceneController.Get().GetCharacterByID(2).canControl))
                        t = true;
                    break;
                // Reads the rescued flag from the InjuredRobot listener on skeleton 3; no trigger
                // or input is involved, so the result is whatever that listener last set.
                case Condition.InjuredrobotRescued:
                    t = SceneController.Get().GetSkeletonAnimationByID(3).GetComponent<InjuredRobot_AnimationStateListener>().rescued;
                    break;
                // Succeeds as soon as either character is in trigger 6, with no grounded, control
                // or input check; InjuredrobotKilled below does the same for trigger 7.
                case Condition.InjuredrobotScared:
                    if (SceneController.Get().GetTriggerByID(6) && (SceneController.Get().GetTriggerByID(6).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(6).GetConnetObjectByID(2)))
                        t = true;
                    break;
                case Condition.InjuredrobotKilled:
                    if (SceneController.Get().GetTriggerByID(7) && (SceneController.Get().GetTriggerByID(7).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(7).GetConnetObjectByID(2)))
                        t = true;
                    break;
                // Same E-press, grounded and controllable test as InteractWithInjuredrobot, on
                // trigger 8.
                case Condition.SurveyInjuredrobot:
                    if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(8) &&
                        (SceneController.Get().GetTriggerByID(8).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded && SceneController.Get().GetCharacterByID(1).canControl ||
                        SceneController.Get().GetTriggerByID(8).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).isGrounded && SceneController.Get().GetCharacterByID(2).canControl))
                        t = true;
                    break;
                // Only character 2 counts here. On success its follow target is cleared as a side
                // effect, so this check changes state the first time it passes.
                case Condition.ElevatorDown_1:
                    if (SceneController.Get().GetTriggerByID(9) && SceneController.Get().GetTriggerByID(9).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).isGrounded)
                    {
                        SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                        t = true;
                    }
                    break;
                // Same E-press, grounded and controllable test on trigger 10.
                case Condition.InteractWithElevator://按E按钮开电梯 - 靠玩家
                    if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(10) &&
                        (SceneController.Get().GetTriggerByID(10).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded && SceneController.Get().GetCharacterByID(1).canControl ||
                        SceneController.Get().GetTriggerByID(10).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).isGrounded && SceneController.Get().GetCharacterByID(2).canControl))
                        t = true;
                    break;
                // Uses the jump flag rather than E, and only character 2 in trigger 11 qualifies;
                // character 1 inside the trigger never satisfies it.
                case Condition.DDJumpOnElevator://门一打开，DD跳上电梯
                    if (InputController.Get().jump && SceneController.Get().GetTriggerByID(11) && SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).isGrounded && SceneController.Get().GetCharacterByID(2).canControl)
                        t = true;
                    break;
                // Trigger 13 with the same E-press, grounded and controllable test as the earlier
                // interaction cases.
                case Condition.InteractWithInjuredrobotLater:
                    if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(13) &&
                        (SceneController.Get().GetTriggerByID(13).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded && SceneController.Get().GetCharacterByID(1).canControl ||
                        SceneController.Get().GetTriggerByID(13).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).isGrounded && SceneController.Get().GetCharacterByID(2).canControl))
                        t = true;
                    break;
                // Only character 1 qualifies, grounded and controllable inside trigger 14; on
                // success IOSMoveController movement is switched off.
                case Condition.GoBackSaveDD://往左边走，走进保存点DD的范围
                    if (SceneController.Get().GetTriggerByID(14) && SceneController.Get().GetTriggerByID(14).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded && SceneController.Get().GetCharacterByID(1).canControl)
                    {
                        IOSMoveController.Get().SetMoving(false);
                        t = true;
                    }
                    break;
                // EnterPart3 waits for character 2 in trigger 12 and EnterPart3_1 for character 1
                // in trigger 15; neither checks grounding, control or input.
                case Condition.EnterPart3:
                    if (SceneController.Get().GetTriggerByID(12) && SceneController.Get().GetTriggerByID(12).GetConnetObjectByID(2))
                        t = true;
                    break;
                case Condition.EnterPart3_1:
                    if (SceneController.Get().GetTriggerByID(15) && SceneController.Get().GetTriggerByID(15).GetConnetObjectByID(1))
                        t = true;
                    break;
                // Moves the play area to x 157.8..260 and places skeleton 5 at (159.5, 0.201, 0).
                case Condition.EnterPart3_2:
                    {
                        GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(157.8f, 0, 0);
                        GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(260, 0, 0);

                        SceneController.Get().GetSkeletonAnimationByID(5).transform.position = new Vector3(159.5f, 0.201f, 0);
                        // The as-cast yields null for any other type, so character 2 must be a
                        // DD_Character04 for canFollow to be set. Reparenting under Instances
                        // means character 2 no longer inherits the transform of its former parent.
                        DD_Character04 dd = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                        dd.transform.SetParent(GameObject.Find("Instances").transform);
                        dd.canFollow = true;

                        // Save point 4 is set before the character change and voice flag but only
                        // flushed by the Save call after them.
                        PlayerPrefs.SetInt("SavePoint", 4);

                        UIController.Instance.changeCha.ChangeCharacterImmediately(false);
                        (SceneController.Get().GetCharacterByID(1) as ABI_Character04).abijumpVoice = true;
                        PlayerPrefs.Save();

                        t = true;
                    } break;
                // Repeats the borders, skeleton 5 placement and immediate character change of
                // EnterPart3_2 without reparenting, save point or voice flag; both cases must stay
                // in step on these values.
                case Condition.EnterPart3_3:
                    GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(157.8f, 0, 0);
                    GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(260, 0, 0);
                    SceneController.Get().GetSkeletonAnimationByID(5).transform.position = new Vector3(159.5f, 0.201f, 0);
                    UIController.Instance.changeCha.ChangeCharacterImmediately(false);
                    t = true;
                    break;
                // Makes character 2 current by assigning SceneController.curCharacter directly
                // rather than through the UI character change, then resets flyToDDHeadPercent to
                // 0, moves the Jamie target to (161.4, 1.8) and turns following on.
                case Condition.EnterPart3_4:
                    SceneController.Get().curCharacter = SceneController.Get().GetCharacterByID(2);
                    JamieFollowController jfc1 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jfc1.flyToDDHeadPercent = 0;
                    jfc1.JamieTarget.position = new Vector3(161.4f, 1.8f, -0.14f);
                    jfc1.follow = true;
                    t = true;
                    break;
                // Pushes skeleton 20 to z 0.01 while keeping its x and y, and tilts it -35 degrees
                // about z.
                case Condition.JamieHideBehindDD://躲在门板后
                    Transform jamie = SceneController.Get().GetSkeletonAnimationByID(20).transform;
                    jamie.position = new Vector3(jamie.position.x, jamie.position.y, 0.01f);
                    jamie.rotation = Quaternion.Euler(0, 0, -35);
                    t = true;
                    break;
                // Restores rotation with Quaternion.identity and puts the JamieFollowController
                // into following in the Move state; the z of 0.01 set by JamieHideBehindDD is not
                // changed here.
                case Condition.JamiePrepareToRun://从门板后出来，跟随DD跑
                    SceneController.Get().GetSkeletonAnimationByID(20).transform.rotation = Quaternion.identity;
                    SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().follow = true;
                    SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().m_CurState = JamieFollowController.State.Move;
                    t = true;
                    break;
                // Character 1 is tried first; only when it does not qualify is character 2
                // checked, and only character 2's success records 17 in pickUpItemTriggerID.
                // Example: both inside, grounded and controllable gives success through character
                // 1 and leaves pickUpItemTriggerID unchanged.
                case Condition.PickUpTurtle:
                    if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(17))
                    {
                        if (SceneController.Get().GetTriggerByID(17).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded && SceneController.Get().GetCharacterByID(1).canControl)
                            t = true;
                        else
                        {
                            DD_Character04 dd = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                            if (SceneController.Get().GetTriggerByID(17).GetConnetObjectByID(2) && dd.isGrounded && dd.canControl)
                            {
                                dd.pickUpItemTriggerID = 17;
                                t = true;
                            }
                        }
                    } break;
                // Asks the Collector_Controller on skeleton 5 whether the turtle was hit; on a hit
                // the DeadTurtle listener on skeleton 6 changes stage using the collector's
                // bigBullet value, and the collector's hitTurtle flag is set back to false before
                // success.
                case Condition.HitTurtle:
                    {
                        Collector_Controller cc = SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>();
                        if (cc.HitTurtle())
                        {
                            SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<DeadTurtle_AnimationStateListener>().ChangeStage(cc.bigBullet);
                            cc.hitTurtle = false;
                            t = true;
                        }
                    }
                    break;
                // Reports the broken flag of the DeadTurtle listener on skeleton 6 as it stands.
                case Condition.TurtleBroken:
                    t = SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<DeadTurtle_AnimationStateListener>().broken;
                    break;
                // While character 2 holds a tiny object any pending hit is discarded by clearing
                // hitCharacter and the case fails; otherwise the flag is reported without being
                // cleared, so it stays set until other code resets it.
                case Condition.HitCharacter:
                    if (SceneController.Get().GetCharacterByID(2).holdTinyObject)
                        SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().hitCharacter = false;
                    else
                        t = SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().hitCharacter;
                    break;
                // Rebuilds the collector and turtle setup: skeleton 6 goes back to (159, 0.201,
                // -0.12), unrotated and active, both controllers run ResetParam, the collector
                // loops collector_upstay and the turtle plays turtle_stage1 without looping.
                case Condition.RestartPart3:
                    {
                        SkeletonAnimation sa = SceneController.Get().GetSkeletonAnimationByID(6);
                        sa.transform.position = new Vector3(159, 0.201f, -0.12f);
                        sa.transform.rotation = Quaternion.identity;
                        sa.gameObject.SetActive(true);

                        SceneController.Get().PlayAnimation(5, "collector_upstay", true, true);
                        SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().ResetParam();
                        SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<DeadTurtle_AnimationStateListener>().ResetParam();
                        SceneController.Get().PlayAnimation(6, "turtle_stage1", false, true, 1);

                        // Re-enables interactive field 205 and points the camera at the child
                        // named target under character 2, which must exist under that name; then
                        // the Part3Point camera controller is disabled.
                        SceneController.Get().SetInteractiveFieldByID(205, true);
                        Camera.main.GetComponent<CameraController>().SetTarget(SceneController.Get().GetCharacterByID(2).transform.Find("target"));

                        GameObject.Find("Scene_04/DynamicObjects/Points/Part3Point").GetComponent<CameraPointController>().enabled = false;
                        // Returns the left obstacle to (155.6, 5, 0); the next line clears
                        // holdTurtle on character 2 through a DD_Character04 cast.
                        GameObject.Find("Scene_04/Obstacles/Part3/LeftObstacle").transform.position = new Vector3(155.6f, 5.0f, 0);
                        (SceneController.Get().GetCharacterByID(2) as DD_Character04).holdTurtle = false;

                        // Movement parameters are reset, and collector_laser_loop is stopped only
                        // when AudioController reports it playing.
                        IOSMoveController.Get().ResetMoveParam();
                        if (AudioController.IsPlaying("collector_laser_loop"))
                        {
                            AudioController.Stop("collector_laser_loop");
                        }
                        t = true;
                    }
                    break;
                // Re-arms the collector's attack and keeps the camera from moving left;
                // EnterPart4_1 later passes false to lift that limit and clears attack.
                case Condition.RestartPart3_2:
                    SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().attack = true;
                    Camera.main.GetComponent<CameraController>().SetCameraDontGoLeft(true);
                    t = true;
                    break;
                // When either character is in trigger 18 the collector moves to period 1, then the
                // trigger's contacts are removed and SetTriggerByID(18, false) is called, in that
                // order; AttackPart3 does the same with trigger 33 and period 2.
                case Condition.AttackPart2://靠玩家
                    if (SceneController.Get().GetTriggerByID(18))
                    {
                        if (SceneController.Get().GetTriggerByID(18).GetConnetObjectByID(1) || (SceneController.Get().GetTriggerByID(18).GetConnetObjectByID(2)))
                        {
                            SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().ChangePeriod(1);
                            SceneController.Get().GetTriggerByID(18).RemoveConnetObjectAll();
                            SceneController.Get().SetTriggerByID(18, false);
                            t = true;
                        }
                    }
                    break;
                case Condition.AttackPart3:
                    if (SceneController.Get().GetTriggerByID(33))
                    {
                        if (SceneController.Get().GetTriggerByID(33).GetConnetObjectByID(1) || (SceneController.Get().GetTriggerByID(33).GetConnetObjectByID(2)))
                        {
                            SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().ChangePeriod(2);
                            SceneController.Get().GetTriggerByID(33).RemoveConnetObjectAll();
                            SceneController.Get().SetTriggerByID(33, false);
                            t = true;
                        }
                    }
                    break;
                // On contact with trigger 16 the Lazer(Clone) object, which GameObject.Find
                // locates only while it is active, is marked cannotBreak, both follow targets are
                // cleared and IOSMoveController movement stops.
                case Condition.EnterPart4:
                    if (SceneController.Get().GetTriggerByID(16))
                        if (SceneController.Get().GetTriggerByID(16).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(16).GetConnetObjectByID(2))
                        {
                            GameObject.Find("Scene_04/Effect/Lazer(Clone)").GetComponent<LazerController>().cannotBreak = true;
                            SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                            SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                            IOSMoveController.Get().SetMoving(false);
                            t = true;
                        }
                    break;
                // Moves the play area to x -4.7..46.4 and retunes both followers. Each
                // FollowObject gets its four distance fields first and SetFollowDistance
                // afterwards, the order every case here keeps; character 2's stopDistanceMin is
                // 2.5 against character 1's 2.
                case Condition.EnterPart4_1:
                    {
                        GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(-4.7f, 0, 0);
                        GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(46.4f, 0, 0);
                        Character cha1 = SceneController.Get().GetCharacterByID(1);
                        cha1.follow.followDistanceMin = 4;
                        cha1.follow.followDistanceMax = 6;
                        cha1.follow.stopDistanceMin = 2;
                        cha1.follow.stopDistanceMax = 4;
                        cha1.follow.SetFollowDistance();
                        Character cha2 = SceneController.Get().GetCharacterByID(2);
                        cha2.follow.followDistanceMin = 4;
                        cha2.follow.followDistanceMax = 6;
                        cha2.follow.stopDistanceMin = 2.5f;
                        cha2.follow.stopDistanceMax = 4;
                        cha2.follow.SetFollowDistance();
                        // Allows character 2 to flip again.
                        cha2.lockFlip = false;

                        // Lifts the left limit set by RestartPart3_2 and re-links following by the
                        // current character as in EnterPart2_1: with current globalID 2, character
                        // 1 follows it.
                        Camera.main.GetComponent<CameraController>().SetCameraDontGoLeft(false);
                        if (SceneController.Get().curCharacter.ani.globalID == 1)
                        {
                            SceneController.Get().GetCharacterByID(2).follow.SetTarget(SceneController.Get().curCharacter.ani);
                        }
                        else
                        {
                            SceneController.Get().GetCharacterByID(1).follow.SetTarget(SceneController.Get().curCharacter.ani);
                        }

                        // Turns the collector's attack off and writes save point 5, flushed on the
                        // next line but one.
                        SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().attack = false;
                        PlayerPrefs.SetInt("SavePoint", 5);

                        PlayerPrefs.Save();
                        t = true;
                    }
                    break;
                // Same borders as EnterPart4_1 and the UI controls made visible; unlike
                // EnterPart2_2 it leaves IOSMoveController alone.
                case Condition.EnterPart4_2:
                    {
                        GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(-4.7f, 0, 0);
                        GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(46.4f, 0, 0);
                        UIController.Instance.changeCha.Visible(true);
                        UIController.Instance.settingControl.gameObject.SetActive(true);
                        t = true;
                    } break;
                // Moves the Jamie target to (40, -55.71, -0.14), enables following in the Idle
                // state, and gives character 1 the scared idle and run walk animations; idleState
                // needs at least one entry for index 0.
                case Condition.EnterPart4_3:
                    {
                        JamieFollowController jfc = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                        jfc.JamieTarget.position = new Vector3(40, -55.71f, -0.14f);
                        jfc.follow = true;
                        jfc.m_CurState = JamieFollowController.State.Idle;
                        Character taCha = SceneController.Get().GetCharacterByID(1);
                        taCha.idleState[0] = "ABI_stay_scared";
                        taCha.walkState = "ABI_run";
                        t = true;
                    } break;
                // Unlike the interaction cases, only the character currently in control counts and
                // no key or control flag is needed. Example: character 1 grounded in trigger 20
                // while character 2 is current gives false. Cases 2 to 5 repeat this for triggers
                // 21 to 24.
                case Condition.TalkIdiotrobot1:
                    t = SceneController.Get().GetTriggerByID(20) !=null && (SceneController.Get().GetTriggerByID(20).GetConnetObjectByID(1) && SceneController.Get().curCharacter.ani.globalID==1 && SceneController.Get().GetCharacterByID(1).isGrounded ||
                        SceneController.Get().GetTriggerByID(20).GetConnetObjectByID(2) && SceneController.Get().curCharacter.ani.globalID == 2 && SceneController.Get().GetCharacterByID(2).isGrounded);
                    break;
                case Condition.TalkIdiotrobot2:
                    t = SceneController.Get().GetTriggerByID(21) !=null && (SceneController.Get().GetTriggerByID(21).GetConnetObjectByID(1) && SceneController.Get().curCharacter.ani.globalID == 1 && SceneController.Get().GetCharacterByID(1).isGrounded ||
                        SceneController.Get().GetTriggerByID(21).GetConnetObjectByID(2) && SceneController.Get().curCharacter.ani.globalID == 2 && SceneController.Get().GetCharacterByID(2).isGrounded);
                    break;
                case Condition.TalkIdiotrobot3:
                    t = SceneController.Get().GetTriggerByID(22) != null && (SceneController.Get().GetTriggerByID(22).GetConnetObjectByID(1) && SceneController.Get().curCharacter.ani.globalID == 1 && SceneController.Get().GetCharacterByID(1).isGrounded ||
                        SceneController.Get().GetTriggerByID(22).GetConnetObjectByID(2) && SceneController.Get().curCharacter.ani.globalID == 2 && SceneController.Get().GetCharacterByID(2).isGrounded);
                    break;
                case Condition.TalkIdiotrobot4:
                    t = SceneController.Get().GetTriggerByID(23) != null && (SceneController.Get().GetTriggerByID(23).GetConnetObjectByID(1) && SceneController.Get().curCharacter.ani.globalID == 1 && SceneController.Get().GetCharacterByID(1).isGrounded ||
                        SceneController.Get().GetTriggerByID(23).GetConnetObjectByID(2) && SceneController.Get().curCharacter.ani.globalID == 2 && SceneController.Get().GetCharacterByID(2).isGrounded);
                    break;
                case Condition.TalkIdiotrobot5:
                    t = SceneController.Get().GetTriggerByID(24) != null && (SceneController.Get().GetTriggerByID(24).GetConnetObjectByID(1) && SceneController.Get().curCharacter.ani.globalID == 1 && SceneController.Get().GetCharacterByID(1).isGrounded ||
                        SceneController.Get().GetTriggerByID(24).GetConnetObjectByID(2) && SceneController.Get().curCharacter.ani.globalID == 2 && SceneController.Get().GetCharacterByID(2).isGrounded);
                    break;
                // With an E press inside trigger 25 by a grounded, controllable character, the
                // CameraTrack is given a new curve with the points (10.5, -65.6) and (17, -54.2)
                // before success.
                case Condition.PressMicButton:
                    if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(25))
                    {
                        if (SceneController.Get().GetTriggerByID(25).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded ||
                            SceneController.Get().GetTriggerByID(25).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                        {
                            Camera.main.GetComponent<CameraTrack>().SetCurve(new Vector2(10.5f, -65.6f), new Vector2(17, -54.2f));
                            t = true;
                        }
                    }
                    break;
                // No key is needed; a grounded, controllable character in trigger 19 clears both
                // follow targets.
                case Condition.FleeDown:
                    if (SceneController.Get().GetTriggerByID(19))
                    {
                        if (SceneController.Get().GetTriggerByID(19).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded ||
                            SceneController.Get().GetTriggerByID(19).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                        {
                            SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                            SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                            t = true;
                        }
                    }
                    break;
                // Switches CameraTrack off and moves the CameraController's own right border to x
                // 61, separate from the scene border objects moved by other cases.
                case Condition.FleeDown2:
                    {
                        Camera.main.GetComponent<CameraTrack>().enabled = false;
                        Camera.main.GetComponent<CameraController>().rightBorder.position = new Vector3(61, 0, 0);
                        t = true;
                    }
                    break;
                // Adds JudgeInteractiveByID for field 207 to the usual E-press test on trigger 26;
                // the interactive check sits before the trigger lookup, so the trigger is not
                // fetched when it fails.
                case Condition.PressGarbageButton:
                    t = InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(new int[] { 207 }) && SceneController.Get().GetTriggerByID(26) &&
                        (SceneController.Get().GetTriggerByID(26).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded ||
                            SceneController.Get().GetTriggerByID(26).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded);
                    break;
                // Only character 2 can satisfy this: it must be controllable, grounded, inside
                // trigger 29, field 208 must pass JudgeInteractiveByID, and the trigger's
                // Well_Controller must allow canPickup.
                case Condition.PickUpWell:
                    if (InputController.Get().Ebutton)
                    {
                        DD_Character04 dd = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                        if (dd.canControl && dd.isGrounded && SceneController.Get().JudgeInteractiveByID(new int[] { 208 }) && SceneController.Get().GetTriggerByID(29) && SceneController.Get().GetTriggerByID(29).GetConnetObjectByID(2) && SceneController.Get().GetTriggerByID(29).GetComponent<Well_Controller>().canPickup)
                        {
                            // Records 29 as the held item's source, which PutDownWell later
                            // requires, then clears the garbage box listener's wellCover and
                            // disables the WellObstacle collider.
                            dd.pickUpItemTriggerID = 29;

                            SceneController.Get().GetSkeletonAnimationByID(15).GetComponent<GarbageBox_AnimationStateListener>().wellCover = false;
                            GameObject.Find("Scene_04/Obstacles/Part4/WellObstacle").GetComponent<BoxCollider>().enabled = false;

                            // Clears the E flag so later reads of Ebutton see false until the
                            // input controller sets it again, keeping one press from also
                            // satisfying another E-driven case.
                            InputController.Get().Ebutton = false;

                            t = true;
                        }
                    }
                    break;
                // Character 2 inside trigger 30 with field 209 interactive; pickUpItemTriggerID
                // becomes 30 and the E press is consumed as in PickUpWell.
                case Condition.PickUpGarbage:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(new int[] { 209 }) && SceneController.Get().GetTriggerByID(30) && SceneController.Get().GetTriggerByID(30).GetConnetObjectByID(2))
                    {
                        DD_Character04 dd = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                        if (dd.canControl && dd.isGrounded)
                        {
                            dd.pickUpItemTriggerID = 30;
                            InputController.Get().Ebutton = false;
                            t = true;
                        }
                    }
                    break;
                // Uses the T flag. The source check ties the drop to the pick-up: an object picked
                // up at trigger 29 fails here even inside trigger 30, and PutDownWell is the
                // mirror image for 29.
                case Condition.PutDownGarbage:
                    if (InputController.Get().Tbutton && SceneController.Get().GetTriggerByID(30) && SceneController.Get().GetTriggerByID(30).GetConnetObjectByID(2))
                    {
                        DD_Character04 dd = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                        if (dd.canControl && dd.isGrounded && dd.holdTinyObject && dd.pickUpItemTriggerID == 30)
                            t = true;
                    }
                    break;
                case Condition.PutDownWell:
                    if (InputController.Get().Tbutton && SceneController.Get().GetTriggerByID(29) && SceneController.Get().GetTriggerByID(29).GetConnetObjectByID(2))
                    {
                        DD_Character04 dd = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                        if (dd.canControl && dd.isGrounded && dd.holdTinyObject && dd.pickUpItemTriggerID == 29)
                            t = true;
                    }
                    break;
                // Fails until the Lift0402 listener on skeleton 28 reports completeAni.
                case Condition.EnterPart5:
                    if (SceneController.Get().GetSkeletonAnimationByID(28).GetComponent<Lift0402_AnimationStateListener>().completeAni)
                        t = true;
                    break;
                // Moves the play area to x 96..170, turns CameraTrack off and gathers characters 1
                // and 2, skeleton 5 and skeleton 20 under the Instances object.
                case Condition.EnterPart5_1:
                    {
                        GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(96, 0, 0);
                        GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(170, 0, 0);

                        Camera.main.GetComponent<CameraTrack>().enabled = false;

                        Transform instance = GameObject.Find("Instances").transform;
                        // Both characters lose any rotation after reparenting; skeleton 5 keeps
                        // its rotation but is placed at (100.5, -93.439), the two-argument Vector3
                        // giving z 0.
                        Transform tempTransform = SceneController.Get().GetCharacterByID(1).transform;
                        tempTransform.SetParent(instance);
                        tempTransform.rotation = Quaternion.identity;

                        tempTransform = SceneController.Get().GetCharacterByID(2).transform;
                        tempTransform.SetParent(instance);
                        tempTransform.rotation = Quaternion.identity;

                        tempTransform = SceneController.Get().GetSkeletonAnimationByID(5).transform;
                        tempTransform.SetParent(instance);
                        tempTransform.position = new Vector3(100.5f, -93.439f);

                        // The Jamie controller stops following, resets flyToDDHeadPercent and
                        // switches to the Animator state; its own position and its target are both
                        // set to (106.32, -93.7, -0.05).
                        JamieFollowController jfc = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                        jfc.transform.SetParent(instance);
                        jfc.transform.position = new Vector3(106.32f, -93.7f, -0.05f);
                        jfc.follow = false;
                        jfc.flyToDDHeadPercent = 0;
                        jfc.m_CurState = JamieFollowController.State.Animator;
                        jfc.JamieTarget.position = new Vector3(106.32f, -93.7f, -0.05f);

                        // Character 1 gets the scared idle and run walk, both characters have
                        // lockRotation cleared, and character 2 walks with DD_run and loses its
                        // follow target.
                        Character cha1 = SceneController.Get().GetCharacterByID(1);
                        cha1.idleState[0] = "ABI_stay_scared";
                        cha1.walkState = "ABI_run";
                        cha1.lockRotation = false;

                        Character cha2 = SceneController.Get().GetCharacterByID(2);
                        cha2.lockRotation = false;
                        cha2.walkState = "DD_run";
                        cha2.follow.SetTarget(null);

                        // Save point 6 is written before the character change and flushed after
                        // it; this is the one call in the class that passes true to
                        // ChangeCharacterImmediately.
                        PlayerPrefs.SetInt("SavePoint", 6);

                        UIController.Instance.changeCha.ChangeCharacterImmediately(true);
                        PlayerPrefs.Save();

                        t = true;
                    }
                    break;
                // Repeats the skeleton 5 position, borders and CameraTrack shutdown of
                // EnterPart5_1 and shows the UI controls; characters and skeleton 20 are left
                // where they are.
                case Condition.EnterPart5_2:
                    SceneController.Get().GetSkeletonAnimationByID(5).transform.position = new Vector3(100.5f, -93.439f);

                    GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(96, 0, 0);
                    GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(170, 0, 0);

                    Camera.main.GetComponent<CameraTrack>().enabled = false;

                    UIController.Instance.changeCha.Visible(true);
                    UIController.Instance.settingControl.gameObject.SetActive(true);

                    t = true;
                    break;
                // Reapplies the Jamie controller state and target and the animation names of
                // EnterPart5_1 without reparenting anything.
                case Condition.EnterPart5_3:
                    {
                        JamieFollowController jfc = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                        jfc.flyToDDHeadPercent = 0;
                        jfc.m_CurState = JamieFollowController.State.Animator;
                        jfc.JamieTarget.position = new Vector3(106.32f, -93.7f, -0.05f);
                        SceneController.Get().GetCharacterByID(1).idleState[0] = "ABI_stay_scared";
                        SceneController.Get().GetCharacterByID(1).walkState = "ABI_run";
                        SceneController.Get().GetCharacterByID(2).walkState = "DD_run";
                        t = true;
                    }
                    break;
                // Only character 1 inside trigger 60, grounded and controllable, with an E press,
                // satisfies this; character 2 never does.
                case Condition.ABIOpenGate:
                    t = InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(60) && SceneController.Get().GetTriggerByID(60).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl &&
                            SceneController.Get().GetCharacterByID(1).isGrounded;
                    break;
                // Shows the TouchScreen child of UI Root/UI. Transform.Find also returns inactive
                // children, which GameObject.Find would miss, so the screen may be off before this
                // runs; its scale is reset to one and its icon shown before the QTE starts.
                case Condition.DeadlockQTE:
                    {
                        GameObject touchScreen = GameObject.Find("UI Root/UI").transform.Find("TouchScreen").gameObject;
                        touchScreen.transform.localScale = Vector3.one;
                        touchScreen.SetActive(true);
                        touchScreen.GetComponent<UI_TouchScreenController>().icon.SetActive(true);

                        // ResetToBeginning before PlayForward restarts the fade from alpha 0 even
                        // if the tween already played.
                        TweenAlpha ta = touchScreen.GetComponent<TweenAlpha>();
                        ta.from = 0;
                        ta.to = 1;
                        ta.ResetToBeginning();
                        ta.PlayForward();

                        UI_TouchScreenController.Get().StartQte();

                        t = true;
                    }
                    break;
                // Succeeds while a touch-screen controller exists and its QTE has not completed;
                // once QTEComplete() is true, or when Get() returns nothing, it fails.
                case Condition.QTEStart:
                    if (UI_TouchScreenController.Get())
                        t = !UI_TouchScreenController.Get().QTEComplete();
                    break;
                // Keeps the tree waiting with Running until the QTE completes, then closes the UI
                // and succeeds; UI_TouchScreenController.Get() has to return a controller here.
                case Condition.QTEComplete:
                    if (UI_TouchScreenController.Get().QTEComplete())
                    {
                        UI_TouchScreenController.Get().CloseUI();
                        t = true;
                    }
                    else
                        return TaskStatus.Running;
                    break;
                // Fails on an unsuccessful QTE without changing anything. On success the left
                // border jumps to x 112 and both follow ranges rise to 1000, more than any border
                // span set in this class (the widest is 0..538), then control changes immediately.
                case Condition.QTESuccess:
                    if (UI_TouchScreenController.Get().QTESuccess())
                    {
                        GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(112, 0, 0);

                        SceneController.Get().GetCharacterByID(1).follow.followDistanceMin = 1000;
                        SceneController.Get().GetCharacterByID(1).follow.followDistanceMax = 1000;
                        SceneController.Get().GetCharacterByID(1).follow.SetFollowDistance();
                        SceneController.Get().GetCharacterByID(2).follow.followDistanceMin = 1000;
                        SceneController.Get().GetCharacterByID(2).follow.followDistanceMax = 1000;
                        SceneController.Get().GetCharacterByID(2).follow.SetFollowDistance();

                        UIController.Instance.changeCha.ChangeCharacterImmediately(false);

                        t = true;
                    }
                    break;
                // Has no test and always succeeds.
                case Condition.EnterGarbagePath:
                    t = true;
                    break;
                // Restarts the QTE by reactivating the touch screen only; unlike DeadlockQTE it
                // leaves scale, icon and the alpha tween as they are.
                case Condition.ResetQTE:
                    {
                        GameObject touchScreen = GameObject.Find("UI Root/UI").transform.Find("TouchScreen").gameObject;
                        touchScreen.SetActive(true);

                        UI_TouchScreenController.Get().StartQte();
                        t = true;
                    }
                    break;
                // Requires E, character 2 in trigger 3 and isOnHead false on character 1, read
                // through an ABI_Character04 cast. The inner test passes if either character is
                // grounded and controllable, whichever one is inside the trigger.
                case Condition.DDRescueABI:
                    if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(3) && SceneController.Get().GetTriggerByID(3).GetConnetObjectByID(2) &&
                        !(SceneController.Get().GetCharacterByID(1) as ABI_Character04).isOnHead)
                    {
                        if (SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded ||
                            SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                        {
                            // Character 1 switches to the run animation with speed 2.5 for both
                            // its own walkSpeed and its follower, and its idle slots 0 to 3 are
                            // replaced, so idleState needs at least four entries.
                            Character cha = SceneController.Get().GetCharacterByID(1);
                            cha.walkState = "ABI_run";
                            cha.walkSpeed = 2.5f;
                            cha.follow.walkSpeed = 2.5f;
                            cha.idleState[0] = "ABI_stay_scared";
                            cha.idleState[1] = "ABI_stay2";
                            cha.idleState[2] = "ABI_stay3";
                            cha.idleState[3] = "ABI_stay4";

                            // A character still in ABI_stay_superslow is switched to
                            // ABI_stay_scared directly; any other current state is left alone.
                            if (cha.aniStateListener.curState == "ABI_stay_superslow")
                                cha.aniStateListener.ChangeToState("ABI_stay_scared");

                            IOSMoveController.Get().SetMoving(false);
                            t = true;
                        }
                    }
                    break;
                // Tests whether the character not in control has left the camera view on the
                // expected side, using viewport x where 0 is the left edge and 1 the right.
                // Example: character 1 current and character 2 at viewport x 1.2 gives true; at
                // 0.8 it gives false.
                case Condition.ResetGarbagePath:
                    if (SceneController.Get().curCharacter.ani.globalID == 1)
                    {
                        Vector3 viewPos = SceneController.Get().GetCharacterByID(2).transform.position;
                        viewPos = Camera.main.WorldToViewportPoint(viewPos);
                        t = viewPos.x > 1;
                    }
                    else if (SceneController.Get().curCharacter.ani.globalID == 2)
                    {
                        Vector3 viewPos = SceneController.Get().GetCharacterByID(1).transform.position;
                        viewPos = Camera.main.WorldToViewportPoint(viewPos);
                        t = viewPos.x < 0;
                    }
                    // When neither viewport test passes, including a current id other than 1 or 2,
                    // a timed-out DDMoveTrigger still forces success.
                    if (!t)
                        if (DDMoveTrigger.Get().timeout)
                            t = true;
                    break;
                // Makes character 2 current with both followers stopped and their follow ranges
                // raised to 1000. LeftObstacle, RightObstacle and Offset/BottomObstacle must exist
                // under character 2 by these paths, since Transform.Find returns null otherwise.
                case Condition.ResetGarbagePath2:
                    {
                        IOSMoveController.Get().ResetMoveParam();
                        FollowObject fo = SceneController.Get().GetCharacterByID(1).follow;
                        fo.followDistanceMin = 1000;
                        fo.followDistanceMax = 1000;
                        fo.StopFollow();
                        Character cha = SceneController.Get().GetCharacterByID(2);
                        Transform chaIndo = cha.transform;
                        chaIndo.Find("LeftObstacle").gameObject.SetActive(false);
                        chaIndo.Find("RightObstacle").gameObject.SetActive(false);
                        chaIndo.Find("Offset/BottomObstacle").gameObject.SetActive(false);
                        // curCharacter is set directly, and the UI character change follows at the
                        // end of the case.
                        SceneController.Get().curCharacter = cha;
                        cha.follow.SetTarget(null);
                        fo = cha.follow;
                        fo.followDistanceMin = 1000;
                        fo.followDistanceMax = 1000;
                        fo.StopFollow();
                        UIController.Instance.changeCha.ChangeCharacterImmediately(false);
                        t = true;
                    }
                    break;
                // Shows the character-change control and the settings control.
                case Condition.ShowUI:
                    UIController.Instance.changeCha.Visible(true);
                    UIController.Instance.settingControl.gameObject.SetActive(true);
                    break;
                // E press with a grounded, controllable character in trigger 31, the same shape as
                // the interaction cases.
                case Condition.SurveyTurtleFoot:
                    t = InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(31) && (SceneController.Get().GetTriggerByID(31).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded ||
                        SceneController.Get().GetTriggerByID(31).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded);
                    break;
                // Any contact with trigger 32 makes the Jamie listener on skeleton 20 call Talk
                // with jamie_flytalk1 and 40072 before success; no grounding or control test
                // applies.
                case Condition.TriggerJamieDialogue:
                    if (SceneController.Get().GetTriggerByID(32))
                    {
                        if (SceneController.Get().GetTriggerByID(32).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(32).GetConnetObjectByID(2))
                        {
                            SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<Jamie_AnimationStateListener04>().Talk("jamie_flytalk1", 40072);
                            t = true;
                        }
                    }
                    break;
                // Attaches a Spine BoneFollower to skeletons 1, 2 and 20, each following a bone of
                // skeleton 30 without copying its z, with fixed offsets for the first two;
                // skeleton 2 is also set to z 0.05. InitDownToFloor disables these followers, so
                // it must run after this case.
                case Condition.InitSky:
                    {
                        BoneFollower bf = SceneController.Get().GetSkeletonAnimationByID(1).gameObject.AddComponent<BoneFollower>();
                        bf.boneName = "abiddonturtle";
                        bf.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(30);
                        bf.followZPosition = false;
                        bf.offset = new Vector3(-0.81f, 5.33f, 0);

                        bf = SceneController.Get().GetSkeletonAnimationByID(2).gameObject.AddComponent<BoneFollower>();
                        bf.boneName = "abiddonturtle";
                        bf.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(30);
                        bf.followZPosition = false;
                        bf.offset = new Vector3(-0.64f, 0.1f, 0);
                        bf.transform.position = new Vector3(bf.transform.position.x, bf.transform.position.y, 0.05f);

                        bf = SceneController.Get().GetSkeletonAnimationByID(20).gameObject.AddComponent<BoneFollower>();
                        bf.boneName = "bone17";
                        bf.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(30);
                        bf.followZPosition = false;

                        // Plays the SkyAni clip on the Part0 static object and adds four effects
                        // that differ only in bone name; DeleteEffectAll in InitDownToFloor
                        // removes them.
                        GameObject.Find("Scene_04/StaticObjects/Part0").GetComponent<Animation>().Play("SkyAni");
                        EffectMgr.Get().AddEffect(40012, Vector3.zero, 30, "bone29");
                        EffectMgr.Get().AddEffect(40012, Vector3.zero, 30, "bone8");
                        EffectMgr.Get().AddEffect(40012, Vector3.zero, 30, "bone6");
                        EffectMgr.Get().AddEffect(40012, Vector3.zero, 30, "bone11");

                        t = true;
                    }
                    break;
                // GetComponent<BoneFollower> returns null on an object without one, so skeletons
                // 1, 2 and 20 need the followers InitSky adds. Each follower is disabled rather
                // than removed and the rotation it left behind is cleared.
                case Condition.InitDownToFloor:
                    {
                        SkeletonAnimation sa = SceneController.Get().GetSkeletonAnimationByID(1);
                        sa.gameObject.GetComponent<BoneFollower>().enabled = false;
                        sa.transform.rotation = Quaternion.identity;

                        sa = SceneController.Get().GetSkeletonAnimationByID(2);
                        sa.gameObject.GetComponent<BoneFollower>().enabled = false;
                        sa.transform.rotation = Quaternion.identity;

                        sa = SceneController.Get().GetSkeletonAnimationByID(20);
                        sa.gameObject.GetComponent<BoneFollower>().enabled = false;
                        sa.transform.rotation = Quaternion.identity;
                        // Skeleton 20 is placed at (20, 5, -0.14), its Jamie target at (5, 1.5,
                        // -0.14), jamie_flystay requested, and the object deactivated last.
                        sa.transform.position = new Vector3(20, 5, -0.14f);
                        sa.GetComponent<JamieFollowController>().JamieTarget.position = new Vector3(5, 1.5f, -0.14f);
                        SceneController.Get().PlayAnimation(20, "jamie_flystay");
                        sa.gameObject.SetActive(false);

                        // Sets the play area to x -4.6..32.9 and removes all effects.
                        GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(-4.6f, 0, 0);
                        GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(32.9f, 0, 0);

                        EffectMgr.Get().DeleteEffectAll();
                        t = true;
                    }
                    break;
                // Reports whether character 2 holds a tiny object.
                case Condition.DDHoldObject:
                    t = SceneController.Get().GetCharacterByID(2).holdTinyObject;
                    break;
                // When character 2 holds something, holdTinyObject is cleared and
                // DD_stay_withturtle4 played; otherwise DD_gg2 plays when the skeleton is flipped
                // on X and DD_gg when it is not. Every branch succeeds.
                case Condition.DDggAnimation:
                    if (SceneController.Get().GetCharacterByID(2).holdTinyObject)
                    {
                        SceneController.Get().GetCharacterByID(2).holdTinyObject = false;
                        SceneController.Get().PlayAnimation(2, "DD_stay_withturtle4");
                    }
                    else
                    {
                        if (SceneController.Get().GetCharacterByID(2).ani.Skeleton.FlipX)
                            SceneController.Get().PlayAnimation(2, "DD_gg2");
                        else
                            SceneController.Get().PlayAnimation(2, "DD_gg");
                    }
                    t = true;
                    break;
                // Succeeds on any contact with trigger 34; no grounding or control needed.
                case Condition.CantGoLeftTips:
                    t = SceneController.Get().GetTriggerByID(34) && (SceneController.Get().GetTriggerByID(34).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(34).GetConnetObjectByID(2));
                    break;
                // Only tests that trigger 25 is found; its contacts are not read, so the case
                // succeeds for as long as the lookup returns it.
                case Condition.DontOpenMic:
                    t = SceneController.Get().GetTriggerByID(25) != null;
                    break;
                // The result is whatever AddSceneTips on the Jamie listener returns, and the call
                // runs on every tick this case is evaluated.
                case Condition.JamieSceneTips:
                    t = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<Jamie_AnimationStateListener04>().AddSceneTips();
                    break;
                // Sets the well cover and the WellObstacle collider on every tick from whether
                // character 2 is in trigger 27: inside turns both on and succeeds, outside turns
                // both off and fails, undoing or repeating what PickUpWell set.
                case Condition.JudgePutDownWellField1:
                    {
                        if (SceneController.Get().GetTriggerByID(27) && SceneController.Get().GetTriggerByID(27).GetConnetObjectByID(2))
                        {
                            SceneController.Get().GetSkeletonAnimationByID(15).GetComponent<GarbageBox_AnimationStateListener>().wellCover = true;
                            GameObject.Find("Scene_04/Obstacles/Part4/WellObstacle").GetComponent<BoxCollider>().enabled = true;
                            t = true;
                        }
                        else
                        {
                            SceneController.Get().GetSkeletonAnimationByID(15).GetComponent<GarbageBox_AnimationStateListener>().wellCover = false;
                            GameObject.Find("Scene_04/Obstacles/Part4/WellObstacle").GetComponent<BoxCollider>().enabled = false;
                        }
                    } break;
                // Fields 2 and 3 only test character 2 in triggers 28 and 35 without changing
                // anything.
                case Condition.JudgePutDownWellField2:
                    t = SceneController.Get().GetTriggerByID(28) && SceneController.Get().GetTriggerByID(28).GetConnetObjectByID(2);
                    break;
                case Condition.JudgePutDownWellField3:
                    t = SceneController.Get().GetTriggerByID(35) && SceneController.Get().GetTriggerByID(35).GetConnetObjectByID(2);
                    break;
                // Reads canPutDownRight from the Well_Controller on trigger 29; no contact or
                // input is checked.
                case Condition.canPutDownWellWell:
                    t = SceneController.Get().GetTriggerByID(29).GetComponent<Well_Controller>().canPutDownRight;
                    break;
                // E press with a grounded, controllable character in trigger 36 clears both follow
                // targets before success.
                case Condition.InteractLiftButton:
                    if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(36))
                    {
                        if (SceneController.Get().GetTriggerByID(36).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded && SceneController.Get().GetCharacterByID(1).canControl ||
                            SceneController.Get().GetTriggerByID(36).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).isGrounded && SceneController.Get().GetCharacterByID(2).canControl)
                        {
                            SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                            SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                            t = true;
                        }
                    }
                    break;
                // Calls StayOnDD with int.MaxValue and succeeds at once.
                case Condition.JamieStopOnDDHead:
                    SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().StayOnDD(int.MaxValue);
                    t = true;
                    break;
                // Any contact with trigger 61.
                case Condition.TriggerGoThroughGarbage:
                    t = SceneController.Get().GetTriggerByID(61) && (SceneController.Get().GetTriggerByID(61).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(61).GetConnetObjectByID(2));
                    break;
                // Passes true to DDMoveTrigger.SetStartUp; CompleteThroughGarbage clears startUp
                // directly, and WhetherTimeout and PipeSuck pass false.
                case Condition.StartGoThroughGarbage:
                    DDMoveTrigger.Get().SetStartUp(true);
                    t = true;
                    break;
                // When character 2 reaches trigger 62, startUp is cleared, character 2 stops and
                // both followers return to the 4..6 follow range of EnterPart4_1; stop distances
                // are not changed.
                case Condition.CompleteThroughGarbage:
                    {
                        if (SceneController.Get().GetTriggerByID(62) && SceneController.Get().GetTriggerByID(62).GetConnetObjectByID(2))
                        {
                            DDMoveTrigger.Get().startUp = false;
                            SceneController.Get().GetCharacterByID(2).SetMove(false);
                            SceneController.Get().GetCharacterByID(1).follow.followDistanceMin = 4;
                            SceneController.Get().GetCharacterByID(1).follow.followDistanceMax = 6;
                            SceneController.Get().GetCharacterByID(1).follow.SetFollowDistance();
                            SceneController.Get().GetCharacterByID(2).follow.followDistanceMin = 4;
                            SceneController.Get().GetCharacterByID(2).follow.followDistanceMax = 6;
                            SceneController.Get().GetCharacterByID(2).follow.SetFollowDistance();
                            t = true;
                        }
                    }
                    break;
                // Either character grounded and controllable in trigger 63; no key.
                case Condition.CantGoBackGarbage:
                    t = SceneController.Get().GetTriggerByID(63) && (SceneController.Get().GetTriggerByID(63).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded && SceneController.Get().GetCharacterByID(1).canControl ||
                        SceneController.Get().GetTriggerByID(63).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).isGrounded && SceneController.Get().GetCharacterByID(2).canControl);
                    break;
                // Once the DDMoveTrigger times out, skeleton 5 is placed at y -93.499 relative to
                // the leftmost character by x, taking character 1 when both x values are equal.
                case Condition.WhetherTimeout:
                    {
                        if (DDMoveTrigger.Get().timeout)
                        {
                            Transform abiTransform = SceneController.Get().GetCharacterByID(1).transform;
                            Transform ddTransform = SceneController.Get().GetCharacterByID(2).transform;
                            Vector3 characterPosition = abiTransform.position.x > ddTransform.position.x ? ddTransform.position : abiTransform.position;
                            // If the leftmost character is more than 5 units left of the camera,
                            // the collector is held at camera x - 5 and plays marsh3; otherwise it
                            // stands at the character and plays marsh2. Example: camera x 120,
                            // leftmost 113 gives -7, so x 115 and marsh3; leftmost 118 gives -2,
                            // so x 118 and marsh2.
                            if (characterPosition.x - Camera.main.transform.position.x < -5)
                            {
                                SceneController.Get().GetSkeletonAnimationByID(5).transform.position = new Vector3(Camera.main.transform.position.x - 5, -93.499f, characterPosition.z);
                                SceneController.Get().PlayAnimation(5, "collector_attackabiinmarsh3");
                            }
                            else
                            {
                                SceneController.Get().GetSkeletonAnimationByID(5).transform.position = new Vector3(characterPosition.x, -93.499f, characterPosition.z);
                                SceneController.Get().PlayAnimation(5, "collector_attackabiinmarsh2");
                            }
                            t = true;
                        }
                        // SetStartUp(false) runs on every evaluation, timed out or not, so
                        // evaluating this case stops the trigger even while it fails.
                        DDMoveTrigger.Get().SetStartUp(false);
                    }
                    break;
                // Any contact with trigger 64 stops the DDMoveTrigger, clears both follow targets
                // and writes save point 7.
                case Condition.PipeSuck:
                    if (SceneController.Get().GetTriggerByID(64))
                        if (SceneController.Get().GetTriggerByID(64).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(64).GetConnetObjectByID(2))
                        {
                            DDMoveTrigger.Get().SetStartUp(false);
                            SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                            SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);

                            PlayerPrefs.SetInt("SavePoint", 7);
                            PlayerPrefs.Save();

                            t = true;
                        }
                    break;
                // Combines EnterPart6_1's area and collector switch with EnterPart6_2's follower
                // tuning, and adds cleared follow targets, Jamie following off in the Animator
                // state and skeleton 20 unflipped; the play area becomes x 0..538.
                case Condition.EnterPart6:
                    GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(0, 0, 0);
                    GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(538, 0, 0);
                    Camera.main.GetComponent<CameraTrack>().enabled = false;
                    SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                    SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                    // Collector_Controller is disabled before Collector_Controller2 is enabled on
                    // the same skeleton; the Part 6 cases below read Collector_Controller2.
                    SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().enabled = false;
                    SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().enabled = true;

                    Character c1 = SceneController.Get().GetCharacterByID(1);
                    // The follow range 0.5..0.8 with stop range 0.05..0.2 is far tighter than the
                    // 4..6 range set earlier; character 1 keeps the scared idle and both switch to
                    // the run2 walks.
                    c1.follow.followDistanceMin = 0.5f;
                    c1.follow.followDistanceMax = 0.8f;
                    c1.follow.stopDistanceMin = 0.05f;
                    c1.follow.stopDistanceMax = 0.2f;
                    c1.follow.SetFollowDistance();
                    c1.idleState[0] = "ABI_stay_scared";
                    c1.walkState = "ABI_run2";

                    Character c2 = SceneController.Get().GetCharacterByID(2);
                    c2.follow.followDistanceMin = 0.5f;
                    c2.follow.followDistanceMax = 0.8f;
                    c2.follow.stopDistanceMin = 0.05f;
                    c2.follow.stopDistanceMax = 0.2f;
                    c2.follow.SetFollowDistance();
                    c2.walkState = "DD_run2";

                    JamieFollowController jfc3 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jfc3.follow = false;
                    jfc3.flyToDDHeadPercent = 0;
                    jfc3.m_CurState = JamieFollowController.State.Animator;

                    SceneController.Get().GetSkeletonAnimationByID(20).Skeleton.FlipX = false;
                    t = true;
                    break;
                // Area, CameraTrack and collector switch only, without any follower changes.
                case Condition.EnterPart6_1:
                    GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(0, 0, 0);
                    GameObject.Find("Scene_04/DynamicObjects/Points/RightBorder").transform.position = new Vector3(538, 0, 0);
                    Camera.main.GetComponent<CameraTrack>().enabled = false;

                    SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().enabled = false;
                    SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().enabled = true;
                    t = true;
                    break;
                // Follower tuning and walk names only; it also resets flyToDDHeadPercent but
                // leaves the Jamie state and follow flag as they are.
                case Condition.EnterPart6_2:
                    Character c3 = SceneController.Get().GetCharacterByID(1);
                    c3.follow.followDistanceMin = 0.5f;
                    c3.follow.followDistanceMax = 0.8f;
                    c3.follow.stopDistanceMin = 0.05f;
                    c3.follow.stopDistanceMax = 0.2f;
                    c3.follow.SetFollowDistance();
                    c3.idleState[0] = "ABI_stay_scared";
                    c3.walkState = "ABI_run2";

                    Character c4 = SceneController.Get().GetCharacterByID(2);
                    c4.follow.followDistanceMin = 0.5f;
                    c4.follow.followDistanceMax = 0.8f;
                    c4.follow.stopDistanceMin = 0.05f;
                    c4.follow.stopDistanceMax = 0.2f;
                    c4.follow.SetFollowDistance();
                    c4.walkState = "DD_run2";

                    JamieFollowController jfc2 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();;
                    jfc2.flyToDDHeadPercent = 0;

                    t = true;
                    break;
                // Parents characters 1 and 2 and skeleton 20 to characterPoint under Part6Start so
                // they take on its transform during the Part6Start animation; character 1 sits at
                // local z -0.1, the others at the point's origin.
                case Condition.Part6Ani_1:
                    Transform b1 = GameObject.Find("Scene_04/DynamicObjects/Points/Part6Start/characterPoint").transform;
                    Transform t1 = SceneController.Get().GetCharacterByID(1).transform;
                    t1.SetParent(b1);
                    t1.localPosition = new Vector3(0, 0, -0.1f);

                    Transform t2 = SceneController.Get().GetCharacterByID(2).transform;
                    t2.SetParent(b1);
                    t2.localPosition = Vector3.zero;

                    Transform t3 = SceneController.Get().GetSkeletonAnimationByID(20).transform;
                    t3.SetParent(b1);
                    t3.localPosition = Vector3.zero;

                    // The camera follows CamPoint with damping 0 and vertical follow on, then
                    // Part6Start starts and DD_down plays at this task's transform position.
                    Transform b2 = GameObject.Find("Scene_04/DynamicObjects/Points/Part6Start/CamPoint").transform;
                    CameraController cameraController = Camera.main.GetComponent<CameraController>();
                    cameraController.SetTarget(b2);
                    cameraController.damping = 0;
                    cameraController.followY = true;
                    cameraController.followEnable = true;
                    Scene04Part6InitAni.Get().PlayAnimation("Part6Start");
                    AudioController.Play("DD_down", transform.position);

                    t = true;
                    break;
                // Returns Running until Scene04Part6InitAni reports the first animation complete.
                case Condition.Part6CompleteAni_1:
                    return Scene04Part6InitAni.Get().CompleteAni_1() ? TaskStatus.Success : TaskStatus.Running;
                // Moves skeleton 20 back to Instances, raises the left border to x 462.2, starts
                // Part6Start2 and hands the camera back with no target, damping 0.8 and vertical
                // follow off.
                case Condition.Part6Ani_2:
                    SceneController.Get().GetSkeletonAnimationByID(20).transform.SetParent(GameObject.Find("Instances").transform);
                    GameObject.Find("Scene_04/DynamicObjects/Points/LeftBorder").transform.position = new Vector3(462.2f, 0, 0);
                    Scene04Part6InitAni.Get().PlayAnimation("Part6Start2");

                    CameraController cameraController1 = Camera.main.GetComponent<CameraController>();
                    cameraController1.SetTarget(null);
                    cameraController1.damping = 0.8f;
                    cameraController1.followY = false;

                    t = true;
                    break;
                // Waits with Running for the second animation; then both characters return to
                // Instances and every child of the Warning object is added to the collector's
                // warningList in child order.
                case Condition.Part6CompleteAni_2:
                    if (Scene04Part6InitAni.Get().CompleteAni_2())
                    {
                        Transform instance = GameObject.Find("Instances").transform;
                        SceneController.Get().GetCharacterByID(1).transform.SetParent(instance);
                        SceneController.Get().GetCharacterByID(2).transform.SetParent(instance);
                        UIController.Instance.changeCha.ChangeCharacterImmediately(false);
                        Collector_Controller2 collectorController = SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>();
                        // GameObject.Find returns only active objects, so Warning has to be active
                        // here; ChangeToPart6Part2 later deactivates it.
                        Transform warningTransform = GameObject.Find("Scene_04/DynamicObjects/Part6/Warning").transform;
                        for (int i = 0, j = warningTransform.childCount; i < j; i++)
                        {
                            collectorController.warningList.Add(warningTransform.GetChild(i).gameObject);
                        }

                        t = true;
                    }
                    else
                        return TaskStatus.Running;
                    break;
                // HitCharacter_2 and HitCharacter_2_2 report the hit and hit_2 flags of
                // Collector_Controller2 without clearing them.
                case Condition.HitCharacter_2:
                    t = SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().hit;
                    break;
                case Condition.HitCharacter_2_2:
                    t = SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().hit_2;
                    break;
                // Resets the collector with Reset, straightens both characters, clears character
                // 2's follow target, stops IOSMoveController movement and changes character
                // immediately; RestartPart6_2 differs only in calling Reset_2.
                case Condition.RestartPart6:
                    SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().Reset();
                    SceneController.Get().GetCharacterByID(1).transform.rotation = Quaternion.identity;
                    SceneController.Get().GetCharacterByID(2).transform.rotation = Quaternion.identity;
                    SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                    IOSMoveController.Get().SetMoving(false);
                    UIController.Instance.changeCha.ChangeCharacterImmediately(false);
                    t = true;
                    break;
                // Sets startUp on Collector_Controller2 again; ChangeToPart6Part2 clears it.
                case Condition.RestartPart6_1:
                    SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().startUp = true;
                    t = true;
                    break;
                case Condition.RestartPart6_2:
                    SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().Reset_2();
                    SceneController.Get().GetCharacterByID(1).transform.rotation = Quaternion.identity;
                    SceneController.Get().GetCharacterByID(2).transform.rotation = Quaternion.identity;
                    SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                    IOSMoveController.Get().SetMoving(false);
                    UIController.Instance.changeCha.ChangeCharacterImmediately(false);
                    t = true;
                    break;
                // On any contact with trigger 65 the collector's startUp is cleared, the Warning
                // object is deactivated and character 1, through an ABI_Character04 cast, records
                // 66 as pickUpItemTriggerID; follow targets and IOSMoveController movement are
                // cleared too.
                case Condition.ChangeToPart6Part2:
                    if (SceneController.Get().GetTriggerByID(65))
                        if (SceneController.Get().GetTriggerByID(65).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(65).GetConnetObjectByID(2))
                        {
                            Collector_Controller2 collectorController = SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>();
                            collectorController.startUp = false;
                            GameObject.Find("Scene_04/DynamicObjects/Part6/Warning").SetActive(false);

                            (SceneController.Get().GetCharacterByID(1) as ABI_Character04).pickUpItemTriggerID = 66;
                            SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                            SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                            IOSMoveController.Get().SetMoving(false);

                            t = true;
                        }
                    break;
                // Running until Collector_Controller2 reports injured.
                case Condition.CollectorBeHit:
                    return SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().injured ?
                                TaskStatus.Success : TaskStatus.Running;
                // Makes the non-current character follow the current one, as in EnterPart4_1, then
                // restarts the collector in period 1 with startUp, attack and the Move state, and
                // sets the Jamie controller to Idle.
                case Condition.ChangeToPeriod1:
                    SkeletonAnimation curAni = SceneController.Get().curCharacter.ani;
                    if (curAni.globalID == 1)
                        SceneController.Get().GetCharacterByID(2).follow.SetTarget(curAni);
                    else
                        SceneController.Get().GetCharacterByID(1).follow.SetTarget(curAni);

                    Collector_Controller2 collectorController1 = SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>();
                    collectorController1.period = 1;
                    collectorController1.startUp = true;
                    collectorController1.attack = true;
                    collectorController1.state = Collector_Controller2.CollectorState.Move;
                    SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().m_CurState = JamieFollowController.State.Idle;
                    t = true;
                    break;
                // The trigger that counts depends on who is in control: character 1 needs trigger
                // 67 and character 2 trigger 68, each recorded in pickUpItemTriggerID on success.
                // Example: character 2 current and standing in 67 fails. Unlike PickUpWell, the E
                // press is not consumed.
                case Condition.ThrowGarbage:
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().curCharacter.ani.globalID == 1)
                        {
                            ABI_Character04 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character04;
                            if (abi.canControl && abi.isGrounded && SceneController.Get().GetTriggerByID(67) && SceneController.Get().GetTriggerByID(67).GetConnetObjectByID(1))
                            {
                                abi.pickUpItemTriggerID = 67;
                                t = true;
                            }
                        }
                        else
                        {
                            DD_Character04 dd = SceneController.Get().GetCharacterByID(2) as DD_Character04;
                            if (dd.canControl && dd.isGrounded && SceneController.Get().GetTriggerByID(68) && SceneController.Get().GetTriggerByID(68).GetConnetObjectByID(2))
                            {
                                dd.pickUpItemTriggerID = 68;
                                t = true;
                            }
                        }
                    }
                    break;
                // Puts Collector_Controller2 into its Animator state.
                case Condition.ChangeCollectorState:
                    SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().state = Collector_Controller2.CollectorState.Animator;
                    t = true;
                    break;
                // E press by a grounded, controllable character in trigger 69: both followers lose
                // their targets, character 1 walks with ABI_walk1 and character 2 with DD_walk,
                // and the collector moves to period 3.
                case Condition.FinalDialogue:
                    if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(69))
                    {
                        if (SceneController.Get().GetTriggerByID(69).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded ||
                            SceneController.Get().GetTriggerByID(69).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                        {
                            Character ta = SceneController.Get().GetCharacterByID(1);
                            ta.follow.SetTarget(null);
                            ta.walkState = "ABI_walk1";

                            Character dd = SceneController.Get().GetCharacterByID(2);
                            dd.follow.SetTarget(null);
                            dd.walkState = "DD_walk";

                            SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller2>().ChangeToPeriod3();

                            t = true;
                        }
                    }
                    break;
                // Contact with trigger 37 clears the lift's startShake set by StartDropDirt and
                // gives character 1 the ABI_stay1 idle and ABI_walk1 walk.
                case Condition.FindElevator:
                    if (SceneController.Get().GetTriggerByID(37))
                    {
                        if (SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(2))
                        {
                            SceneController.Get().GetSkeletonAnimationByID(28).GetComponent<Lift0402_AnimationStateListener>().startShake = false;
                            Character ta = SceneController.Get().GetCharacterByID(1);
                            ta.idleState[0] = "ABI_stay1";
                            ta.walkState = "ABI_walk1";

                            t = true;
                        }
                    }
                    break;
                case Condition.StartDropDirt:
                    SceneController.Get().GetSkeletonAnimationByID(28).GetComponent<Lift0402_AnimationStateListener>().startShake = true;
                    t = true;
                    break;
                // Running until the garbage box listener on skeleton 15 reports WaitGarbageFall
                // true.
                case Condition.WaitGarbageFall:
                    return SceneController.Get().GetSkeletonAnimationByID(15).GetComponent<GarbageBox_AnimationStateListener>().WaitGarbageFall()
                        ? TaskStatus.Success : TaskStatus.Running;
                // Parents characters 1 and 2 and skeleton 20 to EndingPoint at fixed local
                // offsets, identity local rotation and local scale (1, 1, -1), so all three take
                // on the point's transform once startMove is set.
                case Condition.EndingInit:
                    {
                        Transform endPoint = GameObject.Find("Scene_04/DynamicObjects/Points/EndingPoint").transform;

                        Character taCha = SceneController.Get().GetCharacterByID(1);
                        taCha.SetMove(false);
                        taCha.transform.SetParent(endPoint);
                        taCha.transform.localPosition = new Vector3(0, 0, -0.1f);
                        taCha.transform.localRotation = Quaternion.identity;
                        taCha.transform.localScale = new Vector3(1, 1, -1);
                        taCha.walkState = "ABI_walk1";

                        Character ddCha = SceneController.Get().GetCharacterByID(2);
                        ddCha.transform.SetParent(endPoint);
                        ddCha.SetMove(false);
                        ddCha.transform.localPosition = new Vector3(3.11f, 0, 0);
                        ddCha.transform.localRotation = Quaternion.identity;
                        ddCha.transform.localScale = new Vector3(1, 1, -1);

                        Transform jamieTransform = SceneController.Get().GetSkeletonAnimationByID(20).transform;
                        jamieTransform.SetParent(endPoint);
                        jamieTransform.localPosition = new Vector3(1.075f + 0, 0.836f + 0, 0);
                        jamieTransform.localRotation = Quaternion.identity;
                        jamieTransform.localScale = new Vector3(1, 1, -1);

                        // The CameraController is disabled and the camera placed at (791.97,
                        // -63.09, -13.55) before the endpoint's startMove is set.
                        Camera.main.GetComponent<CameraController>().enabled = false;
                        Camera.main.transform.position = new Vector3(791.97f, -63.09f, -13.55f);
                        endPoint.GetComponent<EndpointController>().startMove = true;

                        t = true;
                    }
                    break;
                // Clears startMove and sets stopMove on the EndingPoint's EndpointController.
                case Condition.StopMove:
                    {
                        EndpointController ec = GameObject.Find("Scene_04/DynamicObjects/Points/EndingPoint").GetComponent<EndpointController>();
                        ec.startMove = false;
                        ec.stopMove = true;

                        t = true;
                    }
                    break;
                // Moves skeleton 20 out from under EndingPoint so it no longer inherits that
                // transform, sets startMove again and plays the ending clip on the camera's
                // Animation component.
                case Condition.ABIandDDMove:
                    SceneController.Get().GetSkeletonAnimationByID(20).transform.SetParent(GameObject.Find("Instances").transform);
                    GameObject.Find("Scene_04/DynamicObjects/Points/EndingPoint").GetComponent<EndpointController>().startMove = true;
                    Camera.main.GetComponent<Animation>().Play("ending");
                    t = true;
                    break;
                // Raises CompleteScene to at least 5 and never lowers it. Example: stored 3
                // becomes 5, stored 7 stays 7, and a missing key is created as 5.
                case Condition.JumpToMainScene:
                    {
                        if (PlayerPrefs.HasKey("CompleteScene"))
                        {
                            if (PlayerPrefs.GetInt("CompleteScene") < 5)
                            {
                                PlayerPrefs.SetInt("CompleteScene", 5);
                            }
                        }
                        else
                        {
                            PlayerPrefs.SetInt("CompleteScene", 5);
                        }

                        // Clears SceneController, requests MainScene and flushes PlayerPrefs;
                        // LoadScene finishes on a later frame, so the Save call still runs in this
                        // one.
                        SceneController.Get().Clear();
                        UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
                        PlayerPrefs.Save();
                        t = true;
                    }
                    break;
                // Activates the Soon child under the UI controller's transform.
                case Condition.ToBeSoon:
                    {
                        UIController.Instance.transform.Find("Soon").gameObject.SetActive(true);
                        t = true;
                    }
                    break;
                // A value without its own case leaves the result false, so the task reports
                // Failure.
                default:
                    break;
            }

            // Every case that breaks out of the switch ends here with Success or Failure; none of
            // these paths returns Running.
            return t ? TaskStatus.Success : TaskStatus.Failure;
        }
    }

    #endregion
}
