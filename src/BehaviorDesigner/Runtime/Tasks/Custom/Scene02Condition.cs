/*
 * Evaluates one chosen game condition per tick as a Behavior Designer action and reports Success
 * or Failure, so a behavior tree can branch on player input, trigger occupancy and character
 * state. The Condition field picks one case of a large switch. Most cases combine an
 * InputController flag with SceneController lookups by numeric trigger, character, interactive and
 * skeleton-animation IDs. Many cases also change the scene when they pass: they enable camera
 * points, toggle objects, write PlayerPrefs or load another scene, so placing the task in a tree
 * both tests and acts. Pairs of cases share state through the flags one sets and the other reads,
 * such as character flags, truck and lift controllers, and listener chat flags.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    /// <summary>
    /// The attributes file the task under the Custom category in the Behavior Designer task list
    /// and give it the text shown there; they play no part in evaluation.
    /// </summary>
    [TaskCategory("Custom")]
    [TaskDescription("whethe fit to condition in Scene01")]
	public class Scene02Condition : Action
    {
        /// <summary>
        /// Set per task instance in the behavior tree. It is the only input that selects which case
        /// OnUpdate runs.
        /// </summary>
        public Condition condition;
		/// <summary>
		/// Always finishes within the tick: it returns Success when the selected case leaves ret
		/// true and Failure otherwise, never Running. Most cases change the scene only inside the
		/// branch that sets ret. The exceptions are WaitABILand, ChangeCameraBorder, the
		/// CompleteChat cases, the InitSavePoint cases, DDCloseBulb and the two scene jumps, which
		/// act unconditionally. Several cases cast character 1 to ABI_Character02 and character 2
		/// to DD_Character02, so those IDs must resolve to those types before their members are
		/// read.
		/// </summary>
		public override TaskStatus OnUpdate()
		{
			// Starts false so that any case whose guards fail yields Failure. The two scene-jump
			// cases never assign it, so they also yield Failure.
			bool ret = false;
            // Every Condition member has a case below. The long guard chains rely on &&
            // short-circuiting, so each GetTriggerByID(n) != null test runs before
            // GetConnetObjectByID is called on that trigger.
            switch(condition)
            {
            // Any vertical input passes while ABI (character 1) is controllable, provided ABI is
            // already climbing or stands in any of triggers 20 through 26. Example: y = -1, ABI
            // inside trigger 23 and not climbing gives Success through the second branch.
            case Condition.ClimbLadder:
                if (InputController.Get().y != 0 && SceneController.Get().GetCharacterByID(1).canControl == true)
                {
                    // Fetched again after the guard only to call WhetherClimbLadder; it is the
                    // same character the guard already checked for canControl.
                    Character abiCha = SceneController.Get().GetCharacterByID(1);
                    if (abiCha.WhetherClimbLadder())
                    {
                        ret = true;
                    }
                    else if ((SceneController.Get().GetTriggerByID(20) != null && SceneController.Get().GetTriggerByID(20).GetConnetObjectByID(1)) ||
                    (SceneController.Get().GetTriggerByID(21) != null && SceneController.Get().GetTriggerByID(21).GetConnetObjectByID(1)) ||
                    (SceneController.Get().GetTriggerByID(22) != null && SceneController.Get().GetTriggerByID(22).GetConnetObjectByID(1)) ||
                    (SceneController.Get().GetTriggerByID(23) != null && SceneController.Get().GetTriggerByID(23).GetConnetObjectByID(1)) ||
                    (SceneController.Get().GetTriggerByID(24) != null && SceneController.Get().GetTriggerByID(24).GetConnetObjectByID(1)) ||
                    (SceneController.Get().GetTriggerByID(25) != null && SceneController.Get().GetTriggerByID(25).GetConnetObjectByID(1)) ||
                    (SceneController.Get().GetTriggerByID(26) != null && SceneController.Get().GetTriggerByID(26).GetConnetObjectByID(1)))
                    {
                        ret = true;
                    }
                }
                break;
            case Condition.OnTheLadder: //ABI是否在梯子上
                // A pure query with no input test and no side effects; it matches the first branch
                // of ClimbLadder.
                ret = SceneController.Get().GetCharacterByID(1).WhetherClimbLadder();
                break;
            // Needs upward input and picks the ladder point ABI will use from the trigger ABI
            // occupies: 20 maps to Ladder0, 22 to Ladder1, 24 to Ladder2 and 25 to Ladder3. The
            // checks are separate ifs rather than else-ifs, so when ABI overlaps several triggers
            // the last match wins. Example: ABI in both 22 and 24 leaves curInteractive on
            // Ladder2. Triggers 21, 23 and 26 are handled by OnTheDownField instead.
            case Condition.OnTheUpField: //向上并在阶梯上
                if (InputController.Get().y > 0)
                {
                    if (SceneController.Get().GetTriggerByID(20) != null && SceneController.Get().GetTriggerByID(20).GetConnetObjectByID(1) == true)
                    {
                        // GameObject.Find returns only active objects, so each Ladder point must
                        // be active in the hierarchy. Otherwise curInteractive becomes null while
                        // ret still turns true.
                        SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Points/Ladder0");
                        ret = true;
                    }
                    if (SceneController.Get().GetTriggerByID(22) != null && SceneController.Get().GetTriggerByID(22).GetConnetObjectByID(1) == true)
                    {
                        SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Points/Ladder1");
                        ret = true;
                    }
                    if (SceneController.Get().GetTriggerByID(24) != null && SceneController.Get().GetTriggerByID(24).GetConnetObjectByID(1) == true)
                    {
                        SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Points/Ladder2");
                        ret = true;
                    }
                    if (SceneController.Get().GetTriggerByID(25) != null && SceneController.Get().GetTriggerByID(25).GetConnetObjectByID(1) == true)
                    {
                        SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Points/Ladder3");
                        ret = true;
                    }
                }
                break;
            // Uses the same scheme for downward input: trigger 21 maps to Ladder0, 23 to Ladder1
            // and 26 to Ladder3, and the last match wins. No trigger here maps to Ladder2.
            case Condition.OnTheDownField: //向下并在阶梯上
                if (InputController.Get().y < 0)
                {
                    if (SceneController.Get().GetTriggerByID(21) != null && SceneController.Get().GetTriggerByID(21).GetConnetObjectByID(1) == true)
                    {
                        SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Points/Ladder0");
                        ret = true;
                    }
                    if (SceneController.Get().GetTriggerByID(23) != null && SceneController.Get().GetTriggerByID(23).GetConnetObjectByID(1) == true)
                    {
                        SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Points/Ladder1");
                        ret = true;
                    }
                    if (SceneController.Get().GetTriggerByID(26) != null && SceneController.Get().GetTriggerByID(26).GetConnetObjectByID(1) == true)
                    {
                        SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("StaticObject/Points/Ladder3");
                        ret = true;
                    }
                }
                break;

            // Either character may enter, as long as interactive 301 is allowed and the character
            // standing in trigger 42 is controllable and grounded. On success the
            // GarbageTruckController on skeleton 6 is stopped and the restaurant camera point is
            // switched on.
            case Condition.EnterRestaurant:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(301) && SceneController.Get().GetTriggerByID(42) != null)
                {
                    if ((SceneController.Get().GetTriggerByID(42).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(42).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                    {
                        // ExitRestaurant sets startUp back to true. EnterShipBoard and
                        // ExitShipBoard toggle the same flag.
                        SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<GarbageTruckController>().startUp = false;
                        // GetComponentsInChildren with includeInactive true searches the point and
                        // its descendants even when they are inactive, and takes the first match.
                        // This works when the controller sits on a disabled child, but the point
                        // needs at least one CameraPointController or the [0] index throws.
                        GameObject.Find("DynamicObject/Points/RestaurantCameraPoint").GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;
                        ret = true;
                    }
            }
                break;
            // Reverses EnterRestaurant for whichever character is in trigger 43. It restarts the
            // truck and turns off the restaurant camera point. It also clears ABI's throwGarbage
            // and re-enables interactive 103, which is the ID ChatWithGarbage tests with
            // JudgeInteractiveByID.
            case Condition.ExitRestaurant:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(302) && SceneController.Get().GetTriggerByID(43) != null)
                {
                    if ((SceneController.Get().GetTriggerByID(43).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(43).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                    {
                        SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<GarbageTruckController>().startUp = true;
                        // GetComponent looks only on the named point itself, unlike the child
                        // search used when entering, so the controller must sit on that object.
                        GameObject.Find("DynamicObject/Points/RestaurantCameraPoint").GetComponent<CameraPointController>().enabled = false;
                        (SceneController.Get().GetCharacterByID(1) as ABI_Character02).throwGarbage = false;
                        // This step together with clearing throwGarbage lets ChatWithGarbage pass
                        // its guards again.
                        SceneController.Get().SetInteractiveFieldByID(103,true);
                        ret = true;
                    }
                }
                break;
            // An ABI-only variant of the restaurant door that uses interactive 314 and trigger 44;
            // the exit below uses 315 and 45. Unlike the first pair, neither changes anything in
            // the scene.
            case Condition.EnterRestaurantSecond:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(314) && SceneController.Get().GetTriggerByID(44) != null && SceneController.Get().GetTriggerByID(44).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            case Condition.ExitRestaurantSecond:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(315) && SceneController.Get().GetTriggerByID(45) != null && SceneController.Get().GetTriggerByID(45).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            // Records which pickup trigger ABI is using and consumes the E press. The else-if
            // chain sets a fixed priority when several apply: trigger 31 (interactive 203) first,
            // then 32 (206), then 92 (224). ThrowAwayScrew and ABIHoldEye later test the stored
            // ID.
            case Condition.PickUpScrew:
                if (InputController.Get().Ebutton)
                {
                    // The as-cast assumes character 1 is an ABI_Character02; abi is dereferenced
                    // right after.
                    ABI_Character02 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                    if (abi.canControl && abi.isGrounded)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(203) && SceneController.Get().GetTriggerByID(31) != null && SceneController.Get().GetTriggerByID(31).GetConnetObjectByID(1))
                        {
                            abi.pickUpItemTriggerID = 31;
                            ret = true;
                        }
                        else if (SceneController.Get().JudgeInteractiveByID(206) && SceneController.Get().GetTriggerByID(32) != null && SceneController.Get().GetTriggerByID(32).GetConnetObjectByID(1))
                        {
                            abi.pickUpItemTriggerID = 32;
                            ret = true;
                        }
                        else if (SceneController.Get().JudgeInteractiveByID(224) && SceneController.Get().GetTriggerByID(92) != null && SceneController.Get().GetTriggerByID(92).GetConnetObjectByID(1))
                        {
                            abi.pickUpItemTriggerID = 92;
                            ret = true;
                        }
                        // Clearing Ebutton after a successful pickup keeps later checks that read
                        // the same flag from reacting to this press as well.
                        if(ret)
                        {
                            InputController.Get().Ebutton = false;
                        }
                    }
                }
                break;
            // A narrower pickup for trigger 32 only. Unlike PickUpScrew it refuses while ABI
            // already holds a small object or is on a ladder, and it leaves Ebutton set.
            case Condition.PickUpKey:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(206) && SceneController.Get().GetTriggerByID(32) != null && SceneController.Get().GetTriggerByID(32).GetConnetObjectByID(1))
                {
                    ABI_Character02 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                    if (abi.canControl && abi.isGrounded && !abi.holdTinyObject && !abi.WhetherClimbLadder())
                    {
                        abi.pickUpItemTriggerID = 32;
                        ret = true;
                    }
                }
                break;
            // Uses the T button. Triggers 64 and 88 must both exist with ABI outside both. ABI
            // must hold a small object, be controllable and grounded, and be off any ladder. The
            // held object must have come through trigger 31, 32 or 92. Example: holding an item
            // picked up at trigger 92 while standing in trigger 88 gives Failure.
            case Condition.ThrowAwayScrew:
                if (InputController.Get().Tbutton && SceneController.Get().GetTriggerByID(64) != null && !SceneController.Get().GetTriggerByID(64).GetConnetObjectByID(1) && SceneController.Get().GetTriggerByID(88) != null && !SceneController.Get().GetTriggerByID(88).GetConnetObjectByID(1))
                {
                    ABI_Character02 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                    if (abi.canControl && abi.isGrounded && abi.holdTinyObject && !abi.WhetherClimbLadder())
                    {
                        if (abi.pickUpItemTriggerID == 31 || abi.pickUpItemTriggerID == 32 || abi.pickUpItemTriggerID == 92)
                        {
                            ret = true;
                        }
                    }
                }
                break;
            // Only ABI can board, through trigger 46 and interactive 303. On success DD's follow
            // target is cleared, the ship camera point is turned on and ShipOutside is shown.
            case Condition.EnterShip:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(303) && SceneController.Get().GetTriggerByID(46) != null && SceneController.Get().GetTriggerByID(46).GetConnetObjectByID(1))
                {
                    Character ch = SceneController.Get().GetCharacterByID(1);
                    if (ch.canControl && ch.isGrounded)
                    {
                        SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                        GameObject.Find("DynamicObject/Points/ShipCameraPoint").GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;
                        // ShipOutside is reached through transform.Find on its parent because
                        // GameObject.Find cannot return an inactive object. ExitShip later finds
                        // it by full path, which resolves because this step made it active.
                        GameObject.Find("Obstacles/Ship").transform.Find("ShipOutside").gameObject.SetActive(true);
                        ret = true;
                    }
                }
                break;
            // Reverses the camera point and ShipOutside changes of EnterShip for ABI in trigger 47
            // with interactive 304; DD's follow target is left as it is.
            case Condition.ExitShip:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(304) && SceneController.Get().GetTriggerByID(47) != null && SceneController.Get().GetTriggerByID(47).GetConnetObjectByID(1))
                {
                    Character ch = SceneController.Get().GetCharacterByID(1);
                    if (ch.canControl && ch.isGrounded)
                    {
                        // GetComponent on the point itself, as in the other exit cases, so the
                        // controller must be on that object rather than on a child.
                        GameObject.Find("DynamicObject/Points/ShipCameraPoint").GetComponent<CameraPointController>().enabled = false;
                        GameObject.Find("Obstacles/Ship/ShipOutside").SetActive(false);
                        ret = true;
                    }
                }
                break;
            // True while ABI holds a small object and the GarbageTruckController on trigger 30 or
            // one of its parents has not picked up the key. GarbageTruckHasKey reads the same flag
            // without the hold check. Trigger 30 is dereferenced without a null test, so it must
            // exist.
            case Condition.JudgeGarbageMove:
                ret = SceneController.Get().GetCharacterByID(1).holdTinyObject && !SceneController.Get().GetTriggerByID(30).GetComponentInParent<GarbageTruckController>().pickUpKey;
                break;
            // Entering and leaving the ship board only toggles the truck's startUp flag, the same
            // way the restaurant doors do, for ABI in trigger 48 or 49.
            case Condition.EnterShipBoard:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(305) && SceneController.Get().GetTriggerByID(48) != null && SceneController.Get().GetTriggerByID(48).GetConnetObjectByID(1))
                {
                    Character ch = SceneController.Get().GetCharacterByID(1);
                    if (ch.canControl && ch.isGrounded)
                    {
                        SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<GarbageTruckController>().startUp = false;
                        ret = true;
                    }
                }
                break;
            case Condition.ExitShipBoard:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(306) && SceneController.Get().GetTriggerByID(49) != null && SceneController.Get().GetTriggerByID(49).GetConnetObjectByID(1))
                {
                    Character ch = SceneController.Get().GetCharacterByID(1);
                    if (ch.canControl && ch.isGrounded)
                    {
                        SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<GarbageTruckController>().startUp = true;
                        ret = true;
                    }
                }
                break;
            // Shows ControlRoom and TextureRenderCamera through transform.Find, which reaches
            // inactive children. It also turns off following on the main camera's
            // CameraController.
            case Condition.EnterShipControlRoom:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(307) && SceneController.Get().GetTriggerByID(50) != null && SceneController.Get().GetTriggerByID(50).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                {
                    GameObject.Find("Scene_02/StaticObject/Part1").transform.Find("ControlRoom").gameObject.SetActive(true);
                    GameObject.Find("RenderCamera").transform.Find("TextureRenderCamera").gameObject.SetActive(true);
                    Camera.main.GetComponent<CameraController>().followEnable = false;
                    ret = true;
                }
                break;
            case Condition.ExitShipControlRoom:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(308) && SceneController.Get().GetTriggerByID(51) != null && SceneController.Get().GetTriggerByID(51).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                {
                    // Finding ControlRoom by full path resolves only because EnterShipControlRoom
                    // activated it.
                    GameObject.Find("Scene_02/StaticObject/Part1/ControlRoom").SetActive(false);
                    GameObject.Find("RenderCamera/TextureRenderCamera").SetActive(true);
                    ret = true;
                }
                break;
            // Tests the guards only; whatever inserting the key does is left to the tasks that
            // follow in the tree.
            case Condition.InsertTheKey:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(205) && SceneController.Get().GetTriggerByID(61) != null && SceneController.Get().GetTriggerByID(61).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                {
                    ret = true;
                }
                break;
            // Short-circuiting means tinyObject is read only when ABI holds something. The held
            // object must then carry a SceneTrigger in its hierarchy, and success means that
            // trigger's ID is 32, the ID PickUpKey records.
            case Condition.HasInserttheKey:
                ABI_Character02 aba = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                ret = aba.holdTinyObject && aba.tinyObject.GetComponentInChildren<SceneTrigger>().triggerID == 32;  
                break;
            // Passes whenever ABI stands in trigger 32 and, as a side effect, deactivates
            // BridgeObstacle.
            case Condition.ABIHaveKey:
                if (SceneController.Get().GetTriggerByID(32) != null && SceneController.Get().GetTriggerByID(32).GetConnetObjectByID(1))
                {
                    GameObject.Find("BridgeObstacle").SetActive(false);
                    ret = true;
                }
                break;
            // Trigger 31 only has to exist, not contain ABI. The guard combines an E press by ABI
            // inside trigger 60 at interactive 204 with ABI's empty hands.
            case Condition.CantReachTheKey:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(204) && SceneController.Get().GetTriggerByID(60) != null && SceneController.Get().GetTriggerByID(60).GetConnetObjectByID(1) && 
                    SceneController.Get().GetTriggerByID(31) != null && !SceneController.Get().GetCharacterByID(1).holdTinyObject);
                break;
            // Any controllable character in trigger 10 passes; grounded state is not tested.
            case Condition.CompleteFirstPuzzle:
                if (SceneController.Get().GetTriggerByID(10) != null) {
                    if ((SceneController.Get().GetTriggerByID(10).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl) ||
                        (SceneController.Get().GetTriggerByID(10).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl))
                    {
                        // Writes SavePoint 3, and PlayerPrefs.Save flushes it to storage at once
                        // rather than waiting for a normal quit.
                        PlayerPrefs.SetInt("SavePoint", 3);
                        PlayerPrefs.Save();
                        ret = true;
                    }
                }
                break;
            // JudgeInteractiveByID receives two IDs, 107 and 108. The character test accepts
            // either trigger 11 or trigger 12 and either character, each needing only canControl.
            case Condition.SayHelloToSeeseaRobot:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(107, 108) &&
                        ((SceneController.Get().GetTriggerByID(11) != null && ((SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl)
                        || (SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl)))
                            || (SceneController.Get().GetTriggerByID(12) != null && ((SceneController.Get().GetTriggerByID(12).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl)
                            || (SceneController.Get().GetTriggerByID(12).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl)))));
                break;
            // Instead of canControl, this compares the connected character with the one
            // SceneController currently controls, through its ani.globalID. ABI in trigger 11
            // counts only while that ID is 1, and DD only while it is 2. There is no input
            // requirement.
            case Condition.LeftSeeseaRobot:
                ret = (SceneController.Get().GetTriggerByID(11) != null && ((SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(1) && SceneController.Get().curCharacter.ani.globalID == 1)
                        || (SceneController.Get().GetTriggerByID(11).GetConnetObjectByID(2) && SceneController.Get().curCharacter.ani.globalID == 2)));
                break;
            // E at interactive 207 by either controllable character inside trigger 4; grounded
            // state is not tested.
            case Condition.OpenBoardBulb:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(207) && SceneController.Get().GetTriggerByID(4) != null && ((SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl)
                        || (SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl)));

                break;
            // Either grounded, controllable character in trigger 40 with interactive 309 turns on
            // the shop camera point, searching inactive children as EnterRestaurant does.
            case Condition.EnterShop:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(309) && SceneController.Get().GetTriggerByID(40) != null)
                {
                    if ((SceneController.Get().GetTriggerByID(40).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(40).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                    {
                        GameObject.Find("DynamicObject/Points/ShopCameraPoint").GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;
                        ret = true;
                    }
                }
                break;
            // Turns the shop camera point off for a grounded, controllable character in trigger 41
            // at interactive 310.
            case Condition.ExitShop:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(310) && SceneController.Get().GetTriggerByID(41) != null)
                {
                    if ((SceneController.Get().GetTriggerByID(41).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(41).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                    {
                        GameObject.Find("DynamicObject/Points/ShopCameraPoint").GetComponent<CameraPointController>().enabled = false;
                        ret = true;
                    }
                }
                break;
            // A passive check that ABI is inside trigger 5, with no input or control requirement.
            case Condition.OpenLightTalk:
                ret = (SceneController.Get().GetTriggerByID(5) != null && SceneController.Get().GetTriggerByID(5).GetConnetObjectByID(1));
                break;
            // Any controllable character reaching trigger 6 clears LiftController's robotPlay,
            // which ABIPickUpBulb set. It also enables the HighLightTrigger under skeleton 12.
            case Condition.RunAwayFromSeeSaw:
                if (SceneController.Get().GetTriggerByID(6) != null) {
                    if ((SceneController.Get().GetTriggerByID(6).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl)||(SceneController.Get().GetTriggerByID(6).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl))
                    {
                        LiftController.Get().robotPlay = false;
                        SceneController.Get().GetSkeletonAnimationByID(12).GetComponentInChildren<HighLightTrigger>().SetActive(true);
                        ret = true;
                    }
                }
                break;

            // DD (character 2) takes hold of the lift on E inside trigger 33 when not already
            // holding something. The held transform is skeleton 15's, the same skeleton that
            // UnHoldLift stops and JudgeLiftUp queries.
            case Condition.HoldLift: //DD举升机操作
                if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(33) != null && SceneController.Get().GetTriggerByID(33).GetConnetObjectByID(2))
                {
                    // Assumes character 2 is a DD_Character02; ch is dereferenced right after the
                    // cast.
                    DD_Character02 ch = SceneController.Get().GetCharacterByID(2) as DD_Character02;
                    if (ch.canControl && !ch.WhetherHoldObject())
                    {
                        SkeletonAnimation ske = SceneController.Get().GetSkeletonAnimationByID(15);
                        ch.HoldObject(true);
                        ch.Lift = ske.transform;
                        ret = true;
                    }
                }
                break;
            // Releases whatever DD holds on E and stops skeleton 15's animation. It has no trigger
            // test, so it works anywhere while DD is controllable and holding.
            case Condition.UnHoldLift: //取消举升机操作
                Character cha = SceneController.Get().GetCharacterByID(2);
                if (InputController.Get().Ebutton && cha.canControl && cha.WhetherHoldObject())
                {
                    cha.HoldObject(false);
                    SceneController.Get().StopAnimation(15);
                    ret = true;
                }
                break;
            // Either grounded, controllable character in trigger 34 with interactive 208; nothing
            // in the scene changes on success.
            case Condition.InteractiveWithLift:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(208) && SceneController.Get().GetTriggerByID(34) != null 
                    && ((SceneController.Get().GetTriggerByID(34).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                        || (SceneController.Get().GetTriggerByID(34).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)));
                break;
            // Reads the component on skeleton 15 directly rather than going through
            // LiftController.Get() as other cases do.
            case Condition.JudgeLiftUp:
                ret = SceneController.Get().GetSkeletonAnimationByID(15).GetComponent<LiftController>().up;
                break;
            // Jump or E puts ABI on the seesaw from trigger 7 or 8 when interactives 209/210 allow
            // it. ABI must be controllable, not in a special state and not on the lift.
            // ABINotPlaySeasaw clears the three flags set below, and WaitABILand clears
            // specialState and dontChangeState.
            case Condition.ABIPlaySeasaw: //ABI开始玩跷跷板
                if (InputController.Get().jump || InputController.Get().Ebutton)
                {
                    if (SceneController.Get().JudgeInteractiveByID(209,210))
                    {
                        if ((SceneController.Get().GetTriggerByID(7) != null && SceneController.Get().GetTriggerByID(7).GetConnetObjectByID(1))
                            || (SceneController.Get().GetTriggerByID(8) != null && SceneController.Get().GetTriggerByID(8).GetConnetObjectByID(1)))
                        {
                            ABI_Character02 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                            if (abi.canControl && !abi.specialState && !abi.onTheLift)
                            {
                                abi.specialState = true;
                                abi.dontChangeState = true;
                                abi.onTheSeesaw = true;
                                // Counts mounts. When the count reaches 10 it returns to 0 and a
                                // dialogue is queued, so the dialogue comes on the 10th, 20th and
                                // every tenth mount after; the 11th mount leaves the count at 1.
                                LiftController.Get().ABIUpToSeesawCount++;
                                if (LiftController.Get().ABIUpToSeesawCount == 10)
                                {
                                    LiftController.Get().ABIUpToSeesawCount = 0;
                                    DialogueMgr.Get().AddDialogue(13,20090,false,0,0,"bone40",false,DialogueMgr.LocationType.None,false);
                                }
                                ret = true;
                            }
                        }
                    }
                }
                break;
            // Only trigger 7 is checked; trigger 8 is ignored here.
            case Condition.LeftSeasaw:
                ret = (SceneController.Get().GetTriggerByID(7) != null && SceneController.Get().GetTriggerByID(7).GetConnetObjectByID(1));
                break;
            // && binds tighter than ||, so this reads as (ABI in trigger 7 and the skeleton 12
            // listener's right is true) or (ABI in trigger 8 and right is false). Example: ABI in
            // 8 with right false gives true; ABI in 7 with right false gives false.
            case Condition.NeedStirSeasaw:
                ret = SceneController.Get().GetTriggerByID(7) != null && SceneController.Get().GetTriggerByID(7).GetConnetObjectByID(1)
                    && SceneController.Get().GetSkeletonAnimationByID(12).GetComponent<Seesaw_AnimationStateListener>().right || (SceneController.Get().GetTriggerByID(8) != null 
                    && SceneController.Get().GetTriggerByID(8).GetConnetObjectByID(1) && !SceneController.Get().GetSkeletonAnimationByID(12).GetComponent<Seesaw_AnimationStateListener>().right);
                break;
            // The dismount counterpart of ABIPlaySeasaw, using interactives 212/213. It requires
            // specialState but not onTheSeesaw, and it leaves the mount counter alone.
            case Condition.ABINotPlaySeasaw:
                if (InputController.Get().jump || InputController.Get().Ebutton)
                {
                    if (SceneController.Get().JudgeInteractiveByID(212,213))
                    {
                        if ((SceneController.Get().GetTriggerByID(7) != null && SceneController.Get().GetTriggerByID(7).GetConnetObjectByID(1))
                            || (SceneController.Get().GetTriggerByID(8) != null && SceneController.Get().GetTriggerByID(8).GetConnetObjectByID(1)))
                        {
                            ABI_Character02 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                            if (abi.canControl && abi.specialState)
                            {
                                // Only z changes here; x and y are kept as they are.
                                abi.transform.position = new Vector3(abi.transform.position.x, abi.transform.position.y, -0.1f);
                                abi.onTheSeesaw = false;
                                abi.specialState = false;
                                abi.dontChangeState = false;
                                ret = true;
                            }
                        }
                    }
                }
                break;

            // DD can join only while ABI's specialState is set, which ABIPlaySeasaw does. Success
            // records hasInteractWithSeesaw, the flag HasInteractWithSeesaw reports.
            case Condition.DDPlaySeesaw: //DD开始玩跷跷板
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(211) && SceneController.Get().GetTriggerByID(9) != null && SceneController.Get().GetTriggerByID(9).GetConnetObjectByID(2) 
                    && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(1).specialState)
                {
                    LiftController.Get().hasInteractWithSeesaw = true;
                    ret = true;
                }
                break;

            // Rightward input (x > 0) by a controllable DD inside trigger 35; on success
            // IOSMoveController's movement parameters are reset.
            case Condition.DDJumpFromLift: //DD跳下升降机
                if (InputController.Get().x > 0 && SceneController.Get().GetTriggerByID(35) != null
                    && SceneController.Get().GetTriggerByID(35).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl)
                {
                    IOSMoveController.Get().ResetMoveParam();
                    ret = true;
                }
                break;
            case Condition.ABIOnTheSeesaw:
                ret = (SceneController.Get().GetCharacterByID(1) as ABI_Character02).onTheSeesaw;
                break;
            // Both seesaw-jump checks delegate wholly to LiftController.
            case Condition.DDCanJumpToSeesaw:
                ret = LiftController.Get().CanJumpToSeesaw();
                break;
 
            case Condition.DDJumpLeftSeesaw:
                ret = LiftController.Get().CanJumpLeftPoint();

                break;
            // The inverse of the listener's right flag on skeleton 12, the same flag
            // NeedStirSeasaw tests.
            case Condition.SeesawLeftDown:
                ret = !SceneController.Get().GetSkeletonAnimationByID(12).GetComponent<Seesaw_AnimationStateListener>().right;
                break;
            // An unconditional handover of control to ABI that always returns Success. ABI's
            // special flags are cleared and its follow target is removed. DD then follows ABI's
            // ani and loses control, and ABI becomes curCharacter.
            case Condition.WaitABILand:
                Character abi2 = SceneController.Get().GetCharacterByID(1);
                abi2.specialState = false;
                abi2.dontChangeState = false;
                abi2.follow.SetTarget(null);
                // The camera retargets only when ABI has a child named target; otherwise it keeps
                // its current target.
                Transform target = abi2.transform.Find("target");
                if (target != null)
                {
                    Camera.main.GetComponent<CameraController>().SetTarget(target);
                }
                Character ddd = SceneController.Get().GetCharacterByID(2);
                ddd.follow.SetTarget(abi2.ani);
                ddd.canControl = false;
                SceneController.Get().curCharacter = abi2;
                // Tells the character-switch UI about the handover made just above, so the UI and
                // curCharacter agree.
                UIController.Instance.changeCha.ChangeCharacter(true);
                ret = true;
                break;
            // ABI pressing E in trigger 13 at interactive 214 starts the robots' seesaw play.
            // Skeleton 13's BoneFollower is enabled as it is. Skeleton 14's follower is rebound to
            // bone2 of skeleton 12 with rotation and flip following and zero offset, and Reset
            // runs before it is enabled. Three animations then start, and robotPlay is set, which
            // RunAwayFromSeeSaw later clears.
            case Condition.ABIPickUpBulb:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(214) && SceneController.Get().GetTriggerByID(13) != null && SceneController.Get().GetTriggerByID(13).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl)
                {
                    BoneFollower follower = SceneController.Get().GetSkeletonAnimationByID(13).GetComponent<BoneFollower>();
                    follower.enabled = true;
                    follower = SceneController.Get().GetSkeletonAnimationByID(14).GetComponent<BoneFollower>();
                    follower.boneName = "bone2";
                    follower.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(12);
                    follower.followBoneRotation = true;
                    follower.followFlip = true;
                    follower.offset = Vector3.zero;
                    follower.Reset();
                    follower.enabled = true;
                    SceneController.Get().PlayAnimation(12, "play_supportingrobots");
                    SceneController.Get().PlayAnimation(13, "seesawrobot01_playing");
                    SceneController.Get().PlayAnimation(14, "seesawrobot02_playing");
                    LiftController.Get().robotPlay = true;
                    ret = true;
                }
                break;
            // Passes while ABI holds something and skeleton 8 still resolves; DDOpenBulb requires
            // the opposite for skeleton 8. On success ABI stops following, both characters get
            // dontChangeState, and SavePoint 4 is written and saved, the same value
            // InitSavePoint4_2 writes.
            case Condition.ABIHaveBulb: //ABI身上有灯泡了
                if(SceneController.Get().GetCharacterByID(1).holdTinyObject && SceneController.Get().GetSkeletonAnimationByID(8) != null)
                {
                    SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                    SceneController.Get().GetCharacterByID(1).dontChangeState = true;
                    SceneController.Get().GetCharacterByID(2).dontChangeState = true;
                    PlayerPrefs.SetInt("SavePoint", 4);
                    PlayerPrefs.Save();
                    ret = true;
                }
                break;
            // Passes only after skeleton 8 no longer resolves. The bulb is looked up by child
            // name; Instantiate appends (Clone) to a copy's name, and InitSavePoint4_2 parents
            // such a copy under DD. Without that child the case fails and holdBulb stays as it
            // was.
            case Condition.DDOpenBulb:
                if(SceneController.Get().GetSkeletonAnimationByID(8) == null)
                {
                    DD_Character02 ddCha = SceneController.Get().GetCharacterByID(2) as DD_Character02;
                    //show bulb in hand
                    Transform bulbShow = ddCha.transform.Find("Bulb(Clone)");
                    // Transform converts to bool through UnityEngine.Object, so a missing or
                    // destroyed child counts as false.
                    if(bulbShow)
                    {
                        ddCha.holdBulb = true;
                        bulbShow.gameObject.SetActive(true);
                        ret = true;
                    }
                }
                break;
            // Always returns Success. It hides the bulb and clears holdBulb only when DD holds it,
            // and in that case the child must exist under that name.
            case Condition.DDCloseBulb:
                DD_Character02 ddCha2 = SceneController.Get().GetCharacterByID(2) as DD_Character02;
                if(ddCha2.holdBulb)
                {
                    ddCha2.transform.Find("Bulb(Clone)").gameObject.SetActive(false);
                    ddCha2.holdBulb = false;
                }
                ret = true;
                break;
            // Requires the ShopElectricController to be closed and opens it on success, so further
            // presses fail while it stays open. DD must be controllable inside trigger 39.
            // HappyRobotHome needs the switch open.
            case Condition.DDOpenElectricSwitch:
                if(InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(215) && !ShopElectricController.Get().open && SceneController.Get().GetTriggerByID(39) != null && SceneController.Get().GetTriggerByID(39).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl)
                {
                    ShopElectricController.Get().SetOpen(true);
                    ret = true;
                }
                break;
            // Moves the camera from the shop point to ShopCameraPoint2, and ExitShopSecondFloor
            // does the reverse. Both need a grounded, controllable character in their trigger (52
            // or 53).
            case Condition.EnterShopSecondFloor:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(311) && SceneController.Get().GetTriggerByID(52) != null && ((SceneController.Get().GetTriggerByID(52).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(52).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)))
                {
                    GameObject.Find("DynamicObject/Points/ShopCameraPoint").GetComponent<CameraPointController>().enabled = false;
                    GameObject.Find("DynamicObject/Points/ShopCameraPoint2").GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;
                    ret = true;
                }
                break;
            case Condition.ExitShopSecondFloor:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(312) && SceneController.Get().GetTriggerByID(53) != null && ((SceneController.Get().GetTriggerByID(53).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(53).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)))
                {
                    GameObject.Find("DynamicObject/Points/ShopCameraPoint").GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;
                    GameObject.Find("DynamicObject/Points/ShopCameraPoint2").GetComponent<CameraPointController>().enabled = false;
                    ret = true;
                }
                break;
            // ABI with empty hands, controllable and grounded in trigger 36 at interactive 216.
            // ABISetWire afterwards requires ABI to be holding an object.
            case Condition.ABIGetWire:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(216) && SceneController.Get().GetTriggerByID(36) != null && SceneController.Get().GetTriggerByID(36).GetConnetObjectByID(1))
                {
                    Character cha1 = SceneController.Get().GetCharacterByID(1);
                    if (cha1.canControl && cha1.isGrounded && !cha1.holdTinyObject)
                    {
                        ret = true;
                    }
 
                }
                break;
            // Points ABI's curInteractive at skeleton 17's GameObject, the same skeleton whose
            // listener JudgeHappyRobotWire reads.
            case Condition.ABISetWire: //ABI接上缆线
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(218) && SceneController.Get().GetTriggerByID(38) != null && SceneController.Get().GetTriggerByID(38).GetConnetObjectByID(1))
                {
                    ABI_Character02 cha1 = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                    if (cha1.canControl && cha1.holdTinyObject)
                    {
                        cha1.curInteractive = SceneController.Get().GetSkeletonAnimationByID(17).gameObject;
                        ret = true;
                    }
                }
                break;
            // Needs the shop electricity opened through DDOpenElectricSwitch, plus a grounded,
            // controllable character in trigger 37 at interactive 217.
            case Condition.HappyRobotHome: //Happy回家
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(217) && ShopElectricController.Get().open && SceneController.Get().GetTriggerByID(37) != null && ((SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)))
                {
                    ret = true;
                }
                break;
            // The listener must be present on skeleton 17; canMove is returned as it is.
            case Condition.JudgeHappyRobotWire:
                HappyRobot_AnimationStateListener l = SceneController.Get().GetSkeletonAnimationByID(17).GetComponent<HappyRobot_AnimationStateListener>();
                ret = l.canMove;
                break;
            // DD only: E at interactive 220 while grounded and controllable inside trigger 63.
            case Condition.OpenGate: //开门
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(220) && SceneController.Get().GetTriggerByID(63) != null 
                    && SceneController.Get().GetTriggerByID(63).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl
                    && SceneController.Get().GetCharacterByID(2).isGrounded);

                break;
            // Either grounded, controllable character in trigger 65 at interactive 313. On success
            // IOSMoveController's moving state is switched off.
            case Condition.EnterGate: //换UI，进门
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(313) && SceneController.Get().GetTriggerByID(65) != null)
                {
                    if ((SceneController.Get().GetTriggerByID(65).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(65).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                    {
                        ret = true;
                        IOSMoveController.Get().SetMoving(false);
                    }
                }
                break;
            // Unconditional and always Success. It moves the left and right camera border points
            // to fixed x positions with y and z at 0, then switches character immediately.
            case Condition.ChangeCameraBorder:
                GameObject.Find("Scene_02/DynamicObject/Points/LeftBorder").transform.position = new Vector3(402.723f, 0, 0);
                GameObject.Find("Scene_02/DynamicObject/Points/RightBorder").transform.position = new Vector3(469.977f, 0, 0);
                UIController.Instance.changeCha.ChangeCharacterImmediately(true);
                ret = true;
                break;
            // ABI-only query at interactive 219 and trigger 67 with no scene change; the chat
            // checks below follow the same pattern.
            case Condition.OpenWindow:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(219) && SceneController.Get().GetTriggerByID(67) != null
                    && SceneController.Get().GetTriggerByID(67).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl
                    && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            case Condition.ABIChatWithABI:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(112) && SceneController.Get().GetTriggerByID(68) != null
                    && SceneController.Get().GetTriggerByID(68).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl
                    && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            // ABIAskPhoto sets the same waiter chat flag on skeleton 24, and WaiterCompleteChat
            // clears it for both.
            case Condition.ABIChatWithWaiter:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(104) && SceneController.Get().GetTriggerByID(69) != null 
                    && SceneController.Get().GetTriggerByID(69).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                {
                    SceneController.Get().GetSkeletonAnimationByID(24).GetComponent<Waiter_AnimationStateListener>().chat = true;
                    ret = true;
                }
                break;
            // An unconditional reset of the waiter's chat flag; always Success.
            case Condition.WaiterCompleteChat:
                SceneController.Get().GetSkeletonAnimationByID(24).GetComponent<Waiter_AnimationStateListener>().chat = false;
                ret = true;
                break;
            case Condition.ABIChatWithChef:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(105) && SceneController.Get().GetTriggerByID(70) != null
                    && SceneController.Get().GetTriggerByID(70).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl
                    && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            case Condition.ABIAskPhoto:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(202) && SceneController.Get().GetTriggerByID(74) != null
                    && SceneController.Get().GetTriggerByID(74).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl
                    && SceneController.Get().GetCharacterByID(1).isGrounded)
                {
                    SceneController.Get().GetSkeletonAnimationByID(24).GetComponent<Waiter_AnimationStateListener>().chat = true;
                    ret = true;
                }
               break;
            // Either grounded, controllable character in trigger 75 at interactive 101; nothing
            // changes in the scene.
            case Condition.ABIChatWithConfusedRobot:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(101) && SceneController.Get().GetTriggerByID(75) != null
                    && ((SceneController.Get().GetTriggerByID(75).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(75).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)));
                break;
            case Condition.ABIChatWithStubbornRobot:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(102) && SceneController.Get().GetTriggerByID(76) != null
                    && ((SceneController.Get().GetTriggerByID(76).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(76).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)));
                break;
            // Sets the chat flag on skeleton 27's listener, and MadRobotCompleteChat clears it
            // unconditionally.
            case Condition.ABIChatWithMadRobot:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(110) && SceneController.Get().GetTriggerByID(77) != null
                && ((SceneController.Get().GetTriggerByID(77).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(77).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)))
                {
                    SceneController.Get().GetSkeletonAnimationByID(27).GetComponent<Madrobot_AnimationStateListener>().chat = true;
                    ret = true;
                }
                break;
            case Condition.MadRobotCompleteChat:
                SceneController.Get().GetSkeletonAnimationByID(27).GetComponent<Madrobot_AnimationStateListener>().chat = false;
                ret = true;
                break;
            // The same pairing for skeleton 28: set here on success, cleared by
            // InnocentRobotCompleteChat.
            case Condition.ABIChatWithInnocentRobot:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(106) && SceneController.Get().GetTriggerByID(78) != null
                    && ((SceneController.Get().GetTriggerByID(78).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(78).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)))
                {
                    SceneController.Get().GetSkeletonAnimationByID(28).GetComponent<Innocentrobot_AnimationStateListener>().chat = true;
                    ret = true;
                }
                break;
            case Condition.InnocentRobotCompleteChat:
                SceneController.Get().GetSkeletonAnimationByID(28).GetComponent<Innocentrobot_AnimationStateListener>().chat = false;
                ret = true;
                break;
            // A one-shot check with no input. The trigger's hasInteractive flag is set on success,
            // so the case passes only the first time a controllable, grounded ABI is inside
            // trigger 79, until something clears that flag.
            case Condition.ABIStirDuck:
                if (SceneController.Get().GetTriggerByID(79) != null && SceneController.Get().GetTriggerByID(79).GetConnetObjectByID(1) && !SceneController.Get().GetTriggerByID(79).hasInteractive
                    && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded)
                {
                    SceneController.Get().GetTriggerByID(79).hasInteractive = true;
                    ret = true;
                }
                break;
            case Condition.ABIReadMail:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(201) && SceneController.Get().GetTriggerByID(80) != null
                    && SceneController.Get().GetTriggerByID(80).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl
                    && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            case Condition.ABIReadMail2:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(223) && SceneController.Get().GetTriggerByID(94) != null
                    && SceneController.Get().GetTriggerByID(94).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl
                    && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            case Condition.ABIInteractABI:
                ret = (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(111) && SceneController.Get().GetTriggerByID(81) != null
                    && SceneController.Get().GetTriggerByID(81).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl
                    && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            // Refused while ABI's throwGarbage is set (ExitRestaurant clears it) and while the
            // truck's current animation state equals the literal shown. Otherwise either grounded,
            // controllable character in trigger 30 at interactive 103 passes.
            case Condition.ChatWithGarbage:
                if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(103) && SceneController.Get().GetTriggerByID(30) != null 
                    && !(SceneController.Get().GetCharacterByID(1) as ABI_Character02).throwGarbage && SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<AnimationStateListener>().curState != "lajiche_open")
                {
                    if ((SceneController.Get().GetTriggerByID(30).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                                (SceneController.Get().GetTriggerByID(30).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                    {
                        ret = true;
                    }
                }
                break;
            // Trigger 31 only has to exist; ABI's position is not tested.
            case Condition.ABIHaveGarbage:
                ret = SceneController.Get().GetCharacterByID(1).holdTinyObject && SceneController.Get().GetTriggerByID(31) != null;
                break;
            // Unconditional setup for a loaded save point. It moves the left border and left
            // obstacle to fixed x positions and shows the character-switch and settings UI. Always
            // Success.
            case Condition.InitSavePoint3://哈喽，机器人场景
                GameObject.Find("Scene_02/DynamicObject/Points/LeftBorder").transform.position = new Vector3(251.1f, 0, 0);
                GameObject.Find("Scene_02/Obstacles/LeftObstacle").transform.position = new Vector3(250.9f, 0, 0);
                UIController.Instance.changeCha.Visible(true);
                UIController.Instance.settingControl.gameObject.SetActive(true);
                ret = true;
                break;
            // Places the shop camera point at a fixed position before enabling it, and shows the
            // same UI as InitSavePoint3.
            case Condition.InitSavePoint4://读取游戏州沟调整镜头，商店场景
                GameObject go = GameObject.Find("DynamicObject/Points/ShopCameraPoint");
                go.transform.position = new Vector3(307.9023f, 96.1f, 0);
                go.GetComponentsInChildren<CameraPointController>(true)[0].enabled = true;
                UIController.Instance.changeCha.Visible(true);
                UIController.Instance.settingControl.gameObject.SetActive(true);
                ret = true;
                break;
            // Recreates DD's held bulb: it instantiates resource 103 from GameController's
            // dictionary, parents it under DD and sets holdBulb, so DDOpenBulb and DDholdBulb see
            // it as held.
            case Condition.InitSavePoint4_2://机器人哥哥拿灯泡，商店场景
                {
                    GameObject bulb = UnityEngine.Object.Instantiate(Resources.Load(GameController.Get().GetObjectFromResourceDic(103))) as GameObject;
                    DD_Character02 dd = SceneController.Get().GetCharacterByID(2) as DD_Character02;
                    dd.holdBulb = true;
                    bulb.transform.SetParent(dd.transform);
                    // The bulb is inactive while the BoneFollower is added and configured, so the
                    // component's Awake and OnEnable wait until the bulb is activated again below,
                    // when bone name and renderer are already set.
                    bulb.SetActive(false);
                    BoneFollower follow = bulb.AddComponent<BoneFollower>();
                    follow.boneName = "DD_hand6";
                    follow.SkeletonRenderer = dd.ani;
                    follow.followBoneRotation = true;
                    follow.followZPosition = false;
                    follow.followFlip = false;
                    follow.flipX = true;
                    // Hides the shop obstacle by full path; it must be active at that point for
                    // GameObject.Find to return it.
                    GameObject.Find("Scene_02/Obstacles/Shop/ShopObstacle").SetActive(false);
                    bulb.SetActive(true);
                    PlayerPrefs.SetInt("SavePoint", 4);
                    PlayerPrefs.Save();
                    ret = true;

                }
                break;
 
            // Unlike most chats, there is no JudgeInteractiveByID gate: E and a grounded,
            // controllable character in trigger 83 are enough.
            case Condition.ChatWithHopefulRobot:
                if (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(83) != null && ((SceneController.Get().GetTriggerByID(83).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                (SceneController.Get().GetTriggerByID(83).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)))
                {
                    SceneController.Get().GetSkeletonAnimationByID(31).GetComponent<Hopefulrobot_AnimationStateListener>().chat = true;
                    ret = true;
                }
                break;
            // Unconditional and always Success. It clears the chat flag, copies the skeleton's
            // current FlipX into dirction and plays hopeful_stay.
            case Condition.HopefulRobotCompleteChat:
                Hopefulrobot_AnimationStateListener l1 = SceneController.Get().GetSkeletonAnimationByID(31).GetComponent<Hopefulrobot_AnimationStateListener>();
                l1.chat = false;
                l1.dirction = SceneController.Get().GetSkeletonAnimationByID(31).Skeleton.FlipX;
                SceneController.Get().PlayAnimation(31, "hopeful_stay", false);
                ret = true;
                break;
            // No input needed; it passes as soon as either grounded, controllable character is in
            // trigger 84.
            case Condition.ABIChatWithDD:
                if (SceneController.Get().GetTriggerByID(84) != null && ((SceneController.Get().GetTriggerByID(84).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                    (SceneController.Get().GetTriggerByID(84).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)))
                {
                    ret = true;
                }
                break;
            // When either grounded, controllable character reaches trigger 85, both characters
            // stop following their targets.
            case Condition.Surf:
                if(SceneController.Get().GetTriggerByID(85) != null)
                {
                    if((SceneController.Get().GetTriggerByID(85).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) ||
                        (SceneController.Get().GetTriggerByID(85).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded))
                    {
                        SceneController.Get().GetCharacterByID(2).follow.SetTarget(null);
                        SceneController.Get().GetCharacterByID(1).follow.SetTarget(null);
                        ret = true;
                    }
                }
                break;
            // Never sets ret, so the task reports Failure even though the scene switch has begun.
            // It clears SceneController, resets SavePoint to 0 and sets SceneID to 3.
            case Condition.JumpToScene_03:
                SceneController.Get().Clear();
                PlayerPrefs.SetInt("SavePoint", 0);
                PlayerPrefs.SetInt("SceneID", 3);
                // Raises CompleteScene to at least 2 and never lowers it: an absent key or 1
                // becomes 2, while 3 stays 3.
                if (PlayerPrefs.HasKey("CompleteScene"))
                {
                    if (PlayerPrefs.GetInt("CompleteScene") < 2)
                    {
                        PlayerPrefs.SetInt("CompleteScene", 2);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("CompleteScene", 2);
                }
                // SceneController receives the target scene name before the intermediate
                // JumpToScene scene is loaded.
                SceneController.Get().jumpToSceneName = "Scene_03";
                SceneManager.LoadScene("JumpToScene");
                // SceneManager.LoadScene finishes on a later frame, so this Save still runs within
                // the current call and writes the values set above.
                PlayerPrefs.Save();
                break;
            case Condition.TalkWithSeesawRobot:
                ret = (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(86) != null && SceneController.Get().JudgeInteractiveByID(109) 
                    && ((SceneController.Get().GetTriggerByID(86).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl
                        && SceneController.Get().GetCharacterByID(1).isGrounded) || (SceneController.Get().GetTriggerByID(86).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)));
                break;
            case Condition.HasInteractWithSeesaw:
                ret = LiftController.Get().hasInteractWithSeesaw;
                break;
            case Condition.ABIHaveTinyObject:
                ret = SceneController.Get().GetCharacterByID(1).holdTinyObject;
                break;
            // Clears SceneController and loads build index 4; like JumpToScene_03 it leaves ret
            // false.
            case Condition.JumpToThankScene:
                SceneController.Get().Clear();
                SceneManager.LoadScene(4);
                break;
            // Either grounded, controllable character in trigger 89 at interactive 221.
            case Condition.PlayWithCar: //打游戏
                ret = (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(89) != null && SceneController.Get().JudgeInteractiveByID(221)
                    && ((SceneController.Get().GetTriggerByID(89).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded) 
                        ||(SceneController.Get().GetTriggerByID(89).GetConnetObjectByID(2) && SceneController.Get().GetCharacterByID(2).canControl && SceneController.Get().GetCharacterByID(2).isGrounded)));
                break;
            // No input: passes when a controllable, grounded ABI is inside trigger 90.
            case Condition.LookupABI2:  //抬头看DD
                ret = (SceneController.Get().GetTriggerByID(90) != null && SceneController.Get().GetTriggerByID(90).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl
                    && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            // E at interactive 222 in trigger 91. ABIInstallEye below uses 225 and 93, and
            // ABIHoldEye checks that the held item came from trigger 92.
            case Condition.ABIGetEye:
                ret = (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(91) != null && SceneController.Get().JudgeInteractiveByID(222)
                    && SceneController.Get().GetTriggerByID(91).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            case Condition.ABIInstallEye:
                ret = (InputController.Get().Ebutton && SceneController.Get().GetTriggerByID(93) != null && SceneController.Get().JudgeInteractiveByID(225)
                    && SceneController.Get().GetTriggerByID(93).GetConnetObjectByID(1) && SceneController.Get().GetCharacterByID(1).canControl && SceneController.Get().GetCharacterByID(1).isGrounded);
                break;
            // Passes while ABI holds the item picked up through trigger 92. When UIController has
            // a throw control, the control's ABIPickUp is cleared and the control is removed. The
            // Unity bool test skips that step for a null or destroyed control.
            case Condition.ABIHoldEye:
                ABI_Character02 temp = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                if (temp.holdTinyObject && temp.pickUpItemTriggerID == 92)
                {
                    if(UIController.Instance.throwCtrl)
                    {
                        UIController.Instance.throwCtrl.ABIPickUp = false;
                        UIController.Instance.throwCtrl.Remove();
                    }
                    ret = true;
                }
                break;
            // Reads hasEye from the Chef listener on skeleton 23.
            case Condition.ChefHaveEye:
                ret = SceneController.Get().GetSkeletonAnimationByID(23).GetComponent<Chef_AnimationStateListener>().hasEye;
                break;
            // Gives the same result as ABIHaveTinyObject.
            case Condition.ABIHoldTinyObject:
                ret = SceneController.Get().GetCharacterByID(1).holdTinyObject;
                break;
			// Trigger 30 is dereferenced without a null test and must exist, as in
			// JudgeGarbageMove.
			case Condition.GarbageTruckHasKey:
				ret = SceneController.Get().GetTriggerByID(30).GetComponentInParent<GarbageTruckController>().pickUpKey;
				break;
            // True while DD holds the bulb and needCloseBulb is not set.
            case Condition.DDholdBulb:
                DD_Character02 dc = SceneController.Get().GetCharacterByID(2) as DD_Character02;
                ret = dc.holdBulb && !dc.needCloseBulb;
                break;
            }
			return ret ? TaskStatus.Success : TaskStatus.Failure;
		}
     
        /// <summary>
        /// Values are implicit, counting from 0 in declaration order, which differs from the order
        /// of the cases in the switch. Inserting or reordering members changes their numeric
        /// values, which matters wherever a chosen value is stored as a number.
        /// </summary>
        public enum Condition
        {
            ClimbLadder,
            OnTheLadder,
            OnTheUpField,
            OnTheDownField,
            EnterRestaurant,
            ExitRestaurant,
            EnterRestaurantSecond,
            ExitRestaurantSecond,
            PickUpScrew,
            ThrowAwayScrew,
            EnterShip,
            ExitShip,
            JudgeGarbageMove,
            EnterShipBoard,
            ExitShipBoard,
            EnterShipControlRoom,
            ExitShipControlRoom,
            InsertTheKey,
            CantReachTheKey,
            CompleteFirstPuzzle,
            SayHelloToSeeseaRobot,
            LeftSeeseaRobot,
            EnterShop,
            ExitShop,
            OpenBoardBulb,
            OpenLightTalk,
            RunAwayFromSeeSaw,
            HoldLift,
            UnHoldLift,
            InteractiveWithLift,
            JudgeLiftUp,
            ABIPlaySeasaw,
            LeftSeasaw,
            NeedStirSeasaw,
            ABINotPlaySeasaw,
            DDPlaySeesaw,
            DDJumpFromLift,
            ABIOnTheSeesaw,
            DDCanJumpToSeesaw,
            DDJumpLeftSeesaw,
            SeesawLeftDown,
            WaitABILand,
            ABIPickUpBulb,
            ABIHaveBulb,
            DDOpenBulb,
            DDCloseBulb,
            DDOpenElectricSwitch,
            EnterShopSecondFloor,
            ExitShopSecondFloor,
            ABIGetWire,
            HappyRobotHome,
            JudgeHappyRobotWire,
            ABISetWire,
            OpenGate,
            EnterGate,
            ChangeCameraBorder,
            OpenWindow,
            ABIChatWithABI,
            ABIChatWithWaiter,
            WaiterCompleteChat,
            ABIChatWithChef,
            ABIAskPhoto,
            ABIChatWithConfusedRobot,
            ABIChatWithStubbornRobot,
            ABIChatWithMadRobot,
            MadRobotCompleteChat,
            ABIChatWithInnocentRobot,
            InnocentRobotCompleteChat,
            ABIStirDuck,
            ABIReadMail,
            ABIInteractABI,
            ChatWithGarbage,
            ABIHaveGarbage,
            InitSavePoint3,
            InitSavePoint4,
            InitSavePoint4_2,
            ChatWithHopefulRobot,
            HopefulRobotCompleteChat,
            ABIChatWithDD,
            Surf,
            JumpToScene_03,
            PickUpKey,
            TalkWithSeesawRobot,
            HasInteractWithSeesaw,
            ABIHaveTinyObject,
            JumpToThankScene,
            ABIHaveKey,
            PlayWithCar,
            HasInserttheKey,
            LookupABI2,
            ABIGetEye,
            ABIInstallEye,
            ABIHoldEye,
            ChefHaveEye,
            ABIReadMail2,
            ABIHoldTinyObject,
			GarbageTruckHasKey,
            DDholdBulb
        }
    }
}
