/*
 * Evaluates one scripted check or scene step per Behavior Designer task, chosen by the public
 * condition field. It reports Success when its branch sets flag, Failure otherwise, and Running
 * only while CamAniComplete waits. Many branches share one gate: the E or T button or vertical
 * axis from InputController, a JudgeInteractiveByID test, a null-checked SceneController trigger,
 * and the canControl and isGrounded state of character 1 or 2. Branches pass state to one another
 * through character fields such as labNum and pickUpItemTriggerID, through turtle listener flags,
 * and through the PlayerPrefs keys SavePoint, SceneID and CompleteScene, so some only make sense
 * after others have run.
 */
using UnityEngine;
using System;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    /// <summary>
    /// Although it is used like a condition, the task derives from Action, and many branches change
    /// the scene as well as report a result. They move objects, toggle camera point controllers,
    /// play animations, show UI or write PlayerPrefs, so placing one of these in a tree has side
    /// effects beyond the Success or Failure it returns.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("whethe fit to condition in Scene03")]
    public class Scene03Condition : Action
    {
        /// <summary>
        /// Each value is handled by its own case in OnUpdate, and a value with no case reaches
        /// default and fails. Several values lead to the same test under different names, for
        /// example JudgeMachineStart and HasSaveChamberlain, so renaming or merging them changes
        /// which trees still find a matching case.
        /// </summary>
        public enum Condition
        {
            //door
            ClimbLadder,
            OnTheLadder,
            OnTheUpField,
            OnTheDownField,
            EnterLabFromCorrider,
            EnterLabFromCorrider_02,
            DDControlPlate,
            EnterStoreHouse,
            EnterLabFromStorHouse,
            ChangeCameraPos,
            EnterBedRoom,
            EnterLabFromBedRoom,
            ABIPickUp,
            ABIThrowAway,
            InterActWithControl, // interact with super armor plate
            JudgeHoldIpad, //whether hold iPad
            InterActWithCover, //inerAct with cover
            DDHoldRobotHead, //DD whether hold head
            TriggerTV, //whether on TV
            InterActWithTV, // interact with TV
            ABIReadCard,
            TriggerLift,
            TriggerLookDown,
            DDPickUp,
            DDThrowAway,
            DDReadCard,
            PressElevatorOutside,
            GetElevatorPanel,
            ElevatorUp,
            ElevatorDown,
            RemoveTube,
            JudgeDDMove,
            DDMoveRight,
            ABIPickUp2, 
            ABIThrowAway2,
            InitLabout, //adjust camera and rotation lock
            LaboutABIPickUp,
            LaboutDDPickUp,
            LaboutABIThrowAway,
            LaboutDDThrowAway,
            LaboutABIInterActWithJamie,
            ABIHoldObject,
            LaboutDDInterActWithJamie,
            DDHoldObject,
            GoBackSaveJamie,
            TriggerCamAni,
            CamAniComplete,
            EnterVilla,
            ExitVilla,
            InteractWithTurtle,
            WhetherTurtleStartUp,
            InteractWithCoat,
            InteractWithHat,
            InteractWithTurtleControl,
            TurtleStartUp,
            CloseTurtleControlUI,
            WhetherKnowCode,
            HasInputCode,
            CloseTurtleUI,
            WhetherSuitUp,
            CanPutDownClothes,
            ABIPickUpBear,
            DDPickUpBear,
            JamieStopOnDDHead,
            SkyCinimatic,
            EnterLabFromCorrider_03,
            EnterLabFromCorrider_04,
            InitLab01,
            PushBoomButton,
            ABIPickupJamie,
            DDPickupJamie,
            ABILookAtChamberlain,
            ChatWithJamie,
            PlayFishTank,
            ABIOrDDHoldHead,
            EnterLabFromCorrider_05,
            PlayBoots,
            JudgeBootsLeft,
            TriggerTimer,
            InitVilla,
            PlayBird,
            LookAtFarm,
            HasScan,
            MovingPlateDirection,
            EnterLabFromCorrider_06,
            InitSky,
            BackToVilla,
            JumpToScene_04,
            JudgeMachineStart,
            ElevatorDDPlayAnimation,
            JamieRevive,
            ABIReadMail,
            ABIReadDiary,
            LookAtthePhoto,
            InteractWithFarmerRobot,
            FindTurtle,
            ChangeBedRoomBackground,
            ABIHoldRobotHead,
            HasSaveChamberlain,
            Dialogue88,
        }

        /// <summary>
        /// Set per task instance; it is the only member of this task that OnUpdate reads, so one
        /// class serves every check in the tree, and the choice of branch is fixed by this value
        /// rather than by anything the task learns while running.
        /// </summary>
        public Condition condition;

        /// <summary>
        /// Runs each time the tree ticks this task. Every branch except CamAniComplete falls
        /// through to the final return, which maps flag to Success or Failure. The task keeps no
        /// state of its own between ticks, so anything a branch needs to remember lives on the
        /// characters, triggers or controllers it touches.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            // Starts false, so a branch whose checks fail, or a Condition with no case, ends as
            // Failure without assigning anything.
            bool flag = false;

            switch (condition)
            {
                //door============================== 
                case Condition.ClimbLadder:
                    // Any vertical input, up or down, can start a climb when character 1 can be
                    // controlled and is either already on a ladder or is touched by one of
                    // triggers 10 to 16. Example: y = -1, canControl true, not climbing, and only
                    // trigger 13 passing GetConnetObjectByID(1) gives Success. With y = 0 the
                    // branch fails before character 1 is even looked up.
                    if (InputController.Get().y != 0)
                    {
                        Character abi = SceneController.Get().GetCharacterByID(1);
                        if (abi.canControl)
                        {
                            if (abi.WhetherClimbLadder())
                            {
                                flag = true;
                            }
                            else
                            {
                                // Each trigger is null-checked before GetConnetObjectByID is
                                // called on it. Because && binds tighter than ||, every line is
                                // evaluated as (exists && touches), and the first pair that holds
                                // ends the chain.
                                if (SceneController.Get().GetTriggerByID(10) != null && SceneController.Get().GetTriggerByID(10).GetConnetObjectByID(1)
                                    || SceneController.Get().GetTriggerByID(11) != null && SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(1)
                                    || SceneController.Get().GetTriggerByID(12) != null && SceneController.Get().GetTriggerByID(12).GetConnetObjectByID(1)
                                    || SceneController.Get().GetTriggerByID(13) != null && SceneController.Get().GetTriggerByID(13).GetConnetObjectByID(1)
                                    || SceneController.Get().GetTriggerByID(14) != null && SceneController.Get().GetTriggerByID(14).GetConnetObjectByID(1)
                                    || SceneController.Get().GetTriggerByID(15) != null && SceneController.Get().GetTriggerByID(15).GetConnetObjectByID(1)
                                    || SceneController.Get().GetTriggerByID(16) != null && SceneController.Get().GetTriggerByID(16).GetConnetObjectByID(1)
                                    )
                                {
                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.OnTheLadder:
                    // Pure query with no input gate: reports whether character 1 is climbing now,
                    // with no canControl or grounding requirement.
                    flag = SceneController.Get().GetCharacterByID(1).WhetherClimbLadder();
                    break;
                case Condition.OnTheUpField:
                    // Upward input picks the ladder point to climb from. Triggers are tried in the
                    // order 10, 12, 14, 15, and the first match wins; they map to Ladder0,
                    // Ladder1, Ladder2 and Ladder3. For example, if both 12 and 15 match,
                    // curInteractive becomes Ladder1. The chosen point is stored on character 1 so
                    // that later steps can read it.
                    if (InputController.Get().y > 0)
                    {
                        if (SceneController.Get().GetTriggerByID(10) != null && SceneController.Get().GetTriggerByID(10).GetConnetObjectByID(1))
                        {
                            // GameObject.Find only returns active objects, so the ladder point
                            // must be active here, or curInteractive is set to null while the
                            // branch still reports Success.
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObjects/Points/Ladder0");
                            flag = true;
                        }
                        else if (SceneController.Get().GetTriggerByID(12) != null && SceneController.Get().GetTriggerByID(12).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObjects/Points/Ladder1");
                            flag = true;
                        }
                        else if (SceneController.Get().GetTriggerByID(14) != null && SceneController.Get().GetTriggerByID(14).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObjects/Points/Ladder2");
                            flag = true;
                        }
                        else if (SceneController.Get().GetTriggerByID(15) != null && SceneController.Get().GetTriggerByID(15).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObjects/Points/Ladder3");
                            flag = true;
                        }
                    }
                    break;
                case Condition.OnTheDownField:
                    // Downward input uses its own triggers: 11 maps to Ladder0, 13 to Ladder1 and
                    // 16 to Ladder3, tried in that order. Ladder2 is only assigned by the upward
                    // branch above.
                    if (InputController.Get().y < 0)
                    {
                        if (SceneController.Get().GetTriggerByID(11) != null && SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObjects/Points/Ladder0");
                            flag = true;
                        }
                        else if (SceneController.Get().GetTriggerByID(13) != null && SceneController.Get().GetTriggerByID(13).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObjects/Points/Ladder1");
                            flag = true;
                        }
                        else if (SceneController.Get().GetTriggerByID(16) != null && SceneController.Get().GetTriggerByID(16).GetConnetObjectByID(1))
                        {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObjects/Points/Ladder3");
                            flag = true;
                        }
                    }
                    break;
                case Condition.EnterLabFromCorrider:
                    // Fires on the E button once interactive 301 is accepted and trigger 50
                    // exists. Either character qualifies, but only if that same character passes
                    // GetConnetObjectByID on the trigger and is also controllable and grounded.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 301 }))
                        {
                            if (SceneController.Get().GetTriggerByID(50) != null)
                            {
                                // Precedence groups this as (touches 1 && character 1 ready) ||
                                // (touches 2 && character 2 ready). A ready character 2 therefore
                                // cannot make character 1's contact count, and the reverse also
                                // holds.
                                if (SceneController.Get().GetTriggerByID(50).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                    || SceneController.Get().GetTriggerByID(50).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                                {
                                    // Hands the camera from the lab01 point controller to the
                                    // lab02 one. GetComponentsInChildren with true includes
                                    // inactive children, so the controller is found even while it
                                    // is disabled. [0] takes the first one found, so each point
                                    // object needs at least one CameraPointController below it.
                                    GameObject lab01Point = GameObject.Find("DynamicObjects/Points/lab01Point");
                                    lab01Point.GetComponentsInChildren<CameraPointController>(true)[0].enabled = false;

                                    GameObject lab02Point = GameObject.Find("DynamicObjects/Points/lab02Point");
                                    CameraPointController tmp = lab02Point.GetComponentsInChildren<CameraPointController>(true)[0];
                                    tmp.enabled = true;

                                    // CameraTrack on the main camera is disabled in the same step
                                    // as the point controllers change; the other corridor entries
                                    // below pair the two in the same way.
                                    Camera.main.GetComponent<CameraTrack>().enabled = false;

                                    // IOSMoveController movement is stopped before the branch
                                    // succeeds, as the storehouse and bedroom transitions also do.
                                    IOSMoveController.Get().SetMoving(false);

                                    // Writes save point 3 and flushes PlayerPrefs at once with
                                    // Save. Otherwise Unity would write preferences only when the
                                    // application quits, and a crash before then would lose the
                                    // value.
                                    PlayerPrefs.SetInt("SavePoint", 3);
                                    PlayerPrefs.Save();

                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.EnterLabFromCorrider_02:
                    {
                        // Unconditional setup that gives both characters judgeHeight on their
                        // follow object and labNum 2; ChangeCameraPos later turns labNum 2 into
                        // lab02Point. The as-casts require character 2 to be a DD_Character03,
                        // character 1 an ABI_Character03, and both follow objects to be
                        // Scene03FollowObject, since any other type yields null before the
                        // assignment.
                        DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
                        DD.ani.zSpacing = 0.001f;
                        (DD.follow as Scene03FollowObject).judgeHeight = true;
                        DD.labNum = 2;

                        ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                        // Character 1 also gets floorZ -1.25 and needChangeCameraY true, while
                        // character 2 only gets an ani.zSpacing of 0.001.
                        ABI.floorZ = -1.25f;
                        (ABI.follow as Scene03FollowObject).judgeHeight = true;
                        ABI.needChangeCameraY = true;
                        ABI.labNum = 2;

                        flag = true;
                    }
                    break;
                case Condition.EnterLabFromCorrider_03:
                    {
                        // Same lab01-to-lab02 camera handover and CameraTrack shutdown as
                        // EnterLabFromCorrider, but with no input, trigger or save-point step, and
                        // it re-shows the changeCha and settings UI.
                        GameObject lab01Point = GameObject.Find("DynamicObjects/Points/lab01Point");
                        lab01Point.GetComponentsInChildren<CameraPointController>(true)[0].enabled = false;

                        GameObject lab02Point = GameObject.Find("DynamicObjects/Points/lab02Point");
                        CameraPointController tmp = lab02Point.GetComponentsInChildren<CameraPointController>(true)[0];
                        tmp.enabled = true;

                        Camera.main.GetComponent<CameraTrack>().enabled = false;

                        UIController.Instance.changeCha.Visible(true);
                        UIController.Instance.settingControl.gameObject.SetActive(true);

                        flag = true;
                    }
                    break;
                case Condition.EnterLabFromCorrider_04:
                    {
                        GameObject lab01Point = GameObject.Find("DynamicObjects/Points/lab01Point");
                        lab01Point.GetComponentsInChildren<CameraPointController>(true)[0].enabled = false;

                        GameObject lab02Point = GameObject.Find("DynamicObjects/Points/lab02Point");
                        CameraPointController tmp = lab02Point.GetComponentsInChildren<CameraPointController>(true)[0];
                        tmp.enabled = true;
                        // Transform.Find reaches lab02 even while it is inactive, which
                        // GameObject.Find cannot do. It is activated on the following lines.
                        GameObject labLight02Obj = GameObject.Find("Scene_03/Lights").transform.Find("lab02").gameObject;
                        labLight02Obj.SetActive(true);
                        labLight02Obj.SetActive(true);
                        // This full-path GameObject.Find only works because lab02 was activated
                        // just above. Light is then taken with Transform.Find, so it may still be
                        // inactive until the next line.
                        GameObject labLight02Light = GameObject.Find("Scene_03/Lights/lab02").transform.Find("Light").gameObject;
                        labLight02Light.SetActive(true);

                        Camera.main.GetComponent<CameraTrack>().enabled = false;

                        // Moves the parents of triggers 28 and 29, and skeleton 4, to fixed
                        // coordinates. Moving each trigger's parent relocates the whole object
                        // that carries the trigger. These triggers are not null-checked, so both
                        // must exist when this branch runs.
                        SceneController.Get().GetTriggerByID(28).transform.parent.position = new Vector3(171.900f, 14.01932f, -1.277f);
                        SceneController.Get().GetTriggerByID(29).transform.parent.position = new Vector3(111, 11.5796f, -1.275f);
                        SceneController.Get().GetSkeletonAnimationByID(4).transform.position = new Vector3(116, 11.32f, -1.271f);

                        UIController.Instance.changeCha.Visible(true);
                        UIController.Instance.settingControl.gameObject.SetActive(true);

                        flag = true;
                    }
                    break;
                case Condition.EnterLabFromCorrider_05:
                    {
                        GameObject lab01Point = GameObject.Find("DynamicObjects/Points/lab01Point");
                        lab01Point.GetComponentsInChildren<CameraPointController>(true)[0].enabled = false;

                        GameObject lab02Point = GameObject.Find("DynamicObjects/Points/lab02Point");
                        CameraPointController tmp = lab02Point.GetComponentsInChildren<CameraPointController>(true)[0];
                        tmp.enabled = true;

                        // The fullest lab02 setup. Besides the camera handover, it activates the
                        // superarmor and lab04_kjdb children of Part2, the lab02 lights and alarm,
                        // and deactivates sence03_shiyanshi_common. The Part2 children are reached
                        // with Transform.Find, so they may start inactive.
                        GameObject.Find("Scene_03/DynamicObjects/Part2").transform.Find("superarmor").gameObject.SetActive(true);
                        GameObject.Find("Scene_03/DynamicObjects/Part2").transform.Find("lab04_kjdb").gameObject.SetActive(true);

                        GameObject labLight02Obj = GameObject.Find("Scene_03/Lights").transform.Find("lab02").gameObject;
                        labLight02Obj.SetActive(true);
                        GameObject alarmlight = GameObject.Find("Scene_03/Lights/lab02").transform.Find("alarm").gameObject;
                        alarmlight.SetActive(true);
                        // GameObject.Find skips inactive objects, so this object must still be
                        // active when the branch runs; otherwise Find returns null and SetActive
                        // is called on nothing.
                        GameObject.Find("Scene_03/StaticObjects/Part1/sence03_shiyanshi_common").SetActive(false);
                        GameObject labLight02Light = GameObject.Find("Scene_03/Lights/lab02").transform.Find("Light").gameObject;
                        // The intensity is set to 1.2 before the Light object is activated, so the
                        // light is already at that value on its first active frame.
                        Light light = labLight02Light.GetComponent<Light>();
                        light.intensity = 1.2f;
                        labLight02Light.SetActive(true);

                        GameObject.Find("Scene_03/DynamicObjects/Part2/Lifter/Light").GetComponent<Animation>().Play("lift_redlight");

                        Camera.main.GetComponent<CameraTrack>().enabled = false;

                        SceneController.Get().GetTriggerByID(28).transform.parent.position = new Vector3(171.900f, 14.01932f, -1.277f);
                        SceneController.Get().GetTriggerByID(29).transform.parent.position = new Vector3(111, 11.5796f, -1.275f);
                        SceneController.Get().GetSkeletonAnimationByID(4).transform.position = new Vector3(116, 11.32f, -1.271f);

                        UIController.Instance.changeCha.Visible(true);
                        UIController.Instance.settingControl.gameObject.SetActive(true);

                        // Starts the UI Timer at 60, the same call TriggerTimer makes. Timer is
                        // found with Transform.Find under the UI object, so it may be inactive
                        // beforehand.
                        GameObject.Find("UI Root/UI/").transform.Find("Timer").gameObject.GetComponent<TimerController>().Init(60);

                        // Two effects are spawned through EffectMgr. The first gets Vector3.zero,
                        // and the second also gets the transform of lab02Point13. A one-shot
                        // electric spark sound then plays at a fixed world point.
                        EffectMgr.Get().AddEffect(30002, Vector3.zero);

                        EffectMgr.Get().AddEffect(30003, Vector3.zero, GameObject.Find("Scene_03/DynamicObjects/Part2/Lifter/Obstacles/lab02Point13").transform);

                        AudioController.Play("machine_electricspark", new Vector3(124, 12.9f, -1));

                        flag = true;
                    }
                    break;
                case Condition.EnterLabFromCorrider_06:
                    {
                        // Same setup as EnterLabFromCorrider_02 plus one write: character 1's
                        // idleState[3] becomes ABI_stay1, the same entry PushBoomButton sets.
                        DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
                        DD.ani.zSpacing = 0.001f;
                        (DD.follow as Scene03FollowObject).judgeHeight = true;
                        DD.labNum = 2;

                        ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                        ABI.floorZ = -1.25f;
                        (ABI.follow as Scene03FollowObject).judgeHeight = true;
                        ABI.needChangeCameraY = true;
                        ABI.labNum = 2;
                        ABI.idleState[3] = "ABI_stay1";

                        flag = true;
                    }
                    break;
                case Condition.DDControlPlate:
                    // Runs on the E button once interactive 206 is accepted. Only character 2 can
                    // satisfy it, and only while trigger 20 passes GetConnetObjectByID(2) and
                    // character 2 is controllable and grounded.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 206 }))
                        {
                            DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
                            if (SceneController.Get().GetTriggerByID(20) != null && SceneController.Get().GetTriggerByID(20).GetConnetObjectByID(2) && DD.canControl && DD.isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.EnterStoreHouse:
                    // Runs on the E button with interactive 304 and trigger 52 touching character
                    // 1. Unlike most entries, character 1 needs only canControl here, not
                    // isGrounded. On success, the camera point moves from lab02 to lab04 and
                    // labNum becomes 4; ChangeCameraPos turns that into lab04Point, the point's x,
                    // y 14 and z -8.5.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 304 }))
                        { 
                            if (SceneController.Get().GetTriggerByID(52) != null && SceneController.Get().GetTriggerByID(52).GetConnetObjectByID(1))
                            {
                                ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                                if (ABI.canControl)
                                {
                                    GameObject lab02Point = GameObject.Find("DynamicObjects/Points/lab02Point");
                                    lab02Point.GetComponentsInChildren<CameraPointController>(true)[0].enabled = false;

                                    GameObject lab04Point = GameObject.Find("DynamicObjects/Points/lab04Point");
                                    CameraPointController tmp = lab04Point.GetComponentsInChildren<CameraPointController>(true)[0];
                                    tmp.enabled = true;

                                    // Leaving the ladder: ClimbLadder(false) is paired with
                                    // canLeaveLadder = true on the listener, the opposite of what
                                    // EnterLabFromStorHouse sets. needChangeCameraY is turned off
                                    // for this area. The listener cast assumes aniStateListener is
                                    // an ABI_AnimationStateListener03.
                                    ABI.ClimbLadder(false);

                                    (ABI.aniStateListener as ABI_AnimationStateListener03).canLeaveLadder = true;

                                    ABI.needChangeCameraY = false;
                                    ABI.labNum = 4;

                                    IOSMoveController.Get().SetMoving(false);

                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.EnterLabFromStorHouse:
                    // Reverse of EnterStoreHouse, gated by interactive 305 and trigger 53. This
                    // time character 1 must also be grounded. Rather than just moving the camera,
                    // it puts character 1 straight onto a ladder and rewrites the listener's climb
                    // state, so the climb starts from a fixed floor and point set.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 305 }))
                        {
                            if (SceneController.Get().GetTriggerByID(53) != null && SceneController.Get().GetTriggerByID(53).GetConnetObjectByID(1))
                            {
                                ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                                if (ABI.canControl && ABI.isGrounded)
                                {
                                    GameObject lab04Point = GameObject.Find("DynamicObjects/Points/lab04Point");
                                    lab04Point.GetComponentsInChildren<CameraPointController>(true)[0].enabled = false;

                                    GameObject lab02Point = GameObject.Find("DynamicObjects/Points/lab02Point");
                                    CameraPointController tmp = lab02Point.GetComponentsInChildren<CameraPointController>(true)[0];
                                    tmp.enabled = true;

                                    // Puts character 1 on a ladder. The listener writes that
                                    // follow set it to floor 3 of 4, take its climb points from
                                    // ladderDic[2] and forbid leaving the ladder. All four writes
                                    // assume aniStateListener is an ABI_AnimationStateListener03
                                    // and that ladderDic has key 2.
                                    ABI.ClimbLadder(true);
                                    // Rotation is reset to Quaternion.identity as the character is
                                    // put on the ladder, so any rotation it had before does not
                                    // carry onto the climb.
                                    ABI.transform.rotation = Quaternion.identity;

                                    (ABI.aniStateListener as ABI_AnimationStateListener03).curFloor = 3;
                                    (ABI.aniStateListener as ABI_AnimationStateListener03).floorCount = 4;
                                    (ABI.aniStateListener as ABI_AnimationStateListener03).m_ClimbPointArray = (ABI.aniStateListener as ABI_AnimationStateListener03).ladderDic[2];
                                    (ABI.aniStateListener as ABI_AnimationStateListener03).canLeaveLadder = false;

                                    // Back in lab02: needChangeCameraY is on again and labNum is
                                    // 2. IOSMoveController movement is stopped after flag is set,
                                    // which does not change the result, because the switch has not
                                    // returned yet.
                                    ABI.needChangeCameraY = true;
                                    ABI.labNum = 2;
                                    flag = true;
                                    IOSMoveController.Get().SetMoving(false);
                                }
                            }
                        }
                    }
                    break;
                // Places the camera for the lab the current character is in. labNum is read from
                // character 1 when curCharacter.ani.globalID is 1, otherwise from character 2, and
                // is spliced into the point name. Example: labNum 3 builds
                // DynamicObjects/Points/lab03Point and moves the camera to (218.2, 13.6, -11).
                // This branch succeeds on every call.
                case Condition.ChangeCameraPos:

                    // -1 is only a starting value, because both branches below overwrite it; the
                    // name is therefore always built from a character's stored labNum.
                    int labNum = -1;
                    if (SceneController.Get().curCharacter.ani.globalID == 1)
                    {
                        labNum = (SceneController.Get().GetCharacterByID(1) as ABI_Character03).labNum;
                    }
                    else
                    {
                        labNum = (SceneController.Get().GetCharacterByID(2) as DD_Character03).labNum;
                    }

                    // GameObject.Find returns null when no active object has this path, for
                    // example when labNum holds a number with no matching point. The else branch
                    // then turns camera following off instead of targeting a point.
                    GameObject point = GameObject.Find("DynamicObjects/Points/lab0" + labNum + "Point");
                    if (point != null)
                    {
                        CameraPointController pointController = point.GetComponentsInChildren<CameraPointController>(true)[0];
                        pointController.enabled = true;
                        // Update is called directly right after enabling the controller, so its
                        // work is applied in this tick instead of waiting for Unity's next Update
                        // pass.
                        pointController.Update();

                        // The camera controller is pointed at the lab point and following is
                        // enabled, so from now on the camera's target is that point transform.
                        CameraController camController = Camera.main.GetComponent<CameraController>();
                        camController.SetTarget(point.transform);
                        camController.followEnable = true;
                    }
                    else
                    {
                        Camera.main.GetComponent<CameraController>().followEnable = false;
                    }

                    Vector3 newPos = Vector3.zero;

                    // Fixed per-lab camera positions. Labs 2 and 4 keep the point's x and use
                    // fixed y and z: 16.12 and -10.1 for lab 2, 14 and -8.5 for lab 4. Lab 3 is
                    // fully fixed. Any other labNum leaves newPos at Vector3.zero, so the camera
                    // is moved to the world origin. Labs 2 and 4 read point.transform, so they
                    // rely on the point having been found.
                    switch (labNum)
                    {
                        case 2:              
                            newPos = new Vector3(point.transform.position.x, 16.12f, -10.1f);
                            break;
                        case 3:
                            newPos = new Vector3(218.2f, 13.6f, -11);
                            break;
                        case 4:
                            newPos = new Vector3(point.transform.position.x, 14f, -8.5f);
                            break;
                    }

                    Camera.main.transform.position = newPos;

                    flag = true;
                    break;
                case Condition.EnterBedRoom:
                    // Runs on the E button with interactive 302 and trigger 51 touching a
                    // controllable, grounded character 1. It disables the lab02 point controller
                    // without enabling another one, and sets labNum 3. Lab 3 is the only lab whose
                    // camera position in ChangeCameraPos does not depend on the point's x.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 302 }))
                        {
                            if (SceneController.Get().GetTriggerByID(51) != null && SceneController.Get().GetTriggerByID(51).GetConnetObjectByID(1))
                            {
                                ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                                if (SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                                {
                                    GameObject lab02Point = GameObject.Find("DynamicObjects/Points/lab02Point");
                                    lab02Point.GetComponentsInChildren<CameraPointController>(true)[0].enabled = false;

                                    ABI.needChangeCameraY = false;
                                    ABI.labNum = 3;

                                    IOSMoveController.Get().SetMoving(false);

                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.EnterLabFromBedRoom:
                    // Mirror of EnterBedRoom through interactive 303 and trigger 54. It re-enables
                    // the lab02 point controller and restores labNum 2 and needChangeCameraY, so a
                    // later ChangeCameraPos targets lab02Point again.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 303 }))
                        {
                            if (SceneController.Get().GetTriggerByID(54) != null && SceneController.Get().GetTriggerByID(54).GetConnetObjectByID(1))
                            {
                                ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                                if (SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                                {
                                    GameObject lab02Point = GameObject.Find("DynamicObjects/Points/lab02Point");
                                    lab02Point.GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;

                                    ABI.needChangeCameraY = true;
                                    ABI.labNum = 2;

                                    IOSMoveController.Get().SetMoving(false);

                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.ABIPickUp:
                    // Pick-up for character 1 on the E button, blocked while climbing. Candidates
                    // are tried in order: interactive 203 with trigger 28, then 204 with trigger
                    // 29. A candidate is refused when character 2 already holds a tiny object
                    // whose pickUpItemTriggerID is the same trigger. The chosen trigger ID is
                    // stored on character 1 for the pick-up that follows.
                    if (InputController.Get().Ebutton)
                    {
                        ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;

                        if (ABI.canControl && ABI.isGrounded && !ABI.WhetherClimbLadder())
                        {
                            DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;

                            if (SceneController.Get().JudgeInteractiveByID(new int[1] { 203 }))
                            {
                                if (SceneController.Get().GetTriggerByID(28) != null && SceneController.Get().GetTriggerByID(28).GetConnetObjectByID(1))
                                {
                                    // This refusal keeps both characters from claiming the same
                                    // item. Example: 28 and 29 are both in reach and character 2
                                    // holds 28. The first check leaves flag false, and the block
                                    // below then stores 29.
                                    if (DD.holdTinyObject && DD.pickUpItemTriggerID == 28)
                                    {
                                        flag = false;
                                    }
                                    else
                                    {
                                        ABI.pickUpItemTriggerID = 28;
                                        flag = true;
                                    }
                                }
                            }
                            // The fallback only runs while flag is still false, so trigger 28
                            // takes priority over 29 whenever both qualify.
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 204 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(29) != null && SceneController.Get().GetTriggerByID(29).GetConnetObjectByID(1))
                                    {
                                        if (DD.holdTinyObject && DD.pickUpItemTriggerID == 29)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            ABI.pickUpItemTriggerID = 29;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            // Clearing Ebutton after a successful pick-up consumes the press, so
                            // later reads of Ebutton see it released until InputController sets it
                            // again. A failed attempt leaves the press in place for other checks.
                            if (flag)
                            {
                                InputController.Get().Ebutton = false;
                            }
                        }
                    }
                    break;
                case Condition.ABIPickUp2:
                    // Single-candidate version for interactive 205 and trigger 32. It has the same
                    // ladder block and the same refusal when character 2 already holds item 32.
                    // Here Ebutton is cleared inside the success branch rather than after the
                    // candidate checks.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 205 }))
                        {
                            ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                            DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;

                            if (ABI.canControl && ABI.isGrounded && !ABI.WhetherClimbLadder())
                            {
                                if (SceneController.Get().GetTriggerByID(32) != null && SceneController.Get().GetTriggerByID(32).GetConnetObjectByID(1))
                                {
                                    if (DD.holdTinyObject && DD.pickUpItemTriggerID == 32)
                                    {
                                        flag = false;
                                    }
                                    else
                                    {
                                        ABI.pickUpItemTriggerID = 32;
                                        InputController.Get().Ebutton = false;
                                        flag = true;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case Condition.ABIThrowAway:
                    // T button throw for character 1 near trigger 28 or 29. It checks only that
                    // something is held, not which item, so holding the item from trigger 28 while
                    // standing at trigger 29 still succeeds. Tbutton is not cleared by this
                    // branch.
                    if (InputController.Get().Tbutton)
                    {
                        if ((SceneController.Get().GetTriggerByID(28) != null && SceneController.Get().GetTriggerByID(28).GetConnetObjectByID(1))
                            || (SceneController.Get().GetTriggerByID(29) != null && SceneController.Get().GetTriggerByID(29).GetConnetObjectByID(1)))
                        {
                            Character ABI = SceneController.Get().GetCharacterByID(1);
                            if (ABI.canControl && ABI.isGrounded && ABI.holdTinyObject && !ABI.WhetherClimbLadder())
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.ABIThrowAway2:
                    // Same throw test as ABIThrowAway, limited to trigger 32.
                    if (InputController.Get().Tbutton)
                    {
                        if (SceneController.Get().GetTriggerByID(32) != null && SceneController.Get().GetTriggerByID(32).GetConnetObjectByID(1))
                        {
                            Character ABI = SceneController.Get().GetCharacterByID(1);
                            if (ABI.canControl && ABI.isGrounded && ABI.holdTinyObject && !ABI.WhetherClimbLadder())
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.InterActWithControl:
                    // Runs on the E button with interactive 207. Trigger 31 must exist and be
                    // touched by a character that is itself controllable and grounded.
                    // JudgeMachineStart and HasSaveChamberlain succeed only once
                    // GetTriggerByID(31) returns null, and from then on this branch can no longer
                    // pass.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 207 }))
                        {
                            if (SceneController.Get().GetTriggerByID(31) != null &&
                                (SceneController.Get().GetTriggerByID(31).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                || SceneController.Get().GetTriggerByID(31).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.JudgeHoldIpad:
                    // Looks only at the current character, chosen by curCharacter.ani.globalID,
                    // and asks whether the tiny object it holds carries a SceneTrigger with
                    // triggerID 29. Unlike DDHoldRobotHead, it reads the ID from the held object
                    // itself rather than from pickUpItemTriggerID, and it null-checks the
                    // SceneTrigger it finds.
                    if (SceneController.Get().curCharacter.ani.globalID == 1)
                    {
                        ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                        if (ABI.holdTinyObject)
                        {
                            SceneTrigger trigger = ABI.tinyObject.GetComponentInChildren<SceneTrigger>();

                            if (trigger != null && trigger.triggerID == 29)
                            {
                                flag = true;
                            }
                        }
                    }
                    else
                    {
                        DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
                        if (DD.holdTinyObject)
                        {
                            SceneTrigger trigger = DD.tinyObject.GetComponentInChildren<SceneTrigger>();

                            if (trigger != null && trigger.triggerID == 29)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.InterActWithCover:
                    // Runs on the E button with interactive 208 and trigger 33, for either ready
                    // character. ChatWithJamie accepts the same interactive 208 but tests trigger
                    // 74, so the trigger is what separates the two.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 208 }))
                        {
                            if (SceneController.Get().GetTriggerByID(33) != null &&
                                (SceneController.Get().GetTriggerByID(33).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                || SceneController.Get().GetTriggerByID(33).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.ABIOrDDHoldHead:
                    // Succeeds if either character holds a tiny object whose child SceneTrigger
                    // has ID 32; character 1 is tested first. holdTinyObject comes first in each
                    // expression, so tinyObject is read only while something is held.
                    ABI_Character03 ABI_1 = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                    flag = ABI_1.holdTinyObject && ABI_1.tinyObject.GetComponentInChildren<SceneTrigger>().triggerID == 32;
                    if (!flag)
                    {
                        DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
                        flag = DD.holdTinyObject && DD.tinyObject.GetComponentInChildren<SceneTrigger>().triggerID == 32;
                    }
                    // On success, both characters' follow targets are cleared with
                    // SetTarget(null), the same step HasScan and TriggerCamAni take.
                    if (flag)
                    {
                        SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                        SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                    }
                    break;
                case Condition.DDHoldRobotHead:
                    // Reads character 2's stored pickUpItemTriggerID instead of inspecting the
                    // held object. That ID is 32 after DDPickUp chose trigger 32. ABIHoldRobotHead
                    // is the character 1 counterpart.
                    DD_Character03 DD_1 = SceneController.Get().GetCharacterByID(2) as DD_Character03;
                    flag = DD_1.holdTinyObject && DD_1.pickUpItemTriggerID == 32;
                    break;
                case Condition.TriggerTV:
                    // No input is needed: succeeds while trigger 34 exists, passes
                    // GetConnetObjectByID(1), and character 1 is grounded. canControl is not
                    // checked here.
                    flag = (SceneController.Get().GetTriggerByID(34) != null && SceneController.Get().GetTriggerByID(34).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded);
                    break;
                case Condition.InterActWithTV:
                    // Runs on the E button with interactive 202 and trigger 35. Only character 1,
                    // controllable and grounded, can pass.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 202 }))
                        {
                            if (SceneController.Get().GetTriggerByID(35) != null && SceneController.Get().GetTriggerByID(35).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.ABIReadCard:
                    // Runs on the E button with interactive 201 and trigger 36 for character 1.
                    // The trigger ID goes into pickUpItemTriggerID just as for pick-ups, so later
                    // checks of that field see 36 until another branch overwrites it.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 201 }))
                        {
                            if (SceneController.Get().GetTriggerByID(36) != null && SceneController.Get().GetTriggerByID(36).GetConnetObjectByID(1))
                            {
                                ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                                if (ABI.canControl && ABI.isGrounded)
                                {
                                    ABI.pickUpItemTriggerID = 36;
                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.TriggerLift:
                    // Unconditional scene change: moves the LeftBorder point and DoorObstacle to
                    // fixed positions and disables the LiftMask sprite. GameObject.Find skips
                    // inactive objects, so this must run before PressElevatorOutside deactivates
                    // DoorObstacle, or the lookup returns null.
                    GameObject.Find("Scene_03/StaticObjects/Points/LeftBorder").transform.position = new Vector3(102.32f, 0, 0);
                    GameObject.Find("Scene_03/Obstacles/lab02/DoorObstacle").transform.position = new Vector3(131.25f, 13.29f, -1.5f);
                    GameObject.Find("Scene_03/StaticObjects/Part1/lab02/LiftMask").GetComponent<SpriteRenderer>().enabled = false;
                    flag = true;

                    break;
                case Condition.TriggerLookDown:
                    // Same shape as TriggerTV, but on trigger 37.
                    flag = (SceneController.Get().GetTriggerByID(37) != null && SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).isGrounded);
                    break;
                case Condition.DDPickUp:
                    // Character 2 counterpart of ABIPickUp, with three candidates in priority
                    // order: interactive 203 with trigger 28, 204 with 29, and 205 with 32. Each
                    // is refused when character 1 already holds a tiny object with that
                    // pickUpItemTriggerID. No ladder check is made for character 2.
                    if (InputController.Get().Ebutton)
                    {
                        DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;

                        if (DD.canControl && DD.isGrounded)
                        {
                            ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;

                            if (SceneController.Get().JudgeInteractiveByID(new int[1] { 203 }))
                            {
                                if (SceneController.Get().GetTriggerByID(28) != null && SceneController.Get().GetTriggerByID(28).GetConnetObjectByID(2))
                                {
                                    if (ABI.holdTinyObject && ABI.pickUpItemTriggerID == 28)
                                    {
                                        flag = false;
                                    }
                                    else
                                    {
                                        DD.pickUpItemTriggerID = 28;
                                        flag = true;
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 204 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(29) != null && SceneController.Get().GetTriggerByID(29).GetConnetObjectByID(2))
                                    {
                                        if (ABI.holdTinyObject && ABI.pickUpItemTriggerID == 29)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            DD.pickUpItemTriggerID = 29;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 205 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(32) != null && SceneController.Get().GetTriggerByID(32).GetConnetObjectByID(2))
                                    {
                                        if (ABI.holdTinyObject && ABI.pickUpItemTriggerID == 32)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            DD.pickUpItemTriggerID = 32;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            // As in ABIPickUp, a successful pick-up consumes the E press, and a
                            // failed one leaves it set.
                            if (flag)
                            {
                                InputController.Get().Ebutton = false;
                            }
                        }
                    }
                    break;
                case Condition.DDThrowAway:
                    // T button throw for character 2 near any of triggers 28, 29 or 32. Like
                    // ABIThrowAway, it does not match the held item to the trigger, and it has no
                    // ladder condition.
                    if (InputController.Get().Tbutton)
                    {
                        if ((SceneController.Get().GetTriggerByID(28) != null && SceneController.Get().GetTriggerByID(28).GetConnetObjectByID(2))
                            || (SceneController.Get().GetTriggerByID(29) != null && SceneController.Get().GetTriggerByID(29).GetConnetObjectByID(2))
                            || (SceneController.Get().GetTriggerByID(32) != null && SceneController.Get().GetTriggerByID(32).GetConnetObjectByID(2)))
                        {
                            Character DD = SceneController.Get().GetCharacterByID(2);
                            if (DD.canControl && DD.isGrounded && DD.holdTinyObject)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.DDReadCard:
                    // Character 2 version of ABIReadCard on the same interactive 201 and trigger
                    // 36. It stores 36 in character 2's pickUpItemTriggerID.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 201 }))
                        {
                            if (SceneController.Get().GetTriggerByID(36) != null && SceneController.Get().GetTriggerByID(36).GetConnetObjectByID(2))
                            {
                                DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
                                if (DD.canControl && DD.isGrounded)
                                {
                                    DD.pickUpItemTriggerID = 36;
                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.PressElevatorOutside:
                    // Runs on the E button with interactive 212 and trigger 38, for either ready
                    // character, and only while ElevatorController.Instance.curFloor is 1. On any
                    // other floor it fails even when everything else holds.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 212 }))
                        {
                            if (SceneController.Get().GetTriggerByID(38) != null)
                            {
                                if (SceneController.Get().GetTriggerByID(38).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                    || SceneController.Get().GetTriggerByID(38).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                                {
                                    if (ElevatorController.Instance.curFloor == 1)
                                    {
                                        // The open animation on skeleton 10 starts only if its
                                        // listener is not already in the open state, so repeated
                                        // presses do not restart it; the branch succeeds either
                                        // way. DoorObstacle is deactivated in the same step, after
                                        // which GameObject.Find can no longer reach it by path.
                                        AnimationStateListener ani = SceneController.Get().GetSkeletonAnimationByID(10).GetComponent<AnimationStateListener>();
                                        if (ani.curState != "open")
                                        {
                                            SceneController.Get().PlayAnimation(10, "open", false);
                                            GameObject.Find("Scene_03/Obstacles/lab02/DoorObstacle").SetActive(false);
                                        }
                                        flag = true;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case Condition.GetElevatorPanel:
                    // Triggered by vertical input rather than the E button. Both interactive IDs,
                    // 214 and 215, are passed in one array. Trigger 39 must pass
                    // GetConnetObjectByID(1) with character 1 controllable and grounded.
                    if (InputController.Get().y != 0)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[2] { 214, 215 }))
                        {
                            if (SceneController.Get().GetTriggerByID(39) != null && SceneController.Get().GetTriggerByID(39).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.ElevatorUp:
                    // Sets the elevator direction flag to true, plays the button panel's
                    // TweenScale in reverse and calls DisablePanel. It succeeds every time, with
                    // no input or floor check.
                    ElevatorController.Instance.direction = true;
                    GameObject.Find("Scene_03/DynamicObjects/Part2/Lifter/buttonPanel").GetComponent<TweenScale>().PlayReverse();
                    ElevatorController.Instance.DisablePanel();
                    flag = true;
                    break;
                case Condition.ElevatorDown:
                    // Identical to ElevatorUp except that direction is set to false.
                    ElevatorController.Instance.direction = false;
                    GameObject.Find("Scene_03/DynamicObjects/Part2/Lifter/buttonPanel").GetComponent<TweenScale>().PlayReverse();
                    ElevatorController.Instance.DisablePanel();
                    flag = true;
                    break;
                case Condition.RemoveTube:
                    // Runs on the E button with interactive 217 and trigger 41. Only a
                    // controllable, grounded character 2 can pass.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 217 }))
                        {
                            if (SceneController.Get().GetTriggerByID(41) != null && SceneController.Get().GetTriggerByID(41).GetConnetObjectByID(2)
                                && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.JudgeDDMove:
                    // Succeeds when the elevator is on floor 1 and trigger 42 passes
                    // GetConnetObjectByID(2). There is no input, control or grounding check.
                    flag = (ElevatorController.Instance.curFloor == 1 && SceneController.Get().GetTriggerByID(42) != null && SceneController.Get().GetTriggerByID(42).GetConnetObjectByID(2));
                    break;
                case Condition.DDMoveRight:
                    // Fails on each tick until character 2's x reaches 131.1; for example, x
                    // 131.05 fails and x 131.1 succeeds. Character 2 is then parented under the
                    // elevator's Obstacles child. SetParent keeps the world position by default,
                    // and since Unity moves children with their parent, later elevator motion
                    // carries the character along.
                    if (SceneController.Get().GetCharacterByID(2).transform.position.x >= 131.1f)
                    {
                        SceneController.Get().GetCharacterByID(2).transform.SetParent(ElevatorController.Instance.transform.Find("Obstacles"));
                        flag = true;
                    }
                    break;
                case Condition.InitLabout:
                    {
                        // One-shot setup. It enables the laboutPoint camera controller, locks
                        // rotation on both characters, shows the changeCha and settings UI and
                        // switches character immediately, calls HideSomePart on skeleton 20's
                        // JamieoutController, and finally makes character 1 current.
                        GameObject labout = GameObject.Find("DynamicObjects/Points/laboutPoint");
                        labout.GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;

                        SceneController.Get().GetCharacterByID(1).lockRotation = true;

                        SceneController.Get().GetCharacterByID(2).lockRotation = true;

                        UIController.Instance.changeCha.Visible(true);
                        UIController.Instance.changeCha.ChangeCharacterImmediately(true);
                        UIController.Instance.settingControl.gameObject.SetActive(true);

                        SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieoutController>().HideSomePart();

                        // curCharacter is assigned after ChangeCharacterImmediately, so
                        // SceneController ends this step with character 1 as current whatever that
                        // call selected.
                        SceneController.Get().curCharacter = SceneController.Get().GetCharacterByID(1);

                        flag = true;
                    }
                    break;
                case Condition.LaboutABIPickUp:
                    // Six-candidate version of ABIPickUp for character 1. The interactive/trigger
                    // pairs are tried in priority order: 221/44, 220/45, 219/46, 228/90, 229/91,
                    // 230/92. Each is refused if character 2 holds a tiny object with the same
                    // pickUpItemTriggerID, and the first acceptable one is stored on character 1.
                    if (InputController.Get().Ebutton)
                    {
                        ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;

                        if (ABI.canControl && ABI.isGrounded && !ABI.WhetherClimbLadder())
                        {
                            DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;

                            if (SceneController.Get().JudgeInteractiveByID(new int[1] { 221 }))
                            {
                                if (SceneController.Get().GetTriggerByID(44) != null && SceneController.Get().GetTriggerByID(44).GetConnetObjectByID(1))
                                {
                                    if (DD.holdTinyObject && DD.pickUpItemTriggerID == 44)
                                    {
                                        flag = false;
                                    }
                                    else
                                    {
                                        ABI.pickUpItemTriggerID = 44;
                                        flag = true;
                                    }
                                }
                            }
                            // Each fallback block runs only while flag is false, so a qualifying
                            // higher-priority trigger shadows the rest. Example: 46 and 91 are in
                            // reach and character 2 holds 46. The 46 block refuses, 90 is skipped
                            // because it is not reachable, and 91 is stored.
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 220 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(45) != null && SceneController.Get().GetTriggerByID(45).GetConnetObjectByID(1))
                                    {
                                        if (DD.holdTinyObject && DD.pickUpItemTriggerID == 45)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            ABI.pickUpItemTriggerID = 45;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 219 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(46) != null && SceneController.Get().GetTriggerByID(46).GetConnetObjectByID(1))
                                    {
                                        if (DD.holdTinyObject && DD.pickUpItemTriggerID == 46)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            ABI.pickUpItemTriggerID = 46;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 228 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(90) != null && SceneController.Get().GetTriggerByID(90).GetConnetObjectByID(1))
                                    {
                                        if (DD.holdTinyObject && DD.pickUpItemTriggerID == 90)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            ABI.pickUpItemTriggerID = 90;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 229 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(91) != null && SceneController.Get().GetTriggerByID(91).GetConnetObjectByID(1))
                                    {
                                        if (DD.holdTinyObject && DD.pickUpItemTriggerID == 91)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            ABI.pickUpItemTriggerID = 91;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 230 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(92) != null && SceneController.Get().GetTriggerByID(92).GetConnetObjectByID(1))
                                    {
                                        if (DD.holdTinyObject && DD.pickUpItemTriggerID == 92)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            ABI.pickUpItemTriggerID = 92;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            // Success also sets talkCantMove to false on skeleton 20's
                            // JamieoutController. LaboutDDPickUp does not, so only character 1's
                            // pick-up here changes that flag.
                            if (flag)
                            {
                                SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieoutController>().talkCantMove = false;
                                InputController.Get().Ebutton = false;
                            }
                        }
                    }
                    break;
                case Condition.LaboutDDPickUp:
                    // Character 2 mirror of LaboutABIPickUp, with the same six candidates and
                    // priority. It refuses any item character 1 already holds according to
                    // pickUpItemTriggerID, and has no ladder test.
                    if (InputController.Get().Ebutton)
                    {
                        DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;

                        if (DD.canControl && DD.isGrounded)
                        {
                            ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;

                            if (SceneController.Get().JudgeInteractiveByID(new int[1] {221 }))
                            {
                                if (SceneController.Get().GetTriggerByID(44) != null && SceneController.Get().GetTriggerByID(44).GetConnetObjectByID(2))
                                {
                                    if (ABI.holdTinyObject && ABI.pickUpItemTriggerID == 44)
                                    {
                                        flag = false;
                                    }
                                    else
                                    {
                                        DD.pickUpItemTriggerID = 44;
                                        flag = true;
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 220 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(45) != null && SceneController.Get().GetTriggerByID(45).GetConnetObjectByID(2))
                                    {
                                        if (ABI.holdTinyObject && ABI.pickUpItemTriggerID == 45)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            DD.pickUpItemTriggerID = 45;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 219 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(46) != null && SceneController.Get().GetTriggerByID(46).GetConnetObjectByID(2))
                                    {
                                        if (ABI.holdTinyObject && ABI.pickUpItemTriggerID == 46)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            DD.pickUpItemTriggerID = 46;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 228 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(90) != null && SceneController.Get().GetTriggerByID(90).GetConnetObjectByID(2))
                                    {
                                        if (ABI.holdTinyObject && ABI.pickUpItemTriggerID == 90)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            DD.pickUpItemTriggerID = 90;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 229 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(91) != null && SceneController.Get().GetTriggerByID(91).GetConnetObjectByID(2))
                                    {
                                        if (ABI.holdTinyObject && ABI.pickUpItemTriggerID == 91)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            DD.pickUpItemTriggerID = 91;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(new int[1] { 230 }))
                                {
                                    if (SceneController.Get().GetTriggerByID(92) != null && SceneController.Get().GetTriggerByID(92).GetConnetObjectByID(2))
                                    {
                                        if (ABI.holdTinyObject && ABI.pickUpItemTriggerID == 92)
                                        {
                                            flag = false;
                                        }
                                        else
                                        {
                                            DD.pickUpItemTriggerID = 92;
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (flag)
                            {
                                InputController.Get().Ebutton = false;
                            }
                        }
                    }
                    break;
                case Condition.LaboutABIThrowAway:
                    // T button throw for character 1 near any of the six lab-out triggers 44, 45,
                    // 46, 90, 91 or 92. The held item is not matched against the trigger, and
                    // climbing a ladder blocks the throw.
                    if (InputController.Get().Tbutton)
                    {
                        if ((SceneController.Get().GetTriggerByID(44) != null && SceneController.Get().GetTriggerByID(44).GetConnetObjectByID(1))
                            || (SceneController.Get().GetTriggerByID(45) != null && SceneController.Get().GetTriggerByID(45).GetConnetObjectByID(1))
                            || (SceneController.Get().GetTriggerByID(46) != null && SceneController.Get().GetTriggerByID(46).GetConnetObjectByID(1))
                            || (SceneController.Get().GetTriggerByID(90) != null && SceneController.Get().GetTriggerByID(90).GetConnetObjectByID(1))
                            || (SceneController.Get().GetTriggerByID(91) != null && SceneController.Get().GetTriggerByID(91).GetConnetObjectByID(1))
                            || (SceneController.Get().GetTriggerByID(92) != null && SceneController.Get().GetTriggerByID(92).GetConnetObjectByID(1)))
                        {
                            Character ABI = SceneController.Get().GetCharacterByID(1);
                            if (ABI.canControl && ABI.isGrounded && ABI.holdTinyObject && !ABI.WhetherClimbLadder())
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.LaboutDDThrowAway:
                    // Character 2 version over the same six triggers, without the ladder
                    // condition.
                    if (InputController.Get().Tbutton)
                    {
                        if ((SceneController.Get().GetTriggerByID(44) != null && SceneController.Get().GetTriggerByID(44).GetConnetObjectByID(2))
                            || (SceneController.Get().GetTriggerByID(45) != null && SceneController.Get().GetTriggerByID(45).GetConnetObjectByID(2))
                            || (SceneController.Get().GetTriggerByID(46) != null && SceneController.Get().GetTriggerByID(46).GetConnetObjectByID(2))
                            || (SceneController.Get().GetTriggerByID(90) != null && SceneController.Get().GetTriggerByID(90).GetConnetObjectByID(2))
                            || (SceneController.Get().GetTriggerByID(91) != null && SceneController.Get().GetTriggerByID(91).GetConnetObjectByID(2))
                            || (SceneController.Get().GetTriggerByID(92) != null && SceneController.Get().GetTriggerByID(92).GetConnetObjectByID(2)))
                        {
                            Character DD = SceneController.Get().GetCharacterByID(2);
                            if (DD.canControl && DD.isGrounded && DD.holdTinyObject)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.LaboutABIInterActWithJamie:
                    // Runs on the E button with interactive 218 and trigger 47. Only a ready
                    // character 1 can pass.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 218 }))
                        {
                            if (SceneController.Get().GetTriggerByID(47) != null && SceneController.Get().GetTriggerByID(47).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.ABIHoldObject:
                    // Plain read of character 1's holdTinyObject, with no check of which item is
                    // held.
                    flag = SceneController.Get().GetCharacterByID(1).holdTinyObject;
                    break;
                case Condition.LaboutDDInterActWithJamie:
                    // Same interactive 218 and trigger 47 as LaboutABIInterActWithJamie, but only
                    // for a ready character 2.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 218 }))
                        {
                            if (SceneController.Get().GetTriggerByID(47) != null && SceneController.Get().GetTriggerByID(47).GetConnetObjectByID(2)
                                && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.DDHoldObject:
                    // Character 2 counterpart of ABIHoldObject.
                    flag = SceneController.Get().GetCharacterByID(2).holdTinyObject;
                    break;
                case Condition.GoBackSaveJamie:
                    // Position test with no input: trigger 48 must exist and be touched by a
                    // character that is itself controllable and grounded.
                    flag = (SceneController.Get().GetTriggerByID(48) != null &&
                        (SceneController.Get().GetTriggerByID(48).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                        || SceneController.Get().GetTriggerByID(48).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded));
                    break;
                case Condition.TriggerCamAni:
                    // Fires as soon as either character touches trigger 49, with no control or
                    // grounding check. It starts the Scene03CameraAnim on labToFarmPoint from the
                    // camera's current position, detaches both followers and saves point 8.
                    if (SceneController.Get().GetTriggerByID(49) != null)
                    {
                        if (SceneController.Get().GetTriggerByID(49).GetConnetObjectByID(1)
                            || SceneController.Get().GetTriggerByID(49).GetConnetObjectByID(2))
                            {
                            // labToFarmPoint is taken with Transform.Find under Points, which also
                            // returns inactive children, so it need not be active beforehand.
                            GameObject labToFarmPointGO = GameObject.Find("Scene_03/DynamicObjects/Points").transform.Find("labToFarmPoint").gameObject;
                            labToFarmPointGO.GetComponent<Scene03CameraAnim>().StartMove(Camera.main.transform.position);

                            SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                            SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);

                            // SavePoint 8 is flushed immediately, like the 3 written by
                            // EnterLabFromCorrider and the 0 written by JumpToScene_04.
                            PlayerPrefs.SetInt("SavePoint", 8);
                            PlayerPrefs.Save();
                            flag = true;
                        }
                    }
                    break;
                // The only branch that can return Running. It keeps the task in progress on each
                // tick until character 1's completeCamAni becomes true. Then it clears
                // holdTinyObject on both characters and, if UIController has a throwCtrl, resets
                // its two pick-up flags and hides it. The early return skips the flag mapping at
                // the end of OnUpdate.
                case Condition.CamAniComplete:
                    {
                        ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                        if (ABI.completeCamAni)
                        {
                            SceneController.Get().GetCharacterByID(1).holdTinyObject = false;
                            SceneController.Get().GetCharacterByID(2).holdTinyObject = false;
                            if (UIController.Instance.throwCtrl != null)
                            {
                                UIController.Instance.throwCtrl.ABIPickUp = false;
                                UIController.Instance.throwCtrl.DDPickUp = false;
                                UIController.Instance.throwCtrl.gameObject.SetActive(false);
                            }
                            flag = true;
                        }
                        else
                        {
                            return TaskStatus.Running;
                        }
                    }
                    break;
                case Condition.EnterVilla:
                    // Runs on the E button with interactive 306 or 307, passed together, and
                    // trigger 55. Besides control and grounding, the touching character must be at
                    // an exact depth: z -1.15 for character 1, -1.10 for character 2. The float
                    // test is exact equality, so z -1.1500001 fails. Success enables the
                    // villaPoint camera controller.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[2] { 306, 307 }))
                        {
                            if (SceneController.Get().GetTriggerByID(55) != null)
                            {
                                if (SceneController.Get().GetTriggerByID(55).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                && SceneController.Get().GetCharacterByID(1).transform.position.z == -1.15f
                                || SceneController.Get().GetTriggerByID(55).GetConnetObjectByID(2)
                                && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded
                                && SceneController.Get().GetCharacterByID(2).transform.position.z == -1.10f)
                                {
                                    GameObject.Find("DynamicObjects/Points/villaPoint").GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;
                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.ExitVilla:
                    // Runs on the E button with interactive 308 and trigger 56, for either ready
                    // character, with no depth test. It disables the villaPoint controller that
                    // EnterVilla enabled.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 308 }))
                        {
                            if (SceneController.Get().GetTriggerByID(56) != null)
                            {
                                if (SceneController.Get().GetTriggerByID(56).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                || SceneController.Get().GetTriggerByID(56).GetConnetObjectByID(2)
                                && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                                {
                                    GameObject.Find("DynamicObjects/Points/villaPoint").GetComponentsInChildren<CameraPointController>(true)[0].enabled = false;
                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.InteractWithTurtle:
                    // Runs on the E button with interactive 222 and trigger 61, for either
                    // controllable, grounded character.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 222 }))
                        {
                            if (SceneController.Get().GetTriggerByID(61) != null &&
                                (SceneController.Get().GetTriggerByID(61).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                || SceneController.Get().GetTriggerByID(61).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.WhetherTurtleStartUp:
                    // Waits on the startUp flag of skeleton 22's Turtle_AnimationStateListener,
                    // which InteractWithTurtleControl sets. Once startUp is true, it marks
                    // knowCode on skeleton 25's TurtleUI listener, which WhetherKnowCode reads
                    // later, and succeeds.
                    if (SceneController.Get().GetSkeletonAnimationByID(22).GetComponent<Turtle_AnimationStateListener>().startUp)
                    {
                        TurtleUI_AnimationStateListener ani = SceneController.Get().GetSkeletonAnimationByID(25).GetComponent<TurtleUI_AnimationStateListener>();
                        ani.knowCode = true;
                        // The password UI is shown only while no code has been entered: its
                        // TweenScale and TweenAlpha play forward and its Exit child is activated.
                        // Exit is found with Transform.Find, so it may be inactive before this.
                        // CloseTurtleUI plays the same two tweens in reverse.
                        if (!ani.hasInputCode)
                        {
                            GameObject passwordGo = GameObject.Find("UI Root/UI/Password");
                            passwordGo.GetComponent<TweenScale>().PlayForward();
                            passwordGo.GetComponent<TweenAlpha>().PlayForward();
                            passwordGo.transform.Find("Exit").gameObject.SetActive(true);
                        }
                        flag = true;
                    }
                    break;
                case Condition.InteractWithCoat:
                    // Runs on the E button with interactive 225 and trigger 63, for either ready
                    // character.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 225 }))
                        {
                            if (SceneController.Get().GetTriggerByID(63) != null &&
                                (SceneController.Get().GetTriggerByID(63).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                || SceneController.Get().GetTriggerByID(63).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.InteractWithHat:
                    // Same shape as InteractWithCoat, with interactive 224 and trigger 64.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 224 }))
                        {
                            if (SceneController.Get().GetTriggerByID(64) != null &&
                                (SceneController.Get().GetTriggerByID(64).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                || SceneController.Get().GetTriggerByID(64).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.InteractWithTurtleControl:
                    // Runs on the E button with interactive 223 and trigger 65; only character 1
                    // qualifies. Success sets the Turtle listener's startUp flag that
                    // WhetherTurtleStartUp waits for, and marks the current dialogue complete
                    // through DialogueMgr.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 223 }))
                        {
                            if (SceneController.Get().GetTriggerByID(65) != null && SceneController.Get().GetTriggerByID(65).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                SceneController.Get().GetSkeletonAnimationByID(22).GetComponent<Turtle_AnimationStateListener>().startUp = true;
                                DialogueMgr.Get().SetCurDialogueComlete();

                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.TurtleStartUp:
                    // One-time trigger: when either character touches trigger 66, it is switched
                    // off with SetTriggerByID(66, false) and then removed. If GetTriggerByID
                    // returns null after removal, later ticks stop at the null test and fail
                    // instead of repeating the removal.
                    if (SceneController.Get().GetTriggerByID(66) != null)
                    {
                        if (SceneController.Get().GetTriggerByID(66).GetConnetObjectByID(1)
                            || SceneController.Get().GetTriggerByID(66).GetConnetObjectByID(2))
                        {
                            SceneController.Get().SetTriggerByID(66, false);
                            SceneController.Get().RemoveTriggerByID(66);
                            flag = true;
                        }
                    }
                    break;
                case Condition.CloseTurtleControlUI:
                    // Unconditionally asks skeleton 25's TurtleUI listener to close its UI, then
                    // succeeds.
                    SceneController.Get().GetSkeletonAnimationByID(25).GetComponent<TurtleUI_AnimationStateListener>().CloseUI();
                    flag = true;
                    break;
                case Condition.WhetherKnowCode:
                    // Reads knowCode, which WhetherTurtleStartUp sets on the same listener.
                    flag = SceneController.Get().GetSkeletonAnimationByID(25).GetComponent<TurtleUI_AnimationStateListener>().knowCode;
                    break;
                case Condition.HasInputCode:
                    // Reads hasInputCode, the same flag that decides whether WhetherTurtleStartUp
                    // shows the password UI.
                    flag = SceneController.Get().GetSkeletonAnimationByID(25).GetComponent<TurtleUI_AnimationStateListener>().hasInputCode;
                    break;
                case Condition.HasScan:
                    // Waits on hasScan of skeleton 22's Turtle listener. On success, both follow
                    // targets are cleared, as in ABIOrDDHoldHead.
                    if (SceneController.Get().GetSkeletonAnimationByID(22).GetComponent<Turtle_AnimationStateListener>().hasScan)
                    {
                        SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                        SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                        flag = true;
                    }
                    break;
                case Condition.CloseTurtleUI:
                    // Reverses the password UI that WhetherTurtleStartUp opened: the same two
                    // tweens play backwards and Exit is hidden. GameObject.Find needs the Password
                    // object to be active at this point.
                    GameObject passwordGo1 = GameObject.Find("UI Root/UI/Password");
                    passwordGo1.GetComponent<TweenScale>().PlayReverse();
                    passwordGo1.GetComponent<TweenAlpha>().PlayReverse();
                    passwordGo1.transform.Find("Exit").gameObject.SetActive(false);
                    flag = true;
                    break;
                case Condition.WhetherSuitUp:
                    // Sets canPutDownClothes to true on every tick, whether or not this branch
                    // succeeds, and then reports the listener's canFlyAway. Once WhetherSuitUp has
                    // run, CanPutDownClothes succeeds for as long as that flag stays true.
                    Turtle_AnimationStateListener ani1 = SceneController.Get().GetSkeletonAnimationByID(22).GetComponent<Turtle_AnimationStateListener>();
                    ani1.canPutDownClothes = true;
                    flag = ani1.canFlyAway;
                    break;
                case Condition.CanPutDownClothes:
                    flag = SceneController.Get().GetSkeletonAnimationByID(22).GetComponent<Turtle_AnimationStateListener>().canPutDownClothes;
                    break;
                case Condition.ABIPickUpBear:
                    // Runs on the E button with interactive 226 and trigger 67 for a ready
                    // character 1, and stores 67 as pickUpItemTriggerID. Unlike ABIPickUp, it does
                    // not refuse an item the other character holds, and it does not clear Ebutton.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 226 }))
                        {
                            if (SceneController.Get().GetTriggerByID(67) != null
                                && SceneController.Get().GetTriggerByID(67).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                                ABI.pickUpItemTriggerID = 67;

                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.DDPickUpBear:
                    // Character 2 version on the same interactive and trigger. It likewise neither
                    // refuses a held item nor clears Ebutton.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 226 }))
                        {
                            if (SceneController.Get().GetTriggerByID(67) != null
                                && SceneController.Get().GetTriggerByID(67).GetConnetObjectByID(2) 
                                && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                            {
                                DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
                                DD.pickUpItemTriggerID = 67;

                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.JamieStopOnDDHead:
                    // Unconditional: calls StayOnDD on skeleton 20's JamieFollowController and
                    // succeeds.
                    SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>().StayOnDD();
                    flag = true;
                    break;
                case Condition.SkyCinimatic:
                    // Switches to the sky sequence. It loops the fly animation on skeleton 22 and
                    // offsets character 1's BoneFollower. It moves the JamieFollowController under
                    // Instances, clears holdObject and sets its state to Animator, then binds it
                    // to bone17 of skeleton 22 with a new BoneFollower.
                    SceneController.Get().PlayAnimation(22, "fly", true);
                    BoneFollower bn = SceneController.Get().GetCharacterByID(1).GetComponent<BoneFollower>();
                    bn.offset = new Vector3(-0.81f, 5.35f, 0);

                    JamieFollowController jamie = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamie.transform.SetParent(GameObject.Find("Instances").transform);
                    jamie.holdObject = false;
                    jamie.m_CurState = JamieFollowController.State.Animator;
                    // followZPosition is false, so the new follower takes x and y from bone17
                    // while leaving z alone; the -1.1 set just below therefore stays in place.
                    bn = jamie.gameObject.AddComponent<BoneFollower>();
                    bn.boneName = "bone17";
                    bn.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(22);
                    bn.followZPosition = false;

                    jamie.transform.position = new Vector3(jamie.transform.position.x, jamie.transform.position.y, -1.1f);

                    // Skeleton 23 is hidden, and the camera and skeleton 22 jump to fixed sky
                    // coordinates before Part5's skyAni animation is started.
                    SceneController.Get().GetSkeletonAnimationByID(23).gameObject.SetActive(false);

                    Camera.main.transform.position = new Vector3(425, 347.2f, -15.3f);
                    SceneController.Get().GetSkeletonAnimationByID(22).transform.position = new Vector3(422.15f, 344.5f, -1.05f);

                    GameObject.Find("Scene_03/StaticObjects/Part5").GetComponent<Animation>().Play("skyAni");

                    flag = true;
                    break;
                case Condition.InitLab01:
                    // Only re-shows the changeCha and settings UI, the same two calls several lab
                    // setups make.
                    UIController.Instance.changeCha.Visible(true);
                    UIController.Instance.settingControl.gameObject.SetActive(true);
                    flag = true;
                    break;
                case Condition.PushBoomButton:
                    // Runs on the E button with interactive 209 and trigger 68 for a ready
                    // character 1. Success sets character 1's idleState[3] to ABI_stay1, as
                    // EnterLabFromCorrider_06 does, and plays lift_redlight on the lifter light,
                    // which EnterLabFromCorrider_05 also plays.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 209 }))
                        {
                            if (SceneController.Get().GetTriggerByID(68) != null && SceneController.Get().GetTriggerByID(68).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                SceneController.Get().GetCharacterByID(1).idleState[3] = "ABI_stay1";
                                GameObject.Find("Scene_03/DynamicObjects/Part2/Lifter/Light").GetComponent<Animation>().Play("lift_redlight");

                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.ABIPickupJamie:
                    // Runs on the E button with interactive 210 and trigger 69. Character 1 must
                    // be controllable, grounded and off any ladder, and 69 is stored as
                    // pickUpItemTriggerID. This branch does not refuse when character 2 already
                    // holds the item.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 210 }))
                        {
                            if (SceneController.Get().GetTriggerByID(69) != null && SceneController.Get().GetTriggerByID(69).GetConnetObjectByID(1))
                            {
                                ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                                if (ABI.canControl && ABI.isGrounded && !ABI.WhetherClimbLadder())
                                {
                                    ABI.pickUpItemTriggerID = 69;
                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                // Character 2 version of ABIPickupJamie on the same interactive and trigger,
                // without the ladder test.
                case Condition.DDPickupJamie:
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 210 }))
                        {
                            if (SceneController.Get().GetTriggerByID(69) != null && SceneController.Get().GetTriggerByID(69).GetConnetObjectByID(2))
                            {
                                DD_Character03 DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
                                if (DD.canControl && DD.isGrounded)
                                {
                                    DD.pickUpItemTriggerID = 69;
                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.ABILookAtChamberlain:
                    // Succeeds while trigger 70 passes GetConnetObjectByID(1); there is no input,
                    // control or grounding check.
                    flag = (SceneController.Get().GetTriggerByID(70) != null && SceneController.Get().GetTriggerByID(70).GetConnetObjectByID(1));
                    break;
                case Condition.ChatWithJamie:
                    // Runs on the E button with interactive 208 and trigger 74, for either ready
                    // character. It shares interactive 208 with InterActWithCover.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 208 }))
                        {
                            if (SceneController.Get().GetTriggerByID(74) != null &&
                                (SceneController.Get().GetTriggerByID(74).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                || SceneController.Get().GetTriggerByID(74).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.PlayFishTank:
                    // Runs on the E button with interactive 211 and trigger 75; only a ready
                    // character 1 qualifies.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 211 }))
                        {
                            if (SceneController.Get().GetTriggerByID(75) != null && SceneController.Get().GetTriggerByID(75).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.PlayBoots:
                    // Same shape as PlayFishTank, with interactive 216 and trigger 76.
                    // JudgeBootsLeft later compares positions against trigger 76.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 216 }))
                        {
                            if (SceneController.Get().GetTriggerByID(76) != null && SceneController.Get().GetTriggerByID(76).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.JudgeBootsLeft:
                    // Compares x only and succeeds when character 1 is strictly left of trigger
                    // 76. Example: character at x 100 and trigger at 105 gives Success, while
                    // equal x gives Failure. Trigger 76 is not null-checked, so it must still
                    // exist.
                    flag = (SceneController.Get().GetCharacterByID(1).transform.position.x < SceneController.Get().GetTriggerByID(76).transform.position.x);
                    break;
                case Condition.TriggerTimer:
                    // Restarts the UI Timer with 60, the same call EnterLabFromCorrider_05 makes.
                    // Timer is found with Transform.Find, so it may be inactive.
                    GameObject.Find("UI Root/UI/").transform.Find("Timer").gameObject.GetComponent<TimerController>().Init(60f);
                    flag = true;
                    break;
                case Condition.InitVilla:
                    // Raises CompleteScene to at least 3 and never lowers it: a missing key or a
                    // stored 2 becomes 3, while a stored 4 stays 4. PlayerPrefs.Save at the end of
                    // this branch writes it out together with the rest.
                    if (PlayerPrefs.HasKey("CompleteScene"))
                    {
                        if (PlayerPrefs.GetInt("CompleteScene") < 3)
                        {
                            PlayerPrefs.SetInt("CompleteScene", 3);
                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("CompleteScene", 3);
                    }
                    // Plays jamie_flystay on skeleton 20 once and turns following on. Its
                    // transform and JamieTarget are both placed at the same point, so it starts
                    // already at its target.
                    SceneController.Get().PlayAnimation(20, "jamie_flystay", false);
                    JamieFollowController jamie1 = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamie1.follow = true;
                    jamie1.transform.position = new Vector3(424, 2.2f, -1.290f);
                    jamie1.JamieTarget.position = new Vector3(424, 2.2f, -1.290f);

                    UIController.Instance.changeCha.Visible(true);
                    UIController.Instance.settingControl.gameObject.SetActive(true);

                    PlayerPrefs.Save();

                    flag = true;
                    break;
                case Condition.PlayBird:
                    // Runs on the E button with interactive 227 and trigger 77. Only a ready
                    // character 2 can pass.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 227 }))
                        {
                            if (SceneController.Get().GetTriggerByID(77) != null && SceneController.Get().GetTriggerByID(77).GetConnetObjectByID(2)
                                && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.LookAtFarm:
                    // Succeeds when either character passes GetConnetObjectByID on trigger 78,
                    // regardless of control or grounding.
                    flag = (SceneController.Get().GetTriggerByID(78) != null 
                        && (SceneController.Get().GetTriggerByID(78).GetConnetObjectByID(1)
                            || SceneController.Get().GetTriggerByID(78).GetConnetObjectByID(2)));
                    break;
                case Condition.MovingPlateDirection:
                    // Reports the direction flag of the MovingPlateController on trigger 21's
                    // object or its nearest ancestor; GetComponentInParent checks the object
                    // itself first. Both the trigger and the controller must exist.
                    flag = SceneController.Get().GetTriggerByID(21).GetComponentInParent<MovingPlateController>().direction;
                        break;
                case Condition.BackToVilla:
                    // When a ready character touches trigger 79, IOSMoveController's movement
                    // parameters are reset before success.
                    if (SceneController.Get().GetTriggerByID(79) != null)
                    {
                        if (SceneController.Get().GetTriggerByID(79).GetConnetObjectByID(1)
                            && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                            || SceneController.Get().GetTriggerByID(79).GetConnetObjectByID(2)
                            && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)
                        {
                            IOSMoveController.Get().ResetMoveParam();
                            flag = true;
                        }
                    }
                    break;
                case Condition.JumpToScene_04:
                    // Leaves this scene. It clears SceneController, sets SavePoint 0 and SceneID
                    // 4, raises CompleteScene to at least 4 the same way InitVilla raises it to 3,
                    // records Scene_04 as the jump target, and loads JumpToScene.
                    SceneController.Get().Clear();
                    PlayerPrefs.SetInt("SavePoint", 0);
                    PlayerPrefs.SetInt("SceneID", 4);
                    {
                        if (PlayerPrefs.HasKey("CompleteScene"))
                        {
                            if (PlayerPrefs.GetInt("CompleteScene") < 4)
                            {
                                PlayerPrefs.SetInt("CompleteScene", 4);
                            }
                        }
                        else
                        {
                            PlayerPrefs.SetInt("CompleteScene", 4);
                        }
                        SceneController.Get().jumpToSceneName = "Scene_04";
                        // SceneManager.LoadScene takes effect on the next frame, so the rest of
                        // this method still runs. PlayerPrefs.Save below therefore writes out all
                        // three keys before the scene switch.
                        UnityEngine.SceneManagement.SceneManager.LoadScene("JumpToScene");
                    }
                    PlayerPrefs.Save();
                    flag = true;
                    break;
                case Condition.JudgeMachineStart:
                    // Succeeds only when GetTriggerByID(31) returns null; HasSaveChamberlain
                    // performs the identical test.
                    flag = (SceneController.Get().GetTriggerByID(31) == null);
                    break;
                case Condition.ElevatorDDPlayAnimation:
                    // Loops DD_stay_withbear on character 2 while it holds a tiny object, and
                    // DD_stay otherwise. flag is never set in this branch, so it reports Failure
                    // after playing the animation.
                    if (SceneController.Get().GetCharacterByID(2).holdTinyObject)
                    {
                        SceneController.Get().PlayAnimation(2, "DD_stay_withbear", true);
                    }
                    else
                    {
                        SceneController.Get().PlayAnimation(2, "DD_stay", true);
                    }
                    break;
                case Condition.JamieRevive:
                    // Succeeds when skeleton 21's DiyJamieController has not revived yet and its
                    // process equals 3. Any other process value, or hasRevive being true, gives
                    // Failure.
                    DiyJamieController jamiediy = SceneController.Get().GetSkeletonAnimationByID(21).GetComponent<DiyJamieController>();
                    if (!jamiediy.hasRevive && jamiediy.process == 3)
                    {
                        flag = true;
                    }
                    break;
                case Condition.ABIReadMail:
                    // Runs on the E button with interactive 231 and trigger 82 for a ready
                    // character 1.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 231 }))
                        {
                            if (SceneController.Get().GetTriggerByID(82) != null
                                && SceneController.Get().GetTriggerByID(82).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.ABIReadDiary:
                    // Runs on the E button with interactive 232 and trigger 83. Character 1's
                    // readiness is checked after the trigger, and 83 is stored as
                    // pickUpItemTriggerID, as the card readers do.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 232 }))
                        {
                            if (SceneController.Get().GetTriggerByID(83) != null
                                && SceneController.Get().GetTriggerByID(83).GetConnetObjectByID(1))
                            {
                                ABI_Character03 ABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                                if (ABI.canControl && ABI.isGrounded)
                                {
                                    ABI.pickUpItemTriggerID = 83;
                                    flag = true;
                                }
                            }
                        }
                    }
                    break;
                case Condition.LookAtthePhoto:
                    // Runs on the E button with interactive 233 and trigger 84, for either ready
                    // character.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 233 }))
                        {
                            if (SceneController.Get().GetTriggerByID(84) != null &&
                                (SceneController.Get().GetTriggerByID(84).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                || SceneController.Get().GetTriggerByID(84).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.InteractWithFarmerRobot:
                    // Same shape as LookAtthePhoto, with interactive 234 and trigger 85.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] { 234 }))
                        {
                            if (SceneController.Get().GetTriggerByID(85) != null &&
                                (SceneController.Get().GetTriggerByID(85).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded
                                || SceneController.Get().GetTriggerByID(85).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.FindTurtle:
                    // When either character touches trigger 86, calls FindTurtle on skeleton 20's
                    // JamieoutController and succeeds. There is no input or readiness check.
                    if (SceneController.Get().GetTriggerByID(86) != null)
                    {
                        if (SceneController.Get().GetTriggerByID(86).GetConnetObjectByID(1)
                            || SceneController.Get().GetTriggerByID(86).GetConnetObjectByID(2))
                        {
                            SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieoutController>().FindTurtle();
                            flag = true;
                        }
                    }
                    break;
                case Condition.ChangeBedRoomBackground:
                    // Runs on the E button with interactive 235 and trigger 87 for a ready
                    // character 1.
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[1] {235 }))
                        {
                            if (SceneController.Get().GetTriggerByID(87) != null
                                && SceneController.Get().GetTriggerByID(87).GetConnetObjectByID(1)
                                && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                            {
                                flag = true;
                            }
                        }
                    }
                    break;
                case Condition.ABIHoldRobotHead:
                    // Character 1 counterpart of DDHoldRobotHead. It is based on the stored
                    // pickUpItemTriggerID 32 rather than on the held object's SceneTrigger, unlike
                    // ABIOrDDHoldHead.
                    ABI_Character03 ABI_H = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                    flag = ABI_H.holdTinyObject && ABI_H.pickUpItemTriggerID == 32;
                    break;
                case Condition.HasSaveChamberlain:
                    flag = (SceneController.Get().GetTriggerByID(31) == null);
                    break;
                case Condition.Dialogue88:
                    // Succeeds while trigger 88 passes GetConnetObjectByID(1), with no other
                    // check.
                    flag = (SceneController.Get().GetTriggerByID(88) != null && SceneController.Get().GetTriggerByID(88).GetConnetObjectByID(1));
                    break;
                
                // Any Condition without a case lands here and leaves flag false, giving Failure.
                default:
                    break;
            }
            // Maps flag to the tree result. CamAniComplete is the only branch that bypasses this
            // line, with its early Running return.
            return flag ? TaskStatus.Success : TaskStatus.Failure;
        }

    }
}
