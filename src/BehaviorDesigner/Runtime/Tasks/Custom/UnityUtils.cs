/*
 * Behavior Designer action tasks that let a behavior tree change scene, camera, input and
 * character state and test puzzle progress. Each task does all its work in OnUpdate, and every
 * task except Scene10Condition2 returns Success on its first tick. Scene10Condition2 runs one
 * branch picked by its Condition field and returns Success when the branch's check holds and
 * Failure otherwise; only its AniFallToRuinsEnd branch returns Running. The tasks share state
 * through the singletons SceneController, InputController, UIController, IOSMoveController and
 * Camera.main. SetEButton and the Interact branches read and write the same Ebutton flag,
 * SetCurCharacter sets the character the TriggerJamieBack branches test, and AniFallToRuins must
 * run before AniFallToRuinsEnd. Objects are found by numeric ID through SceneController or by
 * hierarchy path strings, so renaming scene objects breaks those lookups.
 */
using System;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    /// <summary>
    /// Sets the center and radius of the CharacterController on a named child of a named scene
    /// object, then reports Success.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("Set scale")]
    public class SetCharacterController : Action
    {
        /// <summary>
        /// Passed to GameObject.Find, which searches only active objects and accepts a name or a
        /// slash-separated path; if nothing matches, Find returns null and the .transform access
        /// throws a NullReferenceException.
        /// </summary>
        public string targetParentName;
        /// <summary>
        /// Looked up with Transform.Find below the parent, so it may be a direct child name or a
        /// relative path such as "A/B"; inactive children are found as well.
        /// </summary>
        public string targetName;
        /// <summary>
        /// Assigned to CharacterController.center, an offset in the character's local space.
        /// </summary>
        public Vector3 center;
        /// <summary>
        /// Assigned unchanged to CharacterController.radius; no range is enforced here.
        /// </summary>
        public float radius;

        public override TaskStatus OnUpdate()
        {
            Transform targetParent = GameObject.Find(targetParentName).transform;
            Transform target = targetParent.Find(targetName);

            CharacterController cc = target.GetComponent<CharacterController>();
            cc.center = center;
            cc.radius = radius;
            return TaskStatus.Success;
		}
	}

    /// <summary>
    /// Writes a fixed field of view to Camera.main, the first enabled camera tagged MainCamera, and
    /// succeeds on the same tick.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("Set scale")]
    public class SetFOV : Action
    {
        /// <summary>
        /// Vertical field of view in degrees, as Unity's Camera.fieldOfView uses it for perspective
        /// cameras.
        /// </summary>
        public float fov;

        public override TaskStatus OnUpdate()
        {
            Camera.main.fieldOfView = fov;
            return TaskStatus.Success;
        }
    }

    /// <summary>
    /// Points the main camera's CameraController at a "target" child of the object SceneController
    /// returns for objectID, trying "target" directly under it first and then "Offset/target".
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("Set Camera Target By objectID")]
    public class SetCameraTarget : Action
    {
        /// <summary>
        /// ID passed to SceneController.GetSkeletonAnimationByID; the returned object's transform
        /// is searched for the anchor.
        /// </summary>
        public int objectID;

        public override TaskStatus OnUpdate()
        {
            var so = SceneController.Get().GetSkeletonAnimationByID(objectID);
            Transform targetPos = so.transform.Find("target");
            // Transform.Find returns null when no child has that name, which is what sends the
            // search on to the nested path.
            if (targetPos != null)
            {
                Camera.main.GetComponent<CameraController>().SetTarget(targetPos);
            }
            else
            {
                // Fallback path for objects whose anchor sits one level deeper, under an "Offset"
                // child.
                targetPos = so.transform.Find("Offset/target");
                if (targetPos != null)
                {
                    Camera.main.GetComponent<CameraController>().SetTarget(targetPos);
                }
            }

            // Success is returned even when neither path exists, in which case SetTarget is not
            // called and the camera's target is left as it was.
            return TaskStatus.Success;
        }
    }

    /// <summary>
    /// Moves the two border transforms held by the main camera's CameraController to fixed
    /// positions.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("Set SetCameraBorder")]
    public class SetCameraBorder : Action
    {
        /// <summary>
        /// Written to leftBorder.localPosition, so it is measured relative to that border's parent,
        /// not in world space.
        /// </summary>
        public Vector3 leftPos;
        /// <summary>
        /// Same as leftPos, for rightBorder.
        /// </summary>
        public Vector3 rightPos;

        public override TaskStatus OnUpdate()
        {
            var cc = Camera.main.GetComponent<CameraController>();
            cc.leftBorder.localPosition = leftPos;
            cc.rightBorder.localPosition = rightPos;
            return TaskStatus.Success;
        }
    }

    /// <summary>
    /// Makes the character with characterID the scene's current character; the TriggerJamieBack
    /// branches of Scene10Condition2 read curCharacter's canControl and ani.globalID.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("Set CurCharacter")]
    public class SetCurCharacter : Action
    {
        public int characterID;

        public override TaskStatus OnUpdate()
        {
            // Whatever GetCharacterByID returns is stored as is; the task does not test it before
            // succeeding.
            SceneController.Get().curCharacter = SceneController.Get().GetCharacterByID(characterID);
            return TaskStatus.Success;
        }
    }

    /// <summary>
    /// Evaluates or performs one scene step chosen by condition. Each branch sets b, and b is
    /// mapped to Success or Failure at the end, so a check that is false fails the node on that
    /// tick instead of waiting.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("fit to condition in Scene06")]
    public class Scene10Condition2 : Action
    {
        /// <summary>
        /// Each of the 51 values has its own case in OnUpdate; an integer cast outside this range
        /// matches no case, so OnUpdate returns Failure.
        /// </summary>
        public enum Condition
        {
            InteractTricornRobot,
            InteractRectangularRobot,
            InteractRobotArm,
            InteractConsole,
            InteractMemoryLight,
            InteractMemoryMachine,
            TriggerDialogRadioRobot,
            TriggerDialogYard,
            HouseCupInteracted,
            AirplaneInteracted,
            InteractDrawingBoard,
            TommyPreMoving,
            CheckHasInteractDrawingBoard,
            SwitchTommyFollowState,
            TriggerDialogPassByBillboard,
            InteractEngineer,
            InteractEngineerWithDesginPaper,
            CheckEngineerHasGuided,
            InteractBatterySwitch,
            CheckBatteryOn,
            LockBattery,
            ABIPutTheButton,
            JamiePutTheButton,
            CheckBatteryLocked,
            InteractSafeBox,
            InteractRuinsDD,
            CheckDDPartCleaned,
            CheckDDFalling,
            EnterCorridorInit,
            CheckJamieHasSelected,
            InteractStorageRobot,
            InteractRobotArmSwitch,
            InteractRobotArm2,
            CheckRobotArmOn,
            CheckTryBackWarehouse,
            CheckRobotArmReady,
            TriggerJamieBack1,
            TriggerJamieBack2,
            TriggerDialogEllitHuman,
            InteractEllitHuman,
            SelectYellowPecil,
            SelectOrangePecil,
            SelectBluePecil,
            CheckHouseLockerOpened,
            CheckTommyHandOverKey,
            AniFallToRuins,
            AniFallToRuinsEnd,
            ActionDDHelpedDown,
            InteractInnocentroBot,
            TriggerDialogSailorBot,
			InteractSailorBot
        };

        /// <summary>
        /// Set per task instance in the tree; selects the single branch OnUpdate runs.
        /// </summary>
        public Condition condition;

        public override TaskStatus OnUpdate()
        {
            // Result flag for every branch except AniFallToRuinsEnd; it starts false, so a branch
            // that skips its assignment yields Failure.
            var b = false;
            switch (condition)
            {
                // Interact pattern shared by many cases below: the E flag must be set,
                // JudgeInteractiveByID must accept the ID, and the trigger with the same ID must
                // exist and report a connected object with ID 20. && short-circuits left to right,
                // so no lookup runs while Ebutton is false and GetConnetObjectByID is only called
                // on a trigger that passed the first test.
                case Condition.InteractTricornRobot:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10223))
                    {
                        if (SceneController.Get().GetTriggerByID(10223) &&
                            SceneController.Get().GetTriggerByID(10223).GetConnetObjectByID(20))
                        {
                            b = true;
                        }
                    }

                    break;

                // Same test as InteractTricornRobot for ID 10224; only connected object 20 is
                // accepted.
                case Condition.InteractRectangularRobot:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10224))
                    {
                        if (SceneController.Get().GetTriggerByID(10224) &&
                            SceneController.Get().GetTriggerByID(10224).GetConnetObjectByID(20))
                        {
                            b = true;
                        }
                    }

                    break;

                // From here most Interact cases accept connected object ID 20 or ID 1; the || is
                // bracketed so the trigger's existence test guards both calls.
                case Condition.InteractRobotArm:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10225))
                    {
                        if (SceneController.Get().GetTriggerByID(10225) &&
                            (SceneController.Get().GetTriggerByID(10225).GetConnetObjectByID(20) ||
                             SceneController.Get().GetTriggerByID(10225).GetConnetObjectByID(1)))
                        {
                            b = true;
                        }
                    }

                    break;

                case Condition.InteractConsole:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10227))
                    {
                        if (SceneController.Get().GetTriggerByID(10227) &&
                            (SceneController.Get().GetTriggerByID(10227).GetConnetObjectByID(20) ||
                             SceneController.Get().GetTriggerByID(10227).GetConnetObjectByID(1)))
                        {
                            b = true;
                        }
                    }

                    break;

                case Condition.InteractMemoryLight:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10228))
                    {
                        if (SceneController.Get().GetTriggerByID(10228) &&
                            (SceneController.Get().GetTriggerByID(10228).GetConnetObjectByID(20) ||
                             SceneController.Get().GetTriggerByID(10228).GetConnetObjectByID(1)))
                        {
                            b = true;
                        }
                    }

                    break;

                case Condition.InteractMemoryMachine:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10226))
                    {
                        if (SceneController.Get().GetTriggerByID(10226) &&
                            (SceneController.Get().GetTriggerByID(10226).GetConnetObjectByID(20) ||
                             SceneController.Get().GetTriggerByID(10226).GetConnetObjectByID(1)))
                        {
                            b = true;
                        }
                    }

                    break;

                // Dialog triggers need no E press: any tick on which the trigger reports object 20
                // or 1 as connected passes. The trigger is then set false through SetTriggerByID
                // before Success; no Interact case calls SetTriggerByID.
                case Condition.TriggerDialogRadioRobot:
                    if (SceneController.Get().GetTriggerByID(10233))
                    {
                        if (SceneController.Get().GetTriggerByID(10233).GetConnetObjectByID(20) ||
                            SceneController.Get().GetTriggerByID(10233).GetConnetObjectByID(1))
                        {
                            SceneController.Get().SetTriggerByID(10233, false);
                            b = true;
                        }
                    }

                    break;
                
                // Like TriggerDialogRadioRobot, but also calls IOSMoveController.SetMoving(false)
                // on the matching tick.
                case Condition.TriggerDialogYard:
                    if (SceneController.Get().GetTriggerByID(10317))
                    {
                        if (SceneController.Get().GetTriggerByID(10317).GetConnetObjectByID(20) ||
                            SceneController.Get().GetTriggerByID(10317).GetConnetObjectByID(1))
                        {
                            SceneController.Get().SetTriggerByID(10317, false);
                            IOSMoveController.Get().SetMoving(false);
                            b = true;
                        }
                    }

                    break;

                // The Tommy cases read TommyAnimationStateListener on the object with ID 10304.
                // cupPlayed is set only while GetTarget() is truthy, yet the case succeeds either
                // way, so the tree moves on even when the flag stays unset.
                case Condition.HouseCupInteracted:
                {
                    var tommy =
                        SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                    if (tommy.GetTarget())
                    {
                        tommy.cupPlayed = true;
                    }

                    b = true;
                }
                    break;
                
                // Pure test: succeeds only once handOverKey on the same listener is true; nothing
                // in this task sets that flag.
                case Condition.CheckTommyHandOverKey:
                {
                    var tommy =
                        SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                    if (tommy.handOverKey)
                    {
                        b = true;
                    }
                }
                    break;
                
                // Same shape as HouseCupInteracted, but sets airplanePlayed and clears preMoving,
                // the flag TommyPreMoving sets; always succeeds.
                case Condition.AirplaneInteracted:
                {
                    var tommy =
                        SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                    if (tommy.GetTarget())
                    {
                        tommy.airplanePlayed = true;
                        tommy.preMoving = false;
                    }

                    b = true;
                }
                    break;
                case Condition.InteractDrawingBoard:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10318))
                    {
                        if (SceneController.Get().GetTriggerByID(10318) &&
                            (SceneController.Get().GetTriggerByID(10318).GetConnetObjectByID(1) ||
                            SceneController.Get().GetTriggerByID(10318).GetConnetObjectByID(20)))
                        {
                            b = true;
                            // Clearing the shared flag means any Interact check evaluated
                            // afterwards sees false until the flag is set again, for example by
                            // SetEButton with state true; the other Interact cases leave it set.
                            InputController.Get().Ebutton = false;
                        }
                    }

                    break;

                // Sets preMoving true with no test, so it always succeeds; AirplaneInteracted
                // resets the flag.
                case Condition.TommyPreMoving:
                {
                    var tommy =
                        SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                    tommy.preMoving = true;
                    b = true;
                }
                    break;

                // Uses the listener's drawingBoardPlayed directly as the result; this task never
                // sets it.
                case Condition.CheckHasInteractDrawingBoard:
                {
                    var tommy =
                        SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                    b = tommy.drawingBoardPlayed;
                }
                    break;
                
                // Each pencil case finds the PencilBoxUI under "UI Root/UI" and its PencilPanel
                // child and compares GetPencil() with a colour name; C# string == compares
                // contents case-sensitively, so "yellow" would not match "Yellow".
                case Condition.SelectYellowPecil:
                {
                    // GameObject.Find needs "UI Root/UI" to be active, and GetComponentInChildren
                    // with no argument skips inactive objects, so the pencil box must be active
                    // for the lookup to succeed.
                    var pbu = GameObject.Find("UI Root/UI").transform.Find("PencilPanel")
                        .GetComponentInChildren<PencilBoxUI>();
                    if ("Yellow" == pbu.GetPencil())
                    {
                        b = true;
                    }
                }
                    break;
                
                case Condition.SelectOrangePecil:
                {
                    var pbu = GameObject.Find("UI Root/UI").transform.Find("PencilPanel")
                        .GetComponentInChildren<PencilBoxUI>();
                    if ("Orange" == pbu.GetPencil())
                    {
                        b = true;
                    }
                }
                    break;

                case Condition.SelectBluePecil:
                {
                    var pbu = GameObject.Find("UI Root/UI").transform.Find("PencilPanel")
                        .GetComponentInChildren<PencilBoxUI>();
                    if ("Blue" == pbu.GetPencil())
                    {
                        b = true;
                    }
                }
                    break;
                    
                // Toggles following: if the listener has a target it is cleared, otherwise it is
                // set to the transform of the character with ID 1, cast to ABI_Character10. Each
                // run flips the state, so two runs in a row restore the original one.
                case Condition.SwitchTommyFollowState:
                {
                    var jamie = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                    var tommy =
                        SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                    if (tommy.GetTarget())
                    {
                        tommy.SetTarget(null);
                    }
                    else
                    {
                        tommy.SetTarget(jamie.transform);
                    }

                    b = true;
                }
                    break;
                
                // Dialog trigger like TriggerDialogRadioRobot, for trigger 10235.
                case Condition.TriggerDialogPassByBillboard:
                    if (SceneController.Get().GetTriggerByID(10235))
                    {
                        if (SceneController.Get().GetTriggerByID(10235).GetConnetObjectByID(20) ||
                            SceneController.Get().GetTriggerByID(10235).GetConnetObjectByID(1))
                        {
                            SceneController.Get().SetTriggerByID(10235, false);
                            b = true;
                        }
                    }
                    break;
                case Condition.InteractEngineer:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10234))
                    {
                        if (SceneController.Get().GetTriggerByID(10234) &&
                            (SceneController.Get().GetTriggerByID(10234).GetConnetObjectByID(1)||
                             SceneController.Get().GetTriggerByID(10234).GetConnetObjectByID(20)))
                        {
                            b = true;
                        }
                    }

                    break;
                // Its interactive ID 10319 is also the skeleton ID that CheckEngineerHasGuided
                // reads EngineerListener from.
                case Condition.InteractEngineerWithDesginPaper:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10319))
                    {
                        if (SceneController.Get().GetTriggerByID(10319) &&
                            (SceneController.Get().GetTriggerByID(10319).GetConnetObjectByID(1)||
                             SceneController.Get().GetTriggerByID(10319).GetConnetObjectByID(20)))
                        {
                            b = true;
                        }
                    }

                    break;
                case Condition.CheckEngineerHasGuided:
                {
                    var ani =
                        SceneController.Get().GetSkeletonAnimationByID(10319);
                    // Unlike the other listener checks, this tests the lookup first; if nothing is
                    // returned, b stays false and the node fails.
                    if (ani)
                    {
                        // hasMoving becomes the result directly.
                        b = ani.transform.GetComponent<EngineerListener>().hasMoving;
                    }
                    
                }
                    break;

                case Condition.InteractBatterySwitch:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10409))
                    {
                        if (SceneController.Get().GetTriggerByID(10409) &&
                            (SceneController.Get().GetTriggerByID(10409).GetConnetObjectByID(1)||
                             SceneController.Get().GetTriggerByID(10409).GetConnetObjectByID(20)))
                        {
                            b = true;
                        }
                    }
                    break;
                
                // The battery cases share the BatteryListenery on the object with ID 10410; this
                // one succeeds only while its batteryTrigger state is On.
                case Condition.CheckBatteryOn:
                {
                    var listener =
                        SceneController.Get().GetSkeletonAnimationByID(10410).transform.GetComponent<BatteryListenery>();
                    if (listener.batteryTrigger.state == BatteryTrigger.BatteryState.On)
                    {
                        b = true;
                    }
                    
                }
                    break;
                
                // Sets the same trigger's locked flag with no test and always succeeds;
                // CheckBatteryLocked reads that flag, so within this task it passes only after
                // LockBattery has run.
                case Condition.LockBattery:
                {
                    var listener =
                        SceneController.Get().GetSkeletonAnimationByID(10410).transform.GetComponent<BatteryListenery>();
                    listener.batteryTrigger.locked = true;
                    b = true;
                }
                    break;
                
                case Condition.CheckBatteryLocked:
                {
                    var listener =
                        SceneController.Get().GetSkeletonAnimationByID(10410).transform.GetComponent<BatteryListenery>();
                    if (listener.batteryTrigger.locked)
                    {
                        b = true;
                    }
                    
                }
                    break;
                
                // Accepts only connected object ID 1, unlike most Interact cases.
                case Condition.ABIPutTheButton:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10411))
                    {
                        if (SceneController.Get().GetTriggerByID(10411) &&
                            (SceneController.Get().GetTriggerByID(10411).GetConnetObjectByID(1)))
                        {
                            b = true;
                        }
                    }
                    break;
                
                // Accepts only connected object ID 20.
                case Condition.JamiePutTheButton:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10412))
                    {
                        if (SceneController.Get().GetTriggerByID(10412) &&
                            (SceneController.Get().GetTriggerByID(10412).GetConnetObjectByID(20)))
                        {
                            b = true;
                        }
                    }
                    break;
                case Condition.InteractSafeBox:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10413))
                    {
                        if (SceneController.Get().GetTriggerByID(10413) &&
                            (SceneController.Get().GetTriggerByID(10413).GetConnetObjectByID(1)||
                             SceneController.Get().GetTriggerByID(10413).GetConnetObjectByID(20)))
                        {
                            b = true;
                        }
                    }
                    break;
                // Accepts only connected object ID 1.
                case Condition.InteractRuinsDD:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10414))
                    {
                        if (SceneController.Get().GetTriggerByID(10414) &&
                            (SceneController.Get().GetTriggerByID(10414).GetConnetObjectByID(1)))
                        {
                            b = true;
                        }
                    }
                    break;
                
                // Reads ddPartCleaned from the CollectorListener on the object with ID 10401.
                case Condition.CheckDDPartCleaned:
                {
                    var listener = SceneController.Get().GetSkeletonAnimationByID(10401).transform
                        .GetComponent<CollectorListener>();
                    if (listener.ddPartCleaned)
                    {
                        b = true;
                    }
                    
                }
                    break;
                
                // 10414 is also the interactive ID of InteractRuinsDD; here the falling flag of
                // its RuinsDD component is the result.
                case Condition.CheckDDFalling:
                {
                    var listener = SceneController.Get().GetSkeletonAnimationByID(10414).transform
                        .GetComponent<RuinsDD>();
                    if (listener.falling)
                    {
                        b = true;
                    }
                    
                }
                    break;
                
                // One-shot setup that always succeeds: sets fixedTarget on the character with ID
                // 20, caches the UI_ChangeCharacter head panel on UIController.Instance, hides its
                // Intro, ABI and Jamie children and writes a save point.
                case Condition.EnterCorridorInit:
                {
                    var jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                    jamie.fixedTarget = true;
                    // The cached reference replaces whatever changeCha held before; the three
                    // SetActive(false) calls rely on it being found.
                    UIController.Instance.changeCha = GameObject.Find("UI Root/UI/Head").GetComponent<UI_ChangeCharacter>();
                    UIController.Instance.changeCha.transform.Find("Intro").gameObject.SetActive(false);
                    UIController.Instance.changeCha.transform.Find("ABI").gameObject.SetActive(false);
                    UIController.Instance.changeCha.transform.Find("Jamie").gameObject.SetActive(false);
                    // PlayerPrefs.Save writes pending values to disk immediately rather than at
                    // application quit, so the value 7 under "SavePoint" is stored even if the
                    // game does not exit normally.
                    PlayerPrefs.SetInt("SavePoint", 7);
                    PlayerPrefs.Save();
                    b = true;
                }
                    break;
                
                // trans is declared without braces, so its scope is the whole switch block and no
                // other section may declare a local named trans; the sections that use braces can
                // reuse names like tommy. Succeeds once the JamieSelect state has left Born.
                case Condition.CheckJamieHasSelected:
                    var trans = GameObject.Find("UI Root/UI").transform.Find("JamieSelect");
                    if (trans.GetComponent<JamieSelect>().state != JamieSelect.State.Born)
                    {
                        b = true;
                    }
                    break;
                
                // This and InteractRobotArmSwitch accept only connected object ID 20.
                case Condition.InteractStorageRobot:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10511))
                    {
                        if (SceneController.Get().GetTriggerByID(10511) &&
                            (SceneController.Get().GetTriggerByID(10511).GetConnetObjectByID(20)))
                        {
                            b = true;
                        }
                    }
                    break;
                
                case Condition.InteractRobotArmSwitch:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10514))
                    {
                        if (SceneController.Get().GetTriggerByID(10514) &&
                            (SceneController.Get().GetTriggerByID(10514).GetConnetObjectByID(20)))
                        {
                            b = true;
                        }
                    }
                    break;
                
                // Its ID 10513 is the object whose RobotArmListener the next three checks read.
                case Condition.InteractRobotArm2:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10513))
                    {
                        if (SceneController.Get().GetTriggerByID(10513) &&
                            (SceneController.Get().GetTriggerByID(10513).GetConnetObjectByID(20)||
                             SceneController.Get().GetTriggerByID(10513).GetConnetObjectByID(1)))
                        {
                            b = true;
                        }
                    }
                    break;
               
                // CheckRobotArmOn, CheckRobotArmReady and CheckTryBackWarehouse each return one
                // flag of that listener (on, ready, tryBackWarehouse); none of them sets it.
                case Condition.CheckRobotArmOn:
                {
                    var listener = SceneController.Get().GetSkeletonAnimationByID(10513).transform
                        .GetComponent<RobotArmListener>();
                    if (listener.on)
                    {
                        b = true;
                    }
                    
                }
                    break;
                
                case Condition.CheckRobotArmReady:
                {
                    var listener = SceneController.Get().GetSkeletonAnimationByID(10513).transform
                        .GetComponent<RobotArmListener>();
                    if (listener.ready)
                    {
                        b = true;
                    }
                    
                }
                    break;
                
                case Condition.CheckTryBackWarehouse:
                {
                    var listener = SceneController.Get().GetSkeletonAnimationByID(10513).transform
                        .GetComponent<RobotArmListener>();
                    if (listener.tryBackWarehouse)
                    {
                        b = true;
                    }
                    
                }
                    break;
                
                // Requires the current character (set by SetCurCharacter) to be controllable and
                // to have ani.globalID 20, then any of triggers 10239, 10240 or 10241 connected to
                // object 20. && binds tighter than ||, so each trigger's existence test guards
                // only its own GetConnetObjectByID call.
                case Condition.TriggerJamieBack1:
                    if (SceneController.Get().curCharacter.canControl && SceneController.Get().curCharacter.ani.globalID == 20)
                    {
                        if (SceneController.Get().GetTriggerByID(10239) && SceneController.Get().GetTriggerByID(10239).GetConnetObjectByID(20) ||
                            SceneController.Get().GetTriggerByID(10240) && SceneController.Get().GetTriggerByID(10240).GetConnetObjectByID(20) ||
                            SceneController.Get().GetTriggerByID(10241) && SceneController.Get().GetTriggerByID(10241).GetConnetObjectByID(20))
                        {
                            // Even when a trigger matches, the case fails while pickedByJamie on
                            // the ID 1 character is true.
                            var jamie = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                            if (!jamie.pickedByJamie)
                            {
                                b = true;
                            }
                        }
                    }
                    break;
                
                // Same controllable and globalID 20 gate, with the single trigger 10320.
                case Condition.TriggerJamieBack2:
                    if (SceneController.Get().curCharacter.canControl && SceneController.Get().curCharacter.ani.globalID == 20)
                    {
                        if (SceneController.Get().GetTriggerByID(10320)  &&
                            SceneController.Get().GetTriggerByID(10320).GetConnetObjectByID(20))
                        {
                            b = true;
                        }
                    }
                    break;
                
                // Dialog trigger like TriggerDialogYard: turns trigger 10321 off and calls
                // SetMoving(false) on the match.
                case Condition.TriggerDialogEllitHuman:
                    if (SceneController.Get().GetTriggerByID(10321))
                    {
                        if (SceneController.Get().GetTriggerByID(10321).GetConnetObjectByID(20) ||
                            SceneController.Get().GetTriggerByID(10321).GetConnetObjectByID(1))
                        {
                            SceneController.Get().SetTriggerByID(10321, false);
                            IOSMoveController.Get().SetMoving(false);
                            b = true;
                        }
                    }
                    break;
                
                // Accepts only connected object ID 1, and is the only Interact case that also
                // calls SetMoving(false) on success.
                case Condition.InteractEllitHuman:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10325))
                    {
                        if (SceneController.Get().GetTriggerByID(10325) &&
                            SceneController.Get().GetTriggerByID(10325).GetConnetObjectByID(1))
                        {
                            IOSMoveController.Get().SetMoving(false);
                            b = true;
                        }
                    }
                    break;
                
                // Reads opened from the HouseLockerListener on the object with ID 10313.
                case Condition.CheckHouseLockerOpened:
                {
                    var listener =
                        SceneController.Get().GetSkeletonAnimationByID(10313).GetComponent<HouseLockerListener>();
                    if (listener.opened)
                    {
                        b = true;
                    }
                    
                }
                    break;
                
                // Starts the fall sequence and always succeeds: moves CharacterPoint to x 0 and z
                // 0 at the ID 1 character's height, parents that character, RuinsDD and the ID 20
                // skeleton object under it, and hands the camera to CamPoint before playing
                // "CameraFallToRuins".
                case Condition.AniFallToRuins:
                {
                    var point = GameObject.Find(
                            "Scene/Puzzles/Puzzle-4/Animations/FallToRuins/CharacterPoint")
                        .transform;
                    var tommy = SceneController.Get().GetCharacterByID(1).transform;
                    var ruins = GameObject.Find("Scene/Puzzles/Puzzle-4/Interactions/RuinsDD").transform;
                    // Only y is copied; for a character at (5, 2, -3) the point goes to (0, 2, 0).
                    var v = Vector3.zero;
                    v.y = tommy.position.y;
                    point.position = v;
                    // SetParent keeps world positions by default, so nothing jumps; from here the
                    // children move with CharacterPoint.
                    tommy.SetParent(point);
                    // After this RuinsDD lives at CharacterPoint/RuinsDD, the path
                    // AniFallToRuinsEnd finds it by, so that branch depends on this one having
                    // run.
                    ruins.SetParent(point);

                    var jamie = SceneController.Get().GetSkeletonAnimationByID(20).transform;
                    jamie.SetParent(point);
                    // specialState is set on the Jamie_Character10 component; no branch in this
                    // task resets it.
                    jamie.GetComponent<Jamie_Character10>().specialState = true;

                    var camPoint = GameObject
                        .Find("Scene/Puzzles/Puzzle-4/Animations/FallToRuins/CamPoint")
                        .transform;
                    var cc = Camera.main.GetComponent<CameraController>();
                    // CamPoint is moved to the camera's current position before becoming its
                    // target, so the new target starts where the camera already is;
                    // AniFallToRuinsEnd later restores damping 0.8 and followY false but does not
                    // touch followEnable.
                    camPoint.transform.position = cc.transform.position;
                    cc.SetTarget(camPoint);
                    cc.damping = 0;
                    cc.followY = true;
                    cc.followEnable = true;
                    AniFallToRuins.Get().PlayAnimation("CameraFallToRuins");
                    b = true;
                }
                    break;
                
                // Polls AniFallToRuins.CheckComplete each tick; on completion it moves the ID 1
                // character under "Instances" and RuinsDD back under Puzzle-4/Interactions, clears
                // the camera target and restores its settings.
                case Condition.AniFallToRuinsEnd:
                    b = AniFallToRuins.Get().CheckComplete();
                    if (b)
                    {
                        var tommy = SceneController.Get().GetCharacterByID(1).transform;
                        var ruins = GameObject
                            .Find(
                                "Scene/Puzzles/Puzzle-4/Animations/FallToRuins/CharacterPoint/RuinsDD")
                            .transform;
                        tommy.SetParent(GameObject.Find("Instances").transform);
                        ruins.SetParent(GameObject.Find("Scene/Puzzles/Puzzle-4/Interactions")
                            .transform);
                        
                        var cc = Camera.main.GetComponent<CameraController>();
                        cc.SetTarget(null);
                        cc.damping = 0.8f;
                        cc.followY = false;
                    }

                    // The only branch that can keep the node running; returning here bypasses the
                    // Success/Failure mapping at the end of the method.
                    return b ? TaskStatus.Success : TaskStatus.Running;
                
                // Always succeeds after moving the characters with IDs 1, 2 and 20 under the
                // "Instances" object; SetParent keeps their world positions.
                case Condition.ActionDDHelpedDown:
                {
                    var tommy = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                    var dd = SceneController.Get().GetCharacterByID(2) as DD_Character10;
                    var jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                    var parent = GameObject.Find("Instances").transform;
                    tommy.transform.SetParent(parent);
                    dd.transform.SetParent(parent);
                    jamie.transform.SetParent(parent);
                    b = true;
                }
                    break;
                
                // Accepts only connected object ID 20.
                case Condition.InteractInnocentroBot:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10243))
                    {
                        if (SceneController.Get().GetTriggerByID(10243) &&
                            (SceneController.Get().GetTriggerByID(10243).GetConnetObjectByID(20)))
                        {
                            b = true;
                        }
                    }
                    break;
				
				// Dialog trigger that reacts only to connected object 20; trigger 10245 is turned
				// off on the match.
				case Condition.TriggerDialogSailorBot:
                    if (SceneController.Get().GetTriggerByID(10245)&&
							SceneController.Get().GetTriggerByID(10245).GetConnetObjectByID(20))
                    {
							SceneController.Get().SetTriggerByID(10245, false);
                            b = true;
                    }
                    break;
					
				// Accepts only connected object ID 1.
				case Condition.InteractSailorBot:
                    if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10244))
                    {
                        if (SceneController.Get().GetTriggerByID(10244) &&
                            (SceneController.Get().GetTriggerByID(10244).GetConnetObjectByID(1)))
                        {
                            b = true;
                        }
                    }
                    break;
                    
            }

            // Maps the branch result: true gives Success, false gives Failure, never Running.
            return b ? TaskStatus.Success : TaskStatus.Failure;
        }
    }

    /// <summary>
    /// Writes the shared InputController.Ebutton flag that the Interact branches of
    /// Scene10Condition2 read, so a tree can set or clear the E press itself.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("Test which button press")]
    public class SetEButton : Action
    {
        /// <summary>
        /// Copied into Ebutton; false blocks every Interact branch until the flag is set again.
        /// </summary>
        public bool state;

        public override TaskStatus OnUpdate()
        {
            InputController.Get().Ebutton = state;
            return TaskStatus.Success;
        }
    }

    /// <summary>
    /// Copies state into locationState of the character with ID 1, the character with ID 2, or
    /// both, as chosen by the abi and dd flags.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("")]
    public class SetLocatioinState08 : Action
    {
        /// <summary>
        /// When true, the character with ID 1 is cast to ABI_Character08 and updated.
        /// </summary>
        public bool abi;
        /// <summary>
        /// When true, the character with ID 2 is cast to DD_Character08 and updated.
        /// </summary>
        public bool dd;
        /// <summary>
        /// The same value is written to both characters; with both flags false the task changes
        /// nothing and still succeeds.
        /// </summary>
        public int state;

        public override TaskStatus OnUpdate()
        {
            if (abi)
            {
                var abiC = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                abiC.locationState = state;
            }

            if (dd)
            {
                var ddC = SceneController.Get().GetCharacterByID(2) as DD_Character08;
                ddC.locationState = state;
            }

            return TaskStatus.Success;
        }
    }

    /// <summary>
    /// Makes one character's follow component track a skeleton object, both found by ID.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("Set followTarget for object")]
    public class SetFollowTarget : Action
    {
        /// <summary>
        /// Looked up with GetCharacterByID; if that returns null the task does nothing but still
        /// succeeds.
        /// </summary>
        public int followObjectID;
        /// <summary>
        /// Looked up with GetSkeletonAnimationByID and passed to follow.SetTarget as returned.
        /// </summary>
        public int targetObjectID;

        public override TaskStatus OnUpdate()
        {
            var cha = SceneController.Get().GetCharacterByID(followObjectID);
            if (cha != null)
            {
                var target = SceneController.Get().GetSkeletonAnimationByID(targetObjectID);
                cha.follow.SetTarget(target);
            }

            return TaskStatus.Success;
        }
    }
}
