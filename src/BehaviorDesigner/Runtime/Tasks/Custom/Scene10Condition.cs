/*
 * Runs as one Behavior Designer action whose inspector-chosen Condition picks a single check or
 * setup step for the scene's characters, triggers, camera and UI. Each OnUpdate runs only the case
 * for that value. Most cases poll the InputController flags, the SceneController's triggers and
 * interactive fields, and characters fetched by id. The Init cases apply state such as parenting,
 * camera limits, follow targets and PlayerPrefs save points, then succeed on the same tick. Cases
 * share state through the characters: the PickUp cases write pickUpItemTriggerID and the PutDown,
 * ThrowAway, Discard and Hold cases compare it, while JamieInteractABI sets ABI's pickedByJamie
 * flag and LeaveABI clears it. The outcome is one bool that becomes Success or Failure.
 */
using System.Collections.Generic;
using Spine;

using UnityEngine;
using UnityEngine.Networking;
using BehaviorDesigner.Runtime;
using UnityEngine.SceneManagement;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    /// <summary>
    /// These attributes only control how Behavior Designer groups and labels the task in its
    /// editor. They have no effect on OnUpdate.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("whethe fit to condition in Scene06")]
    public class Scene10Condition : Action
    {
        /// <summary>
        /// Selects which branch of the switch in OnUpdate runs. Members take implicit integers in
        /// declaration order, so ClimbLadder is 0, OnTheLadder is 1, and so on. Any serializer that
        /// stores the integer would remap saved choices if entries were inserted or reordered, so
        /// new members are safest appended before the closing brace. A member with no matching case
        /// leaves the result false, so the task reports Failure.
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
            ABIThrowAway,
            DDPickUp,
            DDPickUp2,
            DDPickUp3,
            DDPutDown,
            DDPutDown2,
            DDPutDown3,
            DDThrowAway,
            ABIHoldTinyObject,
            DDHoldTinyObject,
            StartInit,
            EnterWarehouse,
            JamieInteractABI,
            JamieLeaveABI,
            EnterStorageRoom,
            LoadStorageRoomInit,
            EnterTommyHouse,
            EnterTommyUpstair,
            BackTommyHouse,
            InteractTommy,
            CheckTommyFollow,
            InteractGramophone,
            InteractCup,
            InteractSofa,
            InteractAirplane,
            InteractStrongbox,
            CheckGramophonePlaying,
            OutTommyHouse,
            LoadTommyHouseInit,
            InteractBlackboard,
            LeaveABI,
            EnterStorageRoomInit,
            EnterTommyUpstairInit,
            EnterMemoryCity,
            EnterMemoryCityInit,
            InteractRadioRobot,
            InteractGarbage,
            ABIHoldScrew,
            InteractGarbageGirl,
            InteractWaiter,
            InteractZackChef,
            ABIFalling,
            EnterYard,
            OutTommyHouseInit,
            JamiePickUp,
            JamieDiscard,
            JamieHoldTinyObject,
            JamieHoldObject,
            CheckHasInteractGramophone,
            CheckHasInteractCup,
            CheckHasInteractSofa,
            CheckHasInteractAirplane,
            CheckHasInteractStrongbox,
            ABIHoldRightBoxKey,
            JamieHoldRightBoxKey,
            InteractShuttle,
            CheckDesignPaperPicked,
            EnterFactoryInit,
            LoadFactoryInit,
            CollectorTrigger,
            InteractCollector,
            InteractDDPartCase,
            ABIHoldDDPard,
            EnterRuinsInit,
            LoadCorridorInit,
            CorridorPostprocessing,
            InteractFilmset,
            EnterLaboratory,
            EnterLaboratoryInit,
            BackCorridor,
            BackCorridorInit,
            InteractLaboratorySwitch,
            InteractCapsule,
            SelectJamieBackCorridor,
            SelectHumanBackCorridor,
            SelectHumanBackCorridorInit,
            BackStorgeRoomJamie,
            BackStorgeRoomHuman,
            BackStorgeRoomJamieInit,
            BackStorgeRoomHumanInit,
            BackWarehouse,
            BackWarehouseHuman,
            ABIHoldStick,
            JamieHoldStick,
            BackWarehouseInit,
            BackWarehouseHumanInit,
            RescueDD,
            CheckSelectHuman,
            BackDD,
            BackDDHuman,
            TriggerJamieTruck,
            JamieTruckEnd,
            LoadMemoryCityInit,
        }

        /// <summary>
        /// Chosen per task instance in the behavior tree. OnUpdate reads it on every tick, so
        /// changing it at runtime switches behaviour on the next update.
        /// </summary>
        public Condition condition;

        /// <summary>
        /// Builds the result in con, which starts false. The switch runs exactly one case, or none,
        /// which may set con and may change scene state. The final line maps con to Success or
        /// Failure. Each tick re-evaluates from scratch, and nothing is cached between calls.
        /// Lookups go through the SceneController and InputController singletons on every access,
        /// and many cases repeat the same GetTriggerByID call several times within one condition.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            // The default is false, so any case that exits early, or any Condition without a case,
            // ends as Failure.
            bool con = false;
            switch (condition)
            {
                // Takes its result purely from character 1's WhetherClimbLadder. It reads no
                // input, unlike ClimbLadder below, which also needs nonzero vertical input and
                // canControl.
                case Condition.OnTheLadder:
                    {
                        if (SceneController.Get().GetCharacterByID(1).WhetherClimbLadder())
                        {
                            con = true;
                        }
                        break;
                    }
                // Reacts only to upward input (y > 0). The two field checks are separate ifs
                // rather than else-if. If character 1 is reported by both TRIGGER_10307 and
                // TRIGGER_10405 on one tick, both run, and curInteractive ends as Ladder1 because
                // that assignment comes last.
                case Condition.OnTheUpField:
                    {
                        if (InputController.Get().y > 0)
                        {
                            // The first operand uses UnityEngine.Object's implicit bool, which is
                            // false for a missing or destroyed trigger. The && then stops
                            // GetConnetObjectByID from being called on it.
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10307) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10307).GetConnetObjectByID(1))
                            {
                                // Points character 1's curInteractive at the ladder for this
                                // field. GameObject.Find only returns active objects, so renaming
                                // or deactivating this hierarchy path leaves curInteractive null
                                // while con still becomes true.
                                SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/Ladder0");
                                con = true;
                            }
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10405) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10405).GetConnetObjectByID(1))
                            {
                                SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Scene/Puzzles/Puzzle-4/Points/Ladder1");
                                con = true;
                            }
                        }
                        break;
                    }
                // Mirrors OnTheUpField for downward input (y < 0). TRIGGER_10308 pairs with the
                // same Ladder0 object as TRIGGER_10307, and TRIGGER_10406 pairs with Ladder1 like
                // TRIGGER_10405. The later check again wins when both pass.
                case Condition.OnTheDownField:
                    {
                        if (InputController.Get().y < 0)
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10308) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10308).GetConnetObjectByID(1))
                            {
                                SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/Ladder0");
                                con = true;
                            }
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10406) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10406).GetConnetObjectByID(1))
                            {
                                SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Scene/Puzzles/Puzzle-4/Points/Ladder1");
                                con = true;
                            }
                        }
                        break;
                    }
                // Succeeds on any nonzero vertical input while character 1 is controllable. That
                // holds when it is already climbing, or when it stands in any of the four ladder
                // fields. Unlike OnTheUpField and OnTheDownField, it leaves curInteractive
                // untouched.
                case Condition.ClimbLadder:
                    {
                        if (InputController.Get().y != 0)
                        {
                            // Character 1 is used through the base Character type here, since
                            // canControl and WhetherClimbLadder are all this case needs.
                            Character cha = SceneController.Get().GetCharacterByID(1);
                            if (cha.canControl)
                            {
                                // Being on the ladder already short-circuits the field checks.
                                // Pressing up or down mid-climb therefore succeeds even after
                                // leaving every trigger area.
                                if (cha.WhetherClimbLadder())
                                {
                                    con = true;
                                }
                                else if ((SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10307) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10307).GetConnetObjectByID(1)) ||
                                     (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10308) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10308).GetConnetObjectByID(1)) ||
                                     (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10405) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10405).GetConnetObjectByID(1)) ||
                                     (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10406) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10406).GetConnetObjectByID(1)))
                                {
                                    con = true;
                                }
                            }
                        }
                        break;
                    }
                // Each Hold check reads a flag straight from a character by id: 2 for DD, 1 for
                // ABI, 20 for Jamie. None of them look at which item is held.
                case Condition.DDHoldTinyObject:
                    {
                        con = SceneController.Get().GetCharacterByID(2).holdTinyObject;
                        break;
                    }
                case Condition.ABIHoldTinyObject:
                    {
                        con = SceneController.Get().GetCharacterByID(1).holdTinyObject;
                        break;
                    }
                case Condition.JamieHoldTinyObject:
                    {
                        con = SceneController.Get().GetCharacterByID(20).holdTinyObject;
                        break;
                    }
                // Uses the method WhetherHoldObject rather than the holdTinyObject flag. It can
                // differ from JamieHoldTinyObject; JamieDiscard accepts either of the two.
                case Condition.JamieHoldObject:
                    {
                        con = SceneController.Get().GetCharacterByID(20).WhetherHoldObject();
                        break;
                    }

                // Needs the E flag plus a grounded, controllable character 1. Character 1 must be
                // an ABI_Character10; the `as` cast yields null otherwise, and the implicit bool
                // check then fails the case. The else-if chain gives priority in source order. If
                // character 1 is inside both the 10309 and 10314 areas, only 10309 is stored. Each
                // branch needs its interactive field enabled and its trigger present and reporting
                // character 1.
                case Condition.ABIPickUp:
                    {
                        if (InputController.Get().Ebutton)
                        {
                            ABI_Character10 cha = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                            if (cha && cha.canControl && cha.isGrounded)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10309) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10309) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10309).GetConnetObjectByID(1))
                                {
                                    // The stored literal id is what ABIThrowAway matches later.
                                    // Its accepted set is exactly 10309, 10314, 10315, 10214 and
                                    // 10507, the same five ids this case can store.
                                    cha.pickUpItemTriggerID = 10309;
                                    con = true;
                                }
                                else if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10314) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10314) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10314).GetConnetObjectByID(1))
                                {
                                    cha.pickUpItemTriggerID = 10314;
                                    con = true;
                                }
                                else if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10315) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315).GetConnetObjectByID(1) &&
                                    !SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315).transform.parent.GetComponent<Rigidbody>().isKinematic)
                                {
                                    // This branch fires only while the Rigidbody on the trigger's
                                    // parent is non-kinematic. When that body is kinematic,
                                    // ABIPickUp3 handles the same item instead, so the two cases
                                    // split pickups of that item by the isKinematic flag.
                                    cha.pickUpItemTriggerID = 10315;
                                    con = true;
                                }
                                else if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10214) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10214) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10214).GetConnetObjectByID(1))
                                {                                    
                                    cha.pickUpItemTriggerID = 10214;
                                    // The GarbageListener is found by searching up from skeleton
                                    // 10215's GameObject, not from trigger 10214. It is retargeted
                                    // to follow ABI's transform, and its suckItem flag is cleared
                                    // on the same tick the pickup succeeds.
                                    GarbageListener gl=SceneController.Get().GetSkeletonAnimationByID(10215).GetComponentInParent<GarbageListener>();
                                    gl.SetFollowTarget(cha.transform);
                                    gl.suckItem = false;
                                    con = true;
                                }
                                else if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10507) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10507) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10507).GetConnetObjectByID(1))
                                {
                                    // Stored when no earlier branch matched. Because of the
                                    // else-if order, this item is taken only when none of the four
                                    // items above qualify on that tick.
                                    cha.pickUpItemTriggerID = 10507;
                                    con = true;
                                }
                            }
                        }
                        break;
                    }
                // Handles a single item, TRIGGER_10403. The 10403 id stored here is the only one
                // ABIPutDown accepts, and it is also the id LoadCorridorInit assigns when it
                // rebuilds ABI's held item.
                case Condition.ABIPickUp2:
                    {
                        if (InputController.Get().Ebutton)
                        {
                            ABI_Character10 cha = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                            if (cha && cha.canControl && cha.isGrounded)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10403) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10403) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10403).GetConnetObjectByID(1))
                                {
                                    cha.pickUpItemTriggerID = 10403;
                                    con = true;
                                }

                            }
                        }
                        break;
                    }
                // The T flag is shared by ABIPutDown, ABIThrowAway and ABIPutDown2, and the id
                // sets keep them apart. This case accepts only 10403, ABIThrowAway accepts
                // 10309/10314/10315/10214/10507, and ABIPutDown2 accepts 8210/8211. For example,
                // holding the 10507 item and pressing T fails here but passes ABIThrowAway.
                case Condition.ABIPutDown:
                    {
                        if (InputController.Get().Tbutton)
                        {
                            ABI_Character10 cha = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                            if (cha && cha.canControl && cha.isGrounded && cha.holdTinyObject)
                            {
                                if (cha.pickUpItemTriggerID == 10403)
                                {
                                    con = true;
                                }
                            }
                        }
                        break;
                    }
                case Condition.ABIThrowAway:
                    {
                        if (InputController.Get().Tbutton)
                        {
                            ABI_Character10 cha = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                            // The character must be flagged as holding something, so a stale
                            // pickUpItemTriggerID left after a drop does not pass while
                            // holdTinyObject is false.
                            if (cha && cha.canControl && cha.isGrounded && cha.holdTinyObject)
                            {
                                if (cha.pickUpItemTriggerID == 10309 ||
                                    cha.pickUpItemTriggerID == 10314 ||       // key
                                    cha.pickUpItemTriggerID == 10315 ||
                                    cha.pickUpItemTriggerID == 10214 ||
                                    cha.pickUpItemTriggerID == 10507)    
                                {
                                    con = true;
                                }

                            }
                        }
                        break;
                    }
                // Covers the kinematic state of the TRIGGER_10315 item, which ABIPickUp rejects.
                // It also needs character 1 to be empty-handed, so it cannot replace an item
                // already held. On success it stores the same 10315 id, which ABIThrowAway then
                // accepts.
                case Condition.ABIPickUp3:
                    {
                        if (InputController.Get().Ebutton)
                        {
                            ABI_Character10 cha = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                            if (cha && cha.canControl && cha.isGrounded && !cha.holdTinyObject &&
                                SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10315) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315).GetConnetObjectByID(1) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315).transform.parent.GetComponent<Rigidbody>().isKinematic)
                            {
                                cha.pickUpItemTriggerID = 10315;
                                con = true;
                            }
                        }
                        break;
                    }
                // Accepts only ids 8210 and 8211. They are disjoint from the sets of ABIPutDown
                // and ABIThrowAway, so one T press satisfies at most one of the three.
                case Condition.ABIPutDown2:
                    {
                        if (InputController.Get().Tbutton)
                        {
                            ABI_Character10 cha = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                            if (cha && cha.canControl && cha.isGrounded && cha.holdTinyObject)
                            {
                                if (cha.pickUpItemTriggerID == 8210 ||
                                    cha.pickUpItemTriggerID == 8211)
                                {
                                    con = true;
                                }
                            }
                        }
                        break;
                    }
                // DD's counterpart to the ABI pickups. It uses character 2 cast to DD_Character10
                // and requires empty hands. The trigger must report character 2, not 1. A
                // successful pickup stores 8206, the id DDPutDown2 waits for.
                case Condition.DDPickUp2:
                    {
                        if (InputController.Get().Ebutton)
                        {
                            DD_Character10 cha = SceneController.Get().GetCharacterByID(2) as DD_Character10;
                            if (cha && cha.canControl && cha.isGrounded && !cha.holdTinyObject)
                            {
                                if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_8206) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_8206) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_8206).GetConnetObjectByID(2))
                                {
                                    cha.pickUpItemTriggerID = 8206;
                                    con = true;
                                }

                            }
                        }
                        break;
                    }
                // On top of holding the 8206 item, DD must not be in specialState. While that flag
                // is set, T is ignored by this case even though all other conditions hold.
                case Condition.DDPutDown2:
                    {
                        if (InputController.Get().Tbutton)
                        {
                            DD_Character10 cha = SceneController.Get().GetCharacterByID(2) as DD_Character10;
                            if (cha && cha.canControl && cha.isGrounded && cha.holdTinyObject)
                            {
                                if (!cha.specialState && cha.pickUpItemTriggerID == 8206)
                                {
                                    con = true;
                                }
                            }
                        }
                        break;
                    }
                // Unconditional setup that always succeeds, provided the lookups resolve. None of
                // the three casts or the Find result is checked, so a missing character or
                // animation object throws here.
                case Condition.StartInit:
                    {
                        ABI_Character10 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                        DD_Character10 dd = SceneController.Get().GetCharacterByID(2) as DD_Character10;
                        Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                        Transform anim = GameObject.Find("Scene/Puzzles/Puzzle-1/Animations/AniDDhelped").transform;

                        // SetParent with one argument keeps each character's world position. From
                        // this point on, moving the AniDDhelped transform while its Animation
                        // plays moves all three characters with it.
                        abi.transform.SetParent(anim);
                        dd.transform.SetParent(anim);
                        jamie.transform.SetParent(anim);

                        anim.GetComponent<Animation>().Play();

                        con = true;
                        break;
                    }
                // Either character 1 or 2 may set this trigger off, whereas most later entry
                // checks accept 1 or 20. The trigger is switched off through SetTriggerByID in the
                // same tick the case succeeds.
                case Condition.EnterWarehouse:
                    {
                        if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10101))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10101).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10101).GetConnetObjectByID(2))
                            {
                                SceneController.Get().SetTriggerByID(SceneCDField.TRIGGER_10101, false);
                                con = true;
                            }
                        }
                        break;
                    }
                // Consumes the interactive flag by setting it back to false, so one interaction
                // yields one success until that flag is raised again. It then stops Jamie
                // following. It marks ABI as pickedByJamie, which JamieLeaveABI and LeaveABI read.
                case Condition.JamieInteractABI:
                    {
                        if (ABIJamieEachOther.Get() && ABIJamieEachOther.Get().interactive)
                        {
                            ABIJamieEachOther.Get().interactive = false;
                            Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                            jamie.StopFollow();

                            ABI_Character10 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                            abi.pickedByJamie = true;

                            con = true;
                        }
                        break;
                    }
                // Needs T while ABI is marked pickedByJamie. It stops Jamie following but leaves
                // pickedByJamie set. LeaveABI is where that flag is cleared and ABI is detached.
                case Condition.JamieLeaveABI:
                    {
                        if (InputController.Get().Tbutton)
                        {
                            ABI_Character10 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                            if (abi.pickedByJamie)
                            {
                                Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                                jamie.StopFollow();

                                con = abi.pickedByJamie;
                            }
                        }
                        break;
                    }
                // Entry checks of this kind need the E flag plus trigger 10102 reporting character
                // 1 or 20. The trigger's presence is tested in the outer if before its connection
                // is read.
                case Condition.EnterStorageRoom:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10102))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10102).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10102).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // The "SavePoint" key is written with a fixed integer by four cases: 3 here, 4 in
                // EnterMemoryCityInit, 5 in EnterYard and 6 in EnterFactoryInit. The last write
                // wins, regardless of order. PlayerPrefs.Save flushes the value to storage
                // straight away instead of waiting for application quit.
                case Condition.EnterStorageRoomInit:
                    {
                        Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                        PlayerPrefs.SetInt("SavePoint", 3);
                        PlayerPrefs.Save();
                        con = true;
                        break;
                    }
                // Places both jamieTarget and Jamie's own transform at the same point (162, 1.1,
                // -0.15) before enabling canFollow. LoadMemoryCityInit and LoadTommyHouseInit move
                // only jamieTarget, and leave Jamie's transform where it was.
                case Condition.LoadStorageRoomInit:
                    {
                        Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                        Vector3 pos = new Vector3(162f, 1.1f, -0.15f);
                        jamie.jamieTarget.position = pos;
                        jamie.transform.position = pos;
                        jamie.canFollow = true;

                        // UIController.Instance.changeCha is re-resolved from the live hierarchy
                        // because the UI object is looked up fresh after a load. GameObject.Find
                        // needs "UI Root/UI/Head" to be active. Transform.Find, by contrast, also
                        // finds the Intro child when it is inactive.
                        UIController.Instance.changeCha = GameObject.Find("UI Root/UI/Head").GetComponent<UI_ChangeCharacter>();
                        UIController.Instance.changeCha.transform.Find("Intro").gameObject.SetActive(false);

                        con = true;
                        break;
                    }
                // Moves only Jamie's follow target, to (137, 40, -0.15). With canFollow turned on
                // afterwards, Jamie starts from its current position rather than being snapped
                // there.
                case Condition.LoadMemoryCityInit:
                    {
                        Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                        jamie.jamieTarget.position = new Vector3(137f, 40f, -0.15f);

                        UIController.Instance.changeCha = GameObject.Find("UI Root/UI/Head").GetComponent<UI_ChangeCharacter>();
                        UIController.Instance.changeCha.transform.Find("Intro").gameObject.SetActive(false);
                       
                        jamie.canFollow = true;

                        con = true;
                        break;
                    }
                // On entry, both Jamie's cameraFollowY and the main camera's CameraController stop
                // tracking vertically and drop the vertical limit. Camera.main depends on a camera
                // tagged MainCamera, and GetComponent throws if it is null. EnterTommyUpstairInit
                // turns Jamie's vertical follow back on.
                case Condition.EnterTommyHouse:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10301))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10301).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10301).GetConnetObjectByID(20))
                            {
                                Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                                jamie.cameraFollowY = false;

                                // Tommy's house
                                CameraController cameraCtrl = Camera.main.GetComponent<CameraController>();
                                cameraCtrl.limitVerticalPos = false;
                                cameraCtrl.followY = false;

                                con = true;
                            }
                        }
                        break;
                    }
                // On leaving, the Tommy listener on skeleton 10304 loses its target and is
                // switched to the "stay" state with arguments 0 and false. CheckTommyFollow reads
                // GetTarget on this same listener.
                case Condition.OutTommyHouse:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10306))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10306).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10306).GetConnetObjectByID(20))
                            {
                                TommyAnimationStateListener tommyListener = SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                                tommyListener.SetTarget(null);
                                tommyListener.ChangeToState("stay", 0, false);
                                con = true;
                            }
                        }
                        break;
                    }
                // Checks whether the TRIGGER_10315 item has left the transform named "Items": the
                // trigger's parent is the item, and that item's parent is compared by name. If the
                // item is anywhere else, the Engineer child under Puzzle-3 Interactions is
                // activated. transform.Find reaches it even while it is inactive.
                // CheckDesignPaperPicked uses the same test.
                case Condition.OutTommyHouseInit:
                    {
                        Transform newItem = SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315).transform.parent;
                        if(newItem.parent.name != "Items")
                        {
                            GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions").transform.Find("Engineer").gameObject.SetActive(true);
                        }

                        con = true;
                        break;
                    }
                // Unlike EnterTommyHouse, this also needs INTERACTIVE_10302 to be enabled, so the
                // upstairs door can be switched off through its interactive field.
                case Condition.EnterTommyUpstair:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10302) && 
                            SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10302))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10302).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10302).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // The upstairs bounds are assigned first, so the CameraVerticalFollow call runs
                // with both points already set, rather than whatever earlier values Jamie held.
                // GameObject.Find returns null for an inactive or renamed point, and the
                // .transform access would then throw.
                case Condition.EnterTommyUpstairInit:
                    {
                        Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                        jamie.cameraFollowY = true;
                        jamie.cameraTopPos = GameObject.Find("Scene/Puzzles/Puzzle-3/Points/UpstairCameraTop").transform;
                        jamie.cameraBottomPos = GameObject.Find("Scene/Puzzles/Puzzle-3/Points/UpstairCameraBottom").transform;
                        jamie.CameraVerticalFollow();
                        
                        con = true;
                        break;
                    }
                // The same four-part gate is used by most Interact, Enter and Back cases. It needs
                // the E flag, the interactive field enabled via JudgeInteractiveByID, the trigger
                // present, and the trigger reporting an allowed character. All four must hold on
                // the same tick.
                case Condition.BackTommyHouse:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10303) &&
                            SceneController.Get().GetTriggerByID(10303))
                        {
                            if (SceneController.Get().GetTriggerByID(10303).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10303).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.InteractTommy:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10304) &&
                            SceneController.Get().GetTriggerByID(10304))
                        {
                            if (SceneController.Get().GetTriggerByID(10304).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10304).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Uses whatever GetTarget returns on skeleton 10304's Tommy listener, converted to
                // the bool result. It needs no input, so it can be polled every tick.
                case Condition.CheckTommyFollow:
                    {
                        TommyAnimationStateListener tommyListener = SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                        con = tommyListener.GetTarget();
                        break;
                    }
                case Condition.InteractStrongbox:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10313) &&
                            SceneController.Get().GetTriggerByID(10313))
                        {
                            if (SceneController.Get().GetTriggerByID(10313).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10313).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Only character 20 counts here. ABI standing in the area does not satisfy the
                // check.
                case Condition.InteractAirplane:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10312) &&
                            SceneController.Get().GetTriggerByID(10312))
                        {
                            if (SceneController.Get().GetTriggerByID(10312).GetConnetObjectByID(20))// just for jamie
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.InteractCup:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10311) &&
                            SceneController.Get().GetTriggerByID(10311))
                        {
                            if (SceneController.Get().GetTriggerByID(10311).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10311).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.InteractGramophone:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10305) &&
                            SceneController.Get().GetTriggerByID(10305))
                        {
                            if (SceneController.Get().GetTriggerByID(10305).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10305).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Reads the playing flag of the gramophone listener on skeleton 10305. The three
                // CheckHasInteract cases below instead read flags stored on Tommy's listener on
                // skeleton 10304.
                case Condition.CheckGramophonePlaying:
                    {
                        GramophoneAnimationStateListener gramophoneListener= SceneController.Get().GetSkeletonAnimationByID(10305).GetComponent<GramophoneAnimationStateListener>();
                        con =gramophoneListener.playing;
                        break;
                    }
                // Each CheckHasInteract case returns one flag from Tommy's listener:
                // gramophonePlayed, cupPlayed or airplanePlayed. The case names and the flags
                // correspond one to one.
                case Condition.CheckHasInteractGramophone:
                    {
                        TommyAnimationStateListener tommyListener = SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                        con = tommyListener.gramophonePlayed;
                        break;
                    }
                case Condition.CheckHasInteractCup:
                    {
                        TommyAnimationStateListener tommyListener = SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                        con = tommyListener.cupPlayed;
                        break;
                    }
                case Condition.CheckHasInteractAirplane:
                    {
                        TommyAnimationStateListener tommyListener = SceneController.Get().GetSkeletonAnimationByID(10304).GetComponent<TommyAnimationStateListener>();
                        con = tommyListener.airplanePlayed;
                        break;
                    }
                // Moves only jamieTarget, to (275, 36, -0.15), then refreshes changeCha, hides
                // Intro and enables following.
                case Condition.LoadTommyHouseInit:
                    {
                        Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                        jamie.jamieTarget.position = new Vector3(275f, 36f, -0.15f);

                        UIController.Instance.changeCha = GameObject.Find("UI Root/UI/Head").GetComponent<UI_ChangeCharacter>();
                        UIController.Instance.changeCha.transform.Find("Intro").gameObject.SetActive(false);

                        jamie.canFollow = true;
                        con = true;
                        break;
                    }
                // On E with character 1 or 20 in the blackboard area, it swaps interactivity.
                // INTERACTIVE_10310 is turned off and INTERACTIVE_10309 on. This is what switches
                // on INTERACTIVE_10309, which the 10309 branches of ABIPickUp and JamiePickUp
                // require.
                case Condition.InteractBlackboard:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10310))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10310).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10310).GetConnetObjectByID(20))
                            {
                                SceneController.Get().SetInteractiveFieldByID(SceneCDField.INTERACTIVE_10310, false);

                                SceneController.Get().SetInteractiveFieldByID(SceneCDField.INTERACTIVE_10309, true);
                                // Clearing isKinematic hands the item's parent body over to Unity
                                // physics, so it can fall or be pushed from here on.
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10309).transform.parent.GetComponent<Rigidbody>().isKinematic=false;

                                // Raises the item's draw order to 50 so the sprite renders above
                                // lower-ordered sprites in the same sorting layer.
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10309).transform.parent.GetComponent<SpriteRenderer>().sortingOrder = 50;

                                con = true;
                            }
                        }
                        break;
                    }
                // Always succeeds, and does its work only while ABI is pickedByJamie. Otherwise it
                // changes nothing. Jamie releases ABI, the flag is cleared, and ABI's vertical
                // velocity is zeroed so no leftover fall speed carries over. ABI is then
                // reparented to the "Instances" object and its bone follower is removed.
                case Condition.LeaveABI:
                    {
                        ABI_Character10 cha = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                        if (cha.pickedByJamie)
                        {
                            Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                            jamie.HoldObject(false);
                            cha.pickedByJamie = false;
                            cha.velocity.y = 0;
                            cha.transform.SetParent(GameObject.Find("Instances").transform);
                            cha.DestroyBoneFollower();
                            // These local values are set after SetParent, so they are relative to
                            // Instances. The scale's z of -1 and the zero rotation restore ABI's
                            // usual facing under that parent.
                            cha.transform.localScale = new Vector3(1, 1, -1);
                            cha.transform.localRotation = Quaternion.Euler(Vector3.zero);

                            // Resets the throw UI for Jamie's carry, and re-allows switching
                            // characters.
                            UIController.Instance.throwCtrl.JamiePickUp = false;
                            UIController.Instance.throwCtrl.Remove();
                            SceneController.Get().canChangeCharacter = true;
                        }
                        con = true;
                        break;
                    }
                case Condition.EnterMemoryCity:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(10200))
                        {
                            if (SceneController.Get().GetTriggerByID(10200).GetConnetObjectByID(1) ||
                               SceneController.Get().GetTriggerByID(10200).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Only writes save point 4 and succeeds. It needs no scene lookups.
                case Condition.EnterMemoryCityInit:
                    {
                        PlayerPrefs.SetInt("SavePoint", 4);
                        PlayerPrefs.Save();

                        con = true;
                        break;
                    }
                case Condition.InteractRadioRobot:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(10213))
                        {
                            if (SceneController.Get().GetTriggerByID(10213).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10213).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.InteractGarbage:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10215) &&
                            SceneController.Get().GetTriggerByID(10215))
                        {
                            if (SceneController.Get().GetTriggerByID(10215).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10215).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }

                // Requires both the holding flag and a stored id equal to
                // SceneCDField.TRIGGER_10215. Holding an item picked under a different id gives
                // false. The pickup cases store literal numbers, so the constant must hold the
                // same number for a match.
                case Condition.ABIHoldScrew:
                    {
                        var abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                        con = abi.holdTinyObject && (abi.pickUpItemTriggerID == SceneCDField.TRIGGER_10215);
                        break;
                    }
                // Before succeeding, the garbage girl listener on skeleton 10216 gets
                // SetIdleLoopCount(100, true). It is called once per successful interaction.
                case Condition.InteractGarbageGirl:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10216) &&
                            SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10216))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10216).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10216).GetConnetObjectByID(20))
                            {
                                GarbageGirlListener gg = SceneController.Get().GetSkeletonAnimationByID(10216).GetComponent<GarbageGirlListener>();
                                gg.SetIdleLoopCount(100,true);

                                con = true;
                            }
                        }
                        break;
                    }
                // The waiter listener on skeleton 10217 is locked first, then switched to a state
                // picked by its own RandomIdleState. Each success can therefore land in a
                // different idle state.
                case Condition.InteractWaiter:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(10217))
                        {
                            if (SceneController.Get().GetTriggerByID(10217).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10217).GetConnetObjectByID(20))
                            {
                                WaiterListener gg = SceneController.Get().GetSkeletonAnimationByID(10217).GetComponent<WaiterListener>();
                                gg.locked = true;
                                gg.ChangeToState(gg.RandomIdleState(), 0, true);

                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.InteractZackChef:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(10218))
                        {
                            if (SceneController.Get().GetTriggerByID(10218).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10218).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Only character 1 can use the shuttle. Character 20 in the area is ignored.
                case Condition.InteractShuttle:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10316) &&
                            SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10316))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10316).GetConnetObjectByID(1))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Passes whenever trigger 10221 reports character 1, with no input required. The
                // trigger is dereferenced directly here, without the presence check other cases
                // use.
                case Condition.ABIFalling:
                    {
                        con = SceneController.Get().GetTriggerByID(10221).GetConnetObjectByID(1);
                        break;
                    }
                // Fires once per trigger activation. It switches trigger 10222 off and writes save
                // point 5. The trigger is held in a local so it is looked up only once.
                case Condition.EnterYard:
                    {
                        SceneTrigger trigger = SceneController.Get().GetTriggerByID(10222);
                        if (trigger && trigger.GetConnetObjectByID(1))
                        {
                            SceneController.Get().SetTriggerByID(10222, false);
                            PlayerPrefs.SetInt("SavePoint", 5);
                            PlayerPrefs.Save();

                            con = true;
                        }
                        break;
                    }
                // Needs the E flag while SceneController.curCharacter's ani.globalID is 20.
                // Pressing E while controlling ABI does nothing here. Five items are tried in
                // source order, and the first whose interactive field, trigger and character 20
                // all pass is stored. Unlike ABIPickUp, this case checks neither canControl nor
                // the 10315 item's kinematic state.
                case Condition.JamiePickUp:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().curCharacter.ani.globalID == 20)
                        {
                            if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10309) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10309) &&
                                    SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10309).GetConnetObjectByID(20))
                            {
                                Jamie_Character10 cha = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                                cha.pickUpItemTriggerID = 10309;
                                // Each branch stops Jamie's following as it picks up, so Jamie
                                // does not keep chasing its follow target while holding the item.
                                cha.StopFollow();
                                con = true;
                            }
                            else if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10314) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10314) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10314).GetConnetObjectByID(20))
                            {
                                Jamie_Character10 cha = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                                cha.pickUpItemTriggerID = 10314;
                                cha.StopFollow();

                                con = true;
                            }
                            else if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10315) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315).GetConnetObjectByID(20))
                            {
                                Jamie_Character10 cha = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                                cha.pickUpItemTriggerID = 10315;
                                cha.StopFollow();

                                con = true;
                            }
                            else if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10507) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10507) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10507).GetConnetObjectByID(20))
                            {
                                Jamie_Character10 cha = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                                cha.pickUpItemTriggerID = 10507;
                                cha.StopFollow();

                                con = true;
                            }
                            else if (SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10512) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10512) &&
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10512).GetConnetObjectByID(20))
                            {
                                Jamie_Character10 cha = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                                cha.pickUpItemTriggerID = 10512;
                                cha.StopFollow();

                                con = true;
                            }
                        }
                        break;
                    }
                // Needs T while Jamie is the current character. Jamie must be holding by either
                // the tiny-object flag or WhetherHoldObject. The stored id must be one of the five
                // JamiePickUp can set. Jamie's following is stopped again before success.
                case Condition.JamieDiscard:
                    {
                        if (InputController.Get().Tbutton && SceneController.Get().curCharacter.ani.globalID == 20)
                        {
                            Jamie_Character10 cha = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                            if (cha && cha.canControl)
                            {
                                if (cha.holdTinyObject || cha.WhetherHoldObject())
                                {
                                    if (cha.pickUpItemTriggerID == 10309 ||
                                        cha.pickUpItemTriggerID == 10314 ||          // key
                                        cha.pickUpItemTriggerID == 10315 ||
                                        cha.pickUpItemTriggerID == 10507 ||          // stick
                                        cha.pickUpItemTriggerID == 10512)
                                    {
                                        cha.StopFollow();
                                        con = true;
                                    }
                                }
                            }
                        }
                        break;
                    }
                // Same pattern as ABIHoldScrew, against SceneCDField.TRIGGER_10314. ABI must be
                // holding, and the stored id must equal the constant.
                case Condition.ABIHoldRightBoxKey:
                    {
                        var abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                        con = abi.holdTinyObject && (abi.pickUpItemTriggerID == SceneCDField.TRIGGER_10314);
                        break;
                    }
                case Condition.JamieHoldRightBoxKey:
                    {
                        var jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                        con = jamie.holdTinyObject && (jamie.pickUpItemTriggerID == SceneCDField.TRIGGER_10314);
                        break;
                    }
                // Returns true once the TRIGGER_10315 item's parent is anything other than a
                // transform named "Items". For example, an item still under Items gives false. It
                // uses the same test as OutTommyHouseInit.
                case Condition.CheckDesignPaperPicked:
                    {
                        Transform newItem = SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10315).transform.parent;
                        con = (newItem.parent.name != "Items");
                        break;
                    }
                // Clears ABI's held item: it resets the flag and the throw UI, then destroys the
                // first child of tinyObject. GetChild(0) throws when tinyObject has no children,
                // so ABI must be carrying a child object there. Destroy takes effect at the end of
                // the frame, not immediately. It then writes save point 6.
                case Condition.EnterFactoryInit:
                    {
                        ABI_Character10 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                        abi.holdTinyObject = false;
                        UIController.Instance.throwCtrl.ABIPickUp = false;
                        UIController.Instance.throwCtrl.Remove();
                        GameObject.Destroy(abi.tinyObject.GetChild(0).gameObject);

                        PlayerPrefs.SetInt("SavePoint", 6);
                        PlayerPrefs.Save();

                        con = true;
                        break;
                    }
                // Puts jamieTarget at (162, -71, -0.15) and snaps Jamie onto it, so following
                // starts from the target point.
                case Condition.LoadFactoryInit:
                    {
                        Jamie_Character10 jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                        jamie.jamieTarget.position = new Vector3(162f, -71f, -0.15f);
                        jamie.transform.position = jamie.jamieTarget.position;
                        jamie.canFollow = true;
                        UIController.Instance.changeCha = GameObject.Find("UI Root/UI/Head").GetComponent<UI_ChangeCharacter>();
                        UIController.Instance.changeCha.transform.Find("Intro").gameObject.SetActive(false);
                        con = true;
                        break;
                    }
                // Enters once for character 1 or 20 and then deactivates the trigger's GameObject.
                // A deactivated object makes the later GetTriggerByID check depend on how
                // SceneController reports inactive triggers.
                case Condition.CollectorTrigger:
                    {
                        if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10402))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10402).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10402).GetConnetObjectByID(20))
                            {
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10402).gameObject.SetActive(false); 

                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.InteractCollector:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(SceneCDField.INTERACTIVE_10401) &&
                            SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10401))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10401).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10401).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // The interactive and trigger ids are passed as the literal 10404 rather than
                // SceneCDField constants, but the gate follows the same four-part pattern.
                case Condition.InteractDDPartCase:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10404) &&
                            SceneController.Get().GetTriggerByID(10404))
                        {
                            if (SceneController.Get().GetTriggerByID(10404).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10404).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // ABI must be holding, and its stored id must equal SceneCDField.TRIGGER_10403.
                // ABIPickUp2 and LoadCorridorInit both store the literal 10403.
                case Condition.ABIHoldDDPard:
                    {
                        var abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                        con = abi.holdTinyObject && (abi.pickUpItemTriggerID == SceneCDField.TRIGGER_10403);
                        break;
                    }
                // Sets up a slide in which ABI and the RuinsDD object on skeleton SPINE_10414 move
                // together under physics. The camera is bounded to the ruins points, follows
                // vertically and uses an x offset of 7.
                case Condition.EnterRuinsInit:
                    {
                        var abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                        var ruin = SceneController.Get().GetSkeletonAnimationByID(SceneCDField.SPINE_10414).GetComponent<RuinsDD>();
                        var jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                        var cameraCtrl = Camera.main.GetComponent<CameraController>();
                        cameraCtrl.topPos = GameObject.Find("Scene/Puzzles/Puzzle-4/Points/RuinsCameraTop").transform;
                        cameraCtrl.bottomPos = GameObject.Find("Scene/Puzzles/Puzzle-4/Points/RuinsCameraBottom").transform;
                        cameraCtrl.limitVerticalPos = true;
                        cameraCtrl.followY = true;
                        cameraCtrl.offsetX = 7;

                        Transform tABI = abi.transform;
                        // ABI and the ruin receive the identical Z rotation, so their local x
                        // axes, and with them the relative forces below, point the same way.
                        Quaternion angle = Quaternion.Euler(new Vector3(0, 0, -51.8934f));
                        ruin.transform.rotation = angle;
                        tABI.rotation = angle;

                        // camera move fast to target
                        Camera.main.GetComponent<CameraController>().damping = 0;

                        // Turning off the CharacterController removes it from moving and colliding
                        // ABI. The Rigidbody and ConstantForce configured below take over.
                        abi.transform.Find("Sleigh").gameObject.SetActive(true);
                        abi.GetComponent<CharacterController>().enabled = false;

                        // AddComponent creates a new ConstantForce on each run of this case.
                        // Forces from several components on one body add together.
                        ConstantForce force1 = abi.gameObject.AddComponent<ConstantForce>();
                        ConstantForce force2 = ruin.gameObject.AddComponent<ConstantForce>();
                        Rigidbody rigid1 = abi.GetComponent<Rigidbody>();
                        Rigidbody rigid2 = ruin.GetComponent<Rigidbody>();
                        rigid1.drag = 0.2f;
                        rigid2.drag = 0.2f;
                        // The flags freeze Z position and X/Y rotation. Both bodies may still move
                        // in X and Y and rotate around Z.
                        rigid1.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                        rigid2.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                        // relativeForce is applied in each body's local space. On the rotated
                        // bodies it pushes along the tilted local x axis, with magnitude 6 on
                        // each.
                        force1.relativeForce = new Vector3(6, 0, 0);
                        force2.relativeForce = new Vector3(6, 0, 0);
                        con = true;
                        break;
                    }
                // Restores the corridor state after a load. Jamie is snapped to (193, -19, -0.15)
                // with a fixed target. ABI is then rebuilt as holding the item whose trigger is
                // 10403, giving the same holding state ABIHoldDDPard and ABIPutDown test.
                case Condition.LoadCorridorInit:
                    {
                        var jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                        jamie.jamieTarget.position = new Vector3(193, -19, -0.15f);
                        jamie.transform.position = jamie.jamieTarget.position;
                        jamie.canFollow = true;
                        jamie.fixedTarget = true;

                        //let abi hold a tiny item
                        var abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                        abi.pickUpItemTriggerID = 10403;

                        // The held item is the trigger's parent transform. The trigger id stored
                        // just above is reused for the lookup, so both must name the same item.
                        SceneTrigger trigger = SceneController.Get().GetTriggerByID(abi.pickUpItemTriggerID);
                        Transform newItem = trigger.transform.parent;
                        // Destroy is deferred to the end of the frame. The old BoneFollower
                        // therefore still exists when the new one is added, and both sit on the
                        // item until then.
                        GameObject.Destroy(newItem.GetComponent<BoneFollower>());

                        // Reparents the item under ABI's tinyObject. The new BoneFollower tracks
                        // the left_hand bone of ABI's skeleton with a 0.35 upward offset, follows
                        // flips, and ignores bone rotation and Z position.
                        newItem.SetParent(abi.tinyObject);
                        BoneFollower boneF = newItem.gameObject.AddComponent<BoneFollower>();
                        boneF.SkeletonRenderer = abi.ani;
                        boneF.boneName = "left_hand";
                        boneF.followBoneRotation = false;
                        boneF.followZPosition = false;
                        boneF.followFlip = true;
                        // Copies the skeleton's current FlipX so the item starts on the correct
                        // side if ABI faces left at load.
                        boneF.flipX = abi.ani.Skeleton.FlipX;
                        boneF.initRotation = Vector3.zero;
                        boneF.offset = new Vector3(0, 0.35f, 0);
                        // Keeps the local x and y and forces z to 0.01, a small local depth offset
                        // for the item under tinyObject.
                        newItem.localPosition = new Vector3(newItem.localPosition.x, newItem.localPosition.y, 0.01f);
                        boneF.enabled = true;

                        // GetComponentInParent searches the trigger and its ancestors, which
                        // include the item. Making that body kinematic stops physics from pulling
                        // the held item away from the hand.
                        trigger.GetComponentInParent<Rigidbody>().isKinematic = true;

                        abi.holdTinyObject = true;
                        // The interactive field is looked up with the trigger's own triggerID, so
                        // the interactive entry and the trigger must share that id. hasTaken is
                        // set on the same entry.
                        SceneController.Get().SetInteractiveFieldByID(trigger.triggerID, false);
                        SceneController.Get().GetInteractiveFieldByID(trigger.triggerID).hasTaken = true;
                        UIController.Instance.throwCtrl.ABIPickUp = true;
                        con = true;
                        break;
                    }
                // Starts the filmset shake on skeleton 10501. BackCorridorInit and
                // SelectHumanBackCorridorInit also set it true, while EnterLaboratory, BackDD and
                // BackDDHuman set it false.
                case Condition.CorridorPostprocessing:
                    {
                        var filmset = SceneController.Get().GetSkeletonAnimationByID(10501).GetComponent<FilmsetListener>();
                        filmset.startShake = true;

                        con = true;
                        break;
                    }
                // Only character 20 can use the filmset. ABI in the area does not count.
                case Condition.InteractFilmset:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10501) &&
                               SceneController.Get().GetTriggerByID(10501))
                        {
                            if (SceneController.Get().GetTriggerByID(10501).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Like InteractFilmset it is limited to character 20. On success it also stops the
                // filmset shake before returning.
                case Condition.EnterLaboratory:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10502) &&
                                SceneController.Get().GetTriggerByID(10502))
                        {
                            if (SceneController.Get().GetTriggerByID(10502).GetConnetObjectByID(20))
                            {
                                var filmset = SceneController.Get().GetSkeletonAnimationByID(10501).GetComponent<FilmsetListener>();
                                filmset.startShake = false;

                                con = true;
                            }
                        }
                        break;
                    }
                // Limits the camera to the laboratory top and bottom points and enables vertical
                // following. The points must be active for GameObject.Find to return them.
                case Condition.EnterLaboratoryInit:
                    {
                        var jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;

                        var cameraCtrl = Camera.main.GetComponent<CameraController>();
                        cameraCtrl.limitVerticalPos = true;
                        cameraCtrl.followY = true;
                        cameraCtrl.topPos = GameObject.Find("Scene/Puzzles/Puzzle-5/Points/EnterLaboratoryCameraTop").transform;
                        cameraCtrl.bottomPos = GameObject.Find("Scene/Puzzles/Puzzle-5/Points/EnterLaboratoryCameraBottom").transform;

                        con = true;
                        break;
                    }
                // Leaving the laboratory turns vertical camera follow off for both Jamie and the
                // main camera, undoing EnterLaboratoryInit.
                case Condition.BackCorridor:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10503) &&
                             SceneController.Get().GetTriggerByID(10503))
                        {
                            if (SceneController.Get().GetTriggerByID(10503).GetConnetObjectByID(20))
                            {
                                var jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                                jamie.cameraFollowY = false;

                                var cameraCtrl = Camera.main.GetComponent<CameraController>();
                                cameraCtrl.limitVerticalPos = false;
                                cameraCtrl.followY = false;

                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.BackCorridorInit:
                    {
                        var filmset = SceneController.Get().GetSkeletonAnimationByID(10501).GetComponent<FilmsetListener>();
                        filmset.startShake = true;

                        con = true;
                        break;
                    }
                case Condition.InteractLaboratorySwitch:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10504) &&
                              SceneController.Get().GetTriggerByID(10504))
                        {
                            if (SceneController.Get().GetTriggerByID(10504).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.InteractCapsule:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10505) &&
                            SceneController.Get().GetTriggerByID(10505))
                        {
                            if (SceneController.Get().GetTriggerByID(10505).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Disables the INTERACTIVE_10502 field and stops Jamie following. It drops the
                // camera's vertical limit and follow, and restarts the filmset shake. The
                // JamieSelect lookup result is not used further in this case.
                case Condition.SelectHumanBackCorridorInit:
                    {
                        Transform jamieSelect = GameObject.Find("UI Root/UI").transform.Find("JamieSelect");

                        SceneController.Get().SetInteractiveFieldByID(SceneCDField.INTERACTIVE_10502, false);
                        var jamie = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                        jamie.canFollow = false;

                        var cameraCtrl = Camera.main.GetComponent<CameraController>();
                        cameraCtrl.limitVerticalPos = false;
                        cameraCtrl.followY = false;

                        var filmset = SceneController.Get().GetSkeletonAnimationByID(10501).GetComponent<FilmsetListener>();
                        filmset.startShake = true;

                        con = true;
                        break;
                    }
                // BackStorgeRoomJamie and BackStorgeRoomHuman share trigger 10506 and its
                // interactive field, and differ only in the reporting id: 20 here, 30 in the Human
                // case.
                case Condition.BackStorgeRoomJamie:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10506) &&
                              SceneController.Get().GetTriggerByID(10506))
                        {
                            if (SceneController.Get().GetTriggerByID(10506).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Refreshes changeCha, hides Intro and calls ResetState with (true, false).
                case Condition.BackStorgeRoomJamieInit:
                    {
                        UIController.Instance.changeCha = GameObject.Find("UI Root/UI/Head").transform.GetComponent<UI_ChangeCharacter>();
                        UIController.Instance.changeCha.transform.Find("Intro").gameObject.SetActive(false);
                        UIController.Instance.changeCha.ResetState(true, false);
                        con = true;
                        break;
                    }
                case Condition.BackStorgeRoomHuman:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10506) &&
                              SceneController.Get().GetTriggerByID(10506))
                        {
                            if (SceneController.Get().GetTriggerByID(10506).GetConnetObjectByID(30))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Besides the UI reset, it also hides the Jamie head icon. It then links ABI and
                // the skeleton with id 30 both ways: ABI's follow targets the skeleton, and the
                // skeleton's HumanFollow targets ABI. canFollow is enabled only after both targets
                // are set.
                case Condition.BackStorgeRoomHumanInit:
                    {
                        UIController.Instance.changeCha = GameObject.Find("UI Root/UI/Head").transform.GetComponent<UI_ChangeCharacter>();
                        UIController.Instance.changeCha.transform.Find("Intro").gameObject.SetActive(false);
                        UIController.Instance.changeCha.transform.Find("Jamie").gameObject.SetActive(false);
                        UIController.Instance.changeCha.ResetState(true, false);

                        SkeletonAnimation hanabi = SceneController.Get().GetSkeletonAnimationByID(30);
                        var abi = SceneController.Get().GetCharacterByID(1) as ABI_Character10;

                        abi.follow.SetTarget(hanabi);
                        hanabi.GetComponent<HumanFollow>().SetTarget(abi.transform);
                        hanabi.GetComponent<HumanFollow>().canFollow = true;
                        con = true;
                        break;
                    }
                // BackWarehouse and BackWarehouseHuman share trigger 10508 and split on
                // selectHuman. For example, with selectHuman true, E pressed and character 1 in
                // the area, BackWarehouseHuman passes and this case fails.
                case Condition.BackWarehouse:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().selectHuman == false &&
                            SceneController.Get().JudgeInteractiveByID(10508) &&
                              SceneController.Get().GetTriggerByID(10508))
                        {
                            if (SceneController.Get().GetTriggerByID(10508).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10508).GetConnetObjectByID(20))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                // Succeeds with no side effects, as does BackWarehouseHumanInit.
                case Condition.BackWarehouseInit:
                    {
                        con = true;
                        break;
                    }
                case Condition.BackWarehouseHuman:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().selectHuman == true &&
                            SceneController.Get().JudgeInteractiveByID(10508) &&
                              SceneController.Get().GetTriggerByID(10508))
                        {
                            if (SceneController.Get().GetTriggerByID(10508).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10508).GetConnetObjectByID(30))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.BackWarehouseHumanInit:
                    {
                        con = true;
                        break;
                    }
                // ABIHoldStick and JamieHoldStick both compare against SceneCDField.TRIGGER_10507.
                // Holding anything else, or nothing, gives false.
                case Condition.ABIHoldStick:
                    {
                        var cha = SceneController.Get().GetCharacterByID(1) as ABI_Character10;
                        con = cha.holdTinyObject && (cha.pickUpItemTriggerID == SceneCDField.TRIGGER_10507);
                        break;
                    }
                case Condition.JamieHoldStick:
                    {
                        var cha = SceneController.Get().GetCharacterByID(20) as Jamie_Character10;
                        con = cha.holdTinyObject && (cha.pickUpItemTriggerID == SceneCDField.TRIGGER_10507);
                        break;
                    }
                // BackDD and BackDDHuman run the same body. Each stops the filmset shake and
                // succeeds.
                case Condition.BackDD:
                    {
                        var filmset = SceneController.Get().GetSkeletonAnimationByID(10501).GetComponent<FilmsetListener>();
                        filmset.startShake = false;

                        con = true;
                        break;
                    }
                case Condition.BackDDHuman:
                    {
                        var filmset = SceneController.Get().GetSkeletonAnimationByID(10501).GetComponent<FilmsetListener>();
                        filmset.startShake = false;

                        con = true;
                        break;
                    }
                // Accepts any of characters 1, 20 or 30 in the rescue area, as long as E is
                // pressed and the interactive field is enabled.
                case Condition.RescueDD:
                    {
                        if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(10510) &&
                              SceneController.Get().GetTriggerByID(10510))
                        {
                            if (SceneController.Get().GetTriggerByID(10510).GetConnetObjectByID(1) ||
                                SceneController.Get().GetTriggerByID(10510).GetConnetObjectByID(20)||
                                SceneController.Get().GetTriggerByID(10510).GetConnetObjectByID(30))
                            {
                                con = true;
                            }
                        }
                        break;
                    }
                case Condition.CheckSelectHuman:
                    {
                        con = SceneController.Get().selectHuman;
                        break;
                    }
                // Only character 1 can set off this trigger. The trigger is switched off on the
                // same tick, so the check succeeds for a single activation.
                case Condition.TriggerJamieTruck:
                    {
                        if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10103))
                        {
                            if (SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10103).GetConnetObjectByID(1))
                            {
                                SceneController.Get().SetTriggerByID(SceneCDField.TRIGGER_10103, false);
                                con = true;
                            }
                        }
                        break;
                    }
                // Only re-resolves changeCha. Unlike the Load and BackStorgeRoom Init cases, it
                // leaves the Intro child as it is.
                case Condition.JamieTruckEnd:
                    {
                        UIController.Instance.changeCha = GameObject.Find("UI Root/UI/Head").transform.GetComponent<UI_ChangeCharacter>();

                        con = true;
                        break;
                    }
            }

            // Behavior Designer treats Success and Failure as finishing the task on this tick.
            // TaskStatus.Running is never returned, so the task does not wait across frames.
            return con ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
