/*
 * Evaluates one scene-specific check, or performs one scene setup step, for a Behavior Designer
 * tree, and turns the result into Success or Failure within a single call. The public condition
 * field selects one branch of a single switch. Most branches poll the InputController for a button
 * press or stick direction, ask the SceneController singleton for a trigger by numeric ID, and
 * test that trigger against 1 or 2, the IDs GetCharacterByID uses for the two characters. Other
 * branches read or flip state on character components and animation-state listeners reached
 * through SceneController, and several pairs share that state across calls: a pick-up branch
 * writes pickUpItemTriggerID for a put-down or throw branch to read, and a lock set in one branch
 * is cleared in another. The remaining branches only do setup, such as moving the follow target,
 * reparenting objects, retargeting the camera, writing PlayerPrefs or loading a scene, and then
 * report Success.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Custom;
using DG.Tweening;
using UnityEngine.SceneManagement;
using Spine;
using Spine.Unity;
using Trigger = SceneTrigger;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
	/// <summary>
	/// Behavior Designer action whose outcome depends entirely on the condition field. Each
	/// OnUpdate runs the matching switch branch and maps its boolean to Success or Failure. It
	/// never returns Running, so waiting on a condition means the tree has to evaluate this node
	/// again on a later tick; nothing here keeps state between calls except what is written into
	/// scene objects.
	/// </summary>
	[TaskCategory("Custom")]
	[TaskDescription("Whether fit to condition in Scene06")]
	public class Scene08Condition : Action
	{
		/// <summary>
		/// Selects the switch branch that OnUpdate runs. Because it is a public field on a Behavior
		/// Designer task, it is set per task node in the tree, and each node instance checks or
		/// performs exactly one of these conditions.
		/// </summary>
		public Condition condition;

		/// <summary>
		/// Members take implicit integer values from their position. Inserting a member in the
		/// middle shifts every later value, so anything stored as the number rather than the name
		/// would then select a different branch.
		/// </summary>
		public enum Condition{
			/// <summary>
			/// The order of members here groups them only loosely by area. The switch in OnUpdate,
			/// not this order, decides what each member does, and a member with no case there ends
			/// in Failure.
			/// </summary>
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
			BuildGlassBridge,
			InitSlope,
			InteractRoom,
			CheckInteractRoom1,
			CheckInteractRoom2,
			CheckInteractRoom3,
			ElevatorRemind,
			InteractElevator,
			StreetInit,
			EnterKitchen,
			BackStreet,
			Upstair,
			BackKitchen,
			InteractWaiter,
			CheckWaiterTalkState0,
			CheckWaiterTalkState1,
			CheckWaiterTalkState2,
			ABIPickKitchenCard,
			CheckABIPickKitchenCard,
            ABIOverturnCoffee,
            InteractKitchenConsole,
            KichenConsoleStart,
            CheckABIControlKitchenCard,
            CheckDDControlKitchenCard,
            EnterElectricityRoom,
            ElectricityRoomSwithOff,
            ElectricityRoomPowerOff,
            InteractPowerMachineLeft,
            InteractPowerMachineRight,
            CheckPowerMachineInterrupt,
            BackStreetFromElectricityRoom,
            JumpOffTheCliff,
            InitGarden,
            EnterMaglevBlock,
            EnterMaglevBlockRoom1,
            EnterMaglevBlockRoom2,
            InteractElevatorInBlock,
            JumpPlatform,
            CheckABIJumpPlatform,
            CheckDDJumpPlatfrom,
            EnterPark,
            InteractSwing,
            LoadSlopeInit,
            InteractHeadsetBoy,
            CharacterTalkHeadsetBoy,
            HeadsetBoyTalkCharacter,
            InteractLittleGirl,
            LittleGirlStay,
            RoleTalkToGirl,
            GirlTalkToRole,
            InteractWhiteBoy,
            RoleTalkToWhiteBoy,
            WhiteBoyTalkToRole,
            InteractNewsstand,
            NewsstandPlayAnimation,
            InteractBlackGirl,
            RoleTalkToBlackGirl,
            BlackGirlTalkToRole,
            InteractFatWoman,
            CheckInteractBlackGirl,
            InteractAsiaBoy,
            RoleTalkToAsiaBoy,
            AsiaBoyTalkToRole,
            ElevatorJamieInit,
            InteractBlackBoy,
            RoleTalkToBlackBoy,
            BlackBoyTalkToRole,
            InteractBlondeGril,
            RoleTalkToBlondeGirl,
            BlondeGirlTalkToRole,
            InteractZacker,
            RoleTalkToZacker,
            ZackerTalkToRole,
            CheckZackerAngry,
            CheckPowerMachineOff,
            InteractMoppingBot,
            CheckMoppingBotHasMop,
            RoleTalkToMopBot,
            MopBotTalkToRole,
            InteractElectricBoxCircuit,
            SwitchElectricBoxCircuit,
            OpenElectricBox,
            InteractSwitchElectricBox,
            SwitchElectricBox,
            InteractReceptionist,
            RoleTalkToReceptionist,
            ReceptionistTalkToRole,
            Test,
            ClimbStage1,
            ClimbStage2,
            ClimbStage3,
            ClimbStage4,
            ClimbStage5,
            ClimbStage6,
            TransmitSwitch,
            CheckABIOnHead,
            TriggerDialogBridge,
            TriggerDialogSlope,
            CheckInteractFatWoman,
            CheckIceCreamThaw,
            UnLockZackerState,
            TriggerBackByTruck,
            InteractChef,
            InteractVandriver,
            TriggerTruckGoAway,
            TriggerDialogOnStreet,
            TriggerDialogNPC1,
            TriggerDialogNPC2,
            TriggerDialogNPC3,
            TriggerDialogNPC4,
            TriggerDialogNPC5,
            TriggerDialogNPC6,
            TriggerDialogJamieGoBlock,
            TriggerDialogNPC7,
            TriggerDialogStreetEnd,
            InteractZee,
            CheckMoppingBotPressed,
            CheckElectricBoxLinked,
            ABISeparateFormDD,
            EnterNextScene,
            SwitchElectricBoxCircuitComplete,
        }

		/// <summary>
		/// Runs once per call while the task is active. Every branch reads live scene state through
		/// singletons and lookups (SceneController, InputController, Camera.main, GameObject.Find)
		/// on each call instead of caching it, so results follow changes made between ticks, such
		/// as a character becoming grounded or a trigger losing its connection.
		/// </summary>
		public override TaskStatus OnUpdate() {

			// Starts false, so any enum value the switch does not set to true, including members
			// without a case, falls through to Failure below.
			bool conditionSatisfy = false;

			// Each case body is wrapped in its own braces, so locals with the same name
			// (character, trigger, abi, jamieFollow) can be declared again in every branch without
			// clashing in the switch's shared scope.
			switch(condition){
            // A pure state read on character 1: success mirrors WhetherClimbLadder, with no input
            // test. ClimbLadder adds stick input and controllability on top of the same call.
            case Condition.OnTheLadder:
                {
                    Character character = SceneController.Get().GetCharacterByID(1);
                    conditionSatisfy = character.WhetherClimbLadder();
                }
                break;
            // Needs positive vertical input and trigger 8216 connected to ID 1. On success it also
            // points character 1's curInteractive at the Ladder0 point, so the check sets what the
            // character interacts with next as a side effect. Example: y = 0.5 with 8216 connected
            // gives Success; y = 0 gives Failure without any trigger lookup.
            case Condition.OnTheUpField:
                {
                    // The input test comes first so that no trigger lookup happens while the
                    // vertical axis is zero or negative.
                    if (InputController.Get().y > 0) {
                        Trigger trigger = SceneController.Get().GetTriggerByID(8216);
                        // The trigger's own truth value is tested before GetConnetObjectByID.
                        // Unity's object-to-bool conversion is false for both null and destroyed
                        // objects, so a missing trigger short-circuits here instead of being
                        // dereferenced.
                        if (trigger && trigger.GetConnetObjectByID(1)) {
                            // GameObject.Find returns null when no active object matches the path.
                            // In that case curInteractive becomes null while the condition still
                            // reports success.
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Sections/Section-2/Points/Ladder0");
                            conditionSatisfy = true;
                        }
                    }
                }
                break;
            // Mirror of OnTheUpField, using negative vertical input and trigger 8217. The same
            // Ladder0 point is written to curInteractive, so both ladder end triggers lead to one
            // interaction target.
            case Condition.OnTheDownField:
                {
                    if (InputController.Get().y < 0) {
                        Trigger trigger = SceneController.Get().GetTriggerByID(8217);
                        if (trigger && trigger.GetConnetObjectByID(1)) {
                            SceneController.Get().GetCharacterByID(1).curInteractive = GameObject.Find("Sections/Section-2/Points/Ladder0");
                            conditionSatisfy = true;
                        }
                    }
                }
                break;
            // Succeeds on any nonzero vertical input when character 1 can be controlled and either
            // already climbs according to WhetherClimbLadder or has trigger 8216 or 8217 connected
            // to ID 1. Unlike the up and down field branches, it ignores direction and leaves
            // curInteractive alone. Example: y = -1, canControl true, not climbing, 8217 connected
            // gives Success.
            case Condition.ClimbLadder:
				// Zero input fails immediately, so a character standing still on the ladder does
				// not satisfy this branch even while WhetherClimbLadder is true.
				if(InputController.Get().y != 0){
					Character character = SceneController.Get().GetCharacterByID(1);
					if(character.canControl){
						// WhetherClimbLadder is checked first. A character already on the ladder
						// therefore keeps satisfying the branch after leaving both end triggers,
						// and the trigger test only matters for starting a climb.
						if(character.WhetherClimbLadder()){
							conditionSatisfy = true;
						}
                        else if ((SceneController.Get().GetTriggerByID(8216) && SceneController.Get().GetTriggerByID(8216).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8217) && SceneController.Get().GetTriggerByID(8217).GetConnetObjectByID(1)))
                        {
                            conditionSatisfy = true;
                        }
					}
				}
				break;
            // Reads holdTinyObject on character 2, the ID this class elsewhere casts to
            // DD_Character08. No input is involved, so the result tracks the flag on every call.
            case Condition.DDHoldTinyObject:
				{
					Character character = SceneController.Get().GetCharacterByID(2);
                    conditionSatisfy = character.holdTinyObject;
				}
				break;
			// Same read for character 1. Paired with the put-down branches, it lets a tree tell
			// whether either character currently carries a small item.
			case Condition.ABIHoldTinyObject:
				{
					Character character = SceneController.Get().GetCharacterByID(1);
					conditionSatisfy = character.holdTinyObject;
				}
				break;
            // Requires E pressed, character 1 castable to ABI_Character08, controllable and
            // grounded. After that, the first of triggers 8206, 8102 and 8309 that passes its
            // checks wins, and its ID goes into pickUpItemTriggerID for the put-down and throw
            // branches to read. Example: with both 8206 and 8309 connected, 8206 is stored and
            // 8309 is never evaluated.
            case Condition.ABIPickUp:
				{
					if (InputController.Get().Ebutton) {
						// The as cast yields null when character 1 is not an ABI_Character08. The
						// Unity bool test on the next line then fails the case instead of
						// throwing.
						ABI_Character08 character = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
						if (character && character.canControl) {
							// Grounding is tested separately from controllability, so a
							// controllable character in mid-air cannot pick anything up.
							if (character.isGrounded) {
								// Trigger 8206 counts here only while its parent's Rigidbody is
								// non-kinematic. ABIPickKitchenCard tests the same trigger with
								// the opposite requirement, so for a given physics state at most
								// one of the two branches can fire on 8206.
								if(SceneController.Get().JudgeInteractiveByID(new int[]{8206}) && SceneController.Get().GetTriggerByID(8206) && SceneController.Get().GetTriggerByID(8206).GetConnetObjectByID(1) && !SceneController.Get().GetTriggerByID(8206).transform.parent.GetComponent<Rigidbody>().isKinematic){ 
									// This ID is one of the three that ABIThrowAway accepts. It is
									// written only on success, so a failed attempt leaves the
									// previously stored ID in place.
									character.pickUpItemTriggerID = 8206;
									conditionSatisfy = true;
								}
								else if(SceneController.Get().JudgeInteractiveByID(new int[]{8102}) && SceneController.Get().GetTriggerByID(8102) && SceneController.Get().GetTriggerByID(8102).GetConnetObjectByID(1)){ 
									character.pickUpItemTriggerID = 8102;
									conditionSatisfy = true;
								}
								else if(SceneController.Get().JudgeInteractiveByID(new int[]{8309}) && SceneController.Get().GetTriggerByID(8309) && SceneController.Get().GetTriggerByID(8309).GetConnetObjectByID(1)){ 
									character.pickUpItemTriggerID = 8309;
									conditionSatisfy = true;
								}
							}
						}
					}
				}
				break;
			// Same gating as ABIPickUp, but for triggers 8210 and then 8211, with 8210 taking
			// priority. The IDs stored here are the ones ABIPutDown2 accepts and ABIThrowAway
			// rejects, which keeps the two groups of carried items on separate drop branches.
			case Condition.ABIPickUp2:
				{
					if (InputController.Get().Ebutton) {
						ABI_Character08 character = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
						if (character && character.canControl) {
							if (character.isGrounded) {
								// There is no Rigidbody test here. Triggers 8210 and 8211 are
								// judged only by interactivity, presence and their connection to
								// ID 1.
								if(SceneController.Get().JudgeInteractiveByID(new int[]{8210}) && SceneController.Get().GetTriggerByID(8210) && SceneController.Get().GetTriggerByID(8210).GetConnetObjectByID(1)){ 
									character.pickUpItemTriggerID = 8210;
									conditionSatisfy = true;
								}
								else if(SceneController.Get().JudgeInteractiveByID(new int[]{8211}) && SceneController.Get().GetTriggerByID(8211) && SceneController.Get().GetTriggerByID(8211).GetConnetObjectByID(1)){ 
									character.pickUpItemTriggerID = 8211;
									conditionSatisfy = true;
								}
							}
						}
					}
				}
				break;
			// Requires T pressed with character 1 controllable, grounded and holding a tiny
			// object, and pickUpItemTriggerID equal to 7302. None of the IDs this class assigns is
			// 7302, so items taken through ABIPickUp or ABIPickUp2 fail here and are handled by
			// ABIThrowAway or ABIPutDown2.
			case Condition.ABIPutDown:
				{
					if(InputController.Get().Tbutton){
						ABI_Character08 character = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
						// The conditions are joined with short-circuit AND, so the null-safe
						// character test comes before any member access on it.
						if(character && character.canControl && character.isGrounded && character.holdTinyObject && character.pickUpItemTriggerID == 7302){
							conditionSatisfy = true;
						}
					}
				}
				break;
			// Requires T pressed and the full set of character 1 flags to line up: controllable,
			// grounded, holding a tiny object, not in specialState and not isLocked. Only the
			// three IDs ABIPickUp can store are accepted. Example: after picking up 8102 the ID
			// matches; after picking up 8210 through ABIPickUp2 this branch fails and ABIPutDown2
			// applies.
			case Condition.ABIThrowAway:
				{
					if(InputController.Get().Tbutton){
						ABI_Character08 character = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
						// ABISeparateFormDD is the branch in this class that sets isLocked to
						// false. While the flag is true, this throw cannot succeed whatever the
						// other flags say.
						if(character && character.canControl && character.isGrounded && character.holdTinyObject && !character.specialState && !character.isLocked) {
							// The ID test comes after the state flags, so a held item from
							// ABIPickUp2 reaches this line and fails only here.
							if(character.pickUpItemTriggerID == 8206 || character.pickUpItemTriggerID == 8102 || character.pickUpItemTriggerID == 8309){
								conditionSatisfy = true;
							}
						}
					}
				}
				break;
			case Condition.ABIPickUp3:
				{
				}
				break;
			// Requires T pressed, character 1 controllable, grounded and holding a tiny object,
			// and a stored ID of 8210 or 8211, exactly the pair ABIPickUp2 writes. Unlike
			// ABIThrowAway, it does not look at specialState or isLocked.
			case Condition.ABIPutDown2:
				{
					if(InputController.Get().Tbutton){
						ABI_Character08 character = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
						if(character && character.canControl && character.isGrounded && character.holdTinyObject){
							if(character.pickUpItemTriggerID == 8210 || character.pickUpItemTriggerID == 8211){
								conditionSatisfy = true;
							}
						}
					}
				}
				break;
			// Character 2's counterpart of ABIPickUp: E pressed, the DD_Character08 controllable
			// and grounded, and also not already holding a tiny object, which the ABI pick-ups do
			// not require. Connections are tested against ID 2, trigger 8206 is preferred over
			// 8309, and 8102 is not offered.
			case Condition.DDPickUp2:
				{
					if(InputController.Get().Ebutton){
						DD_Character08 character = SceneController.Get().GetCharacterByID(2) as DD_Character08;
						// The not-holding test stops a second pick-up from overwriting
						// pickUpItemTriggerID while an item is still carried.
						if(character && character.canControl && character.isGrounded && !character.holdTinyObject) {
							// This branch has no kinematic test on 8206, so character 2 can take
							// it whatever its parent Rigidbody's mode.
							if(SceneController.Get().JudgeInteractiveByID(new int[]{8206}) && SceneController.Get().GetTriggerByID(8206) && SceneController.Get().GetTriggerByID(8206).GetConnetObjectByID(2)){ 
								character.pickUpItemTriggerID = 8206;
								conditionSatisfy = true;
							}
							else if(SceneController.Get().JudgeInteractiveByID(new int[]{8309}) && SceneController.Get().GetTriggerByID(8309) && SceneController.Get().GetTriggerByID(8309).GetConnetObjectByID(2)){ 
								character.pickUpItemTriggerID = 8309;
								conditionSatisfy = true;
							}
						}
					}
				}
				break;
			// Requires T pressed with character 2 controllable, grounded, holding, not in
			// specialState and carrying one of the two IDs DDPickUp2 writes. Example: ID 8309 with
			// specialState false gives Success; the same with specialState true gives Failure.
			case Condition.DDPutDown2:
				{
					if(InputController.Get().Tbutton){
						DD_Character08 character = SceneController.Get().GetCharacterByID(2) as DD_Character08;
						if(character && character.canControl && character.isGrounded && character.holdTinyObject && !character.specialState && (character.pickUpItemTriggerID == 8206 || character.pickUpItemTriggerID == 8309)) { 
							conditionSatisfy = true;
						}
					}
				}
				break;
            // Setup branch with no condition. It places the JamieFollowController target of
            // skeleton 20 at a fixed world position, turns following on and forces the Idle state,
            // then reports Success. StreetInit and LoadSlopeInit repeat the same steps with other
            // fixed coordinates.
            case Condition.StartInit:
                {
                    // The follow controller is reached through the skeleton animation registered
                    // under ID 20; every branch that touches JamieFollowController uses this same
                    // lookup.
                    JamieFollowController jamieFollow = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    // The z value of -0.15 is the same in all three fixed placements in this
                    // class; only x and y differ between them.
                    jamieFollow.JamieTarget.position = new Vector3(165.7532f, -92.20657f, -0.15f);
                    jamieFollow.follow = true;
                    // The state is forced to Idle together with the new target, so the controller
                    // restarts from Idle instead of continuing whatever state it held before the
                    // jump.
                    jamieFollow.m_CurState = JamieFollowController.State.Idle;
                    conditionSatisfy = true;
                }
                break;
            // Pattern shared by most interaction branches below: E pressed, JudgeInteractiveByID
            // given a one-element array with the trigger's ID, the trigger present, and a
            // connection to 1 or 2, so either character may trigger it. The nested ifs
            // short-circuit in that order, so a frame without E does no scene lookup at all.
            // Example: E pressed, 8001 interactive and only ID 2 connected gives Success.
            case Condition.BuildGlassBridge:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8001 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8001);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Fires on contact alone, with no button, when trigger 8002 connects with ID 1 or 2.
            // It then deactivates the trigger's GameObject, writes SavePoint 3 to PlayerPrefs and
            // calls Save, which writes the preferences to storage right away instead of waiting
            // for the application to quit.
            case Condition.InitSlope:
                {
                    if (SceneController.Get().GetTriggerByID(8002).GetConnetObjectByID(1) || SceneController.Get().GetTriggerByID(8002).GetConnetObjectByID(2))
                    {
                        SceneController.Get().GetTriggerByID(8002).gameObject.SetActive(false);
                        // The SavePoint values written in this class are 3 here, 4 in
                        // InteractElevator, 5 in JumpOffTheCliff and 0 in EnterNextScene.
                        PlayerPrefs.SetInt("SavePoint", 3);
                        PlayerPrefs.Save();
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-only branch on trigger 8104. It deactivates that trigger's GameObject on
            // success; no branch here reactivates it.
            case Condition.ElevatorRemind:
                {
                    Trigger trigger = SceneController.Get().GetTriggerByID(8104);
                    if (trigger)
                    {
                        if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                        {
                            // The trigger is fetched a second time for the deactivation. It is the
                            // same ID as the local, so either reference reaches the same object.
                            SceneController.Get().GetTriggerByID(8104).gameObject.SetActive(false);
                            conditionSatisfy = true;
                        }
                    }
                }
                break;
            // Button interaction on trigger 8105 that also writes and saves SavePoint 4 before
            // succeeding. Because the save is tied to the press rather than to a one-time flag, it
            // repeats on every successful press.
            case Condition.InteractElevator:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8105 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8105);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    PlayerPrefs.SetInt("SavePoint", 4);
                                    PlayerPrefs.Save();
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Setup branch. It repositions the follow target as StartInit does, then moves the
            // Elevator object to the world position of ElevatorPoint, showing DoorLeft and hiding
            // DoorRight, and reports Success.
            case Condition.StreetInit:
                {
                    JamieFollowController jamieFollow = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollow.JamieTarget.position = new Vector3(339.0227f, -22.657f, -0.15f);
                    jamieFollow.follow = true;
                    jamieFollow.m_CurState = JamieFollowController.State.Idle;
                    // GameObject.Find only returns active objects, so the Elevator and
                    // ElevatorPoint objects must be active when this runs, or the transform access
                    // on the result fails.
                    Transform elevatorTra = GameObject.Find("Scene/Puzzles/Puzzle-2/Interactions/Elevator").transform;
                    Transform elevatorPoint = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/ElevatorPoint").transform;
                    // Only the world position is copied; rotation and scale of the elevator are
                    // left as they are.
                    elevatorTra.position = elevatorPoint.position;
                    // Transform.Find with a plain name searches direct children only, so both
                    // doors have to be immediate children of the Elevator object.
                    elevatorTra.Find("DoorRight").gameObject.SetActive(false);
                    elevatorTra.Find("DoorLeft").gameObject.SetActive(true);
                    conditionSatisfy = true;
                }
                break;
            // Plain interaction check on trigger 8201, following the shared E-press and connection
            // pattern; it changes nothing in the scene by itself.
            case Condition.EnterKitchen:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8201 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8201);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Interaction on trigger 8202 that also sets followCharacter on the main camera's
            // CameraController before succeeding.
            case Condition.BackStreet:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8202 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8202);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    // Camera.main returns the first enabled camera tagged
                                    // MainCamera, so that camera must carry a CameraController for
                                    // the next line to work.
                                    CameraController camera = Camera.main.GetComponent<CameraController>();
                                    camera.followCharacter = true;
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Shared interaction pattern on trigger 8218 with no side effects. Unlike BackStreet,
            // it leaves the camera alone.
            case Condition.BackStreetFromElectricityRoom:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8218 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8218);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Interaction on trigger 8203 with several side effects in a fixed order: stop the
            // follow controller on skeleton 20, set judgeHeight on both characters'
            // Scene08FollowObject, then close the InteractiveEachOtherField hint.
            case Condition.Upstair:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8203 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8203);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    JamieFollowController jamieFollow = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                                    jamieFollow.StopFollow();
                                    ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                                    DD_Character08 dd = SceneController.Get().GetCharacterByID(2) as DD_Character08;
                                    // The flag is set on both characters in the same call, so the
                                    // two follow components do not disagree after this branch.
                                    abi.GetComponent<Scene08FollowObject>().judgeHeight = true;
                                    dd.GetComponent<Scene08FollowObject>().judgeHeight = true;
                                    InteractiveEachOtherField eachOtherField = InteractiveEachOtherField.Get();
                                    // The same InteractiveEachOtherField singleton receives
                                    // EnableEachOther in BackKitchen and CloseHint again in
                                    // TriggerDialogStreetEnd.
                                    eachOtherField.CloseHint();
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Interaction on trigger 8204 that calls EnableEachOther on the
            // InteractiveEachOtherField singleton before succeeding.
            case Condition.BackKitchen:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8204 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8204);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    InteractiveEachOtherField photonView = InteractiveEachOtherField.Get();
                                    photonView.EnableEachOther();
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Shared interaction pattern on trigger 8205. ABIOverturnCoffee passes false to
            // SetInteractiveFieldByID for this same ID, which is the ID this branch asks
            // JudgeInteractiveByID about.
            case Condition.InteractWaiter:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8205 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8205);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // The three CheckWaiterTalkState branches read and advance talkState on the listener
            // of skeleton 8205. State 0 succeeds once and moves to 1; after that, 1 moves to 2 and
            // 2 moves back to 1. Example: running State0, State1, State2, State1 gives 0 to 1, 1
            // to 2, 2 to 1, 1 to 2, each succeeding, while State0 now fails because no branch sets
            // the value back to 0.
            case Condition.CheckWaiterTalkState0:
                {
                    WaiterAnimationStateListener waiter = SceneController.Get().GetSkeletonAnimationByID(8205).GetComponent<WaiterAnimationStateListener>();
                    int talkState = waiter.talkState;
                    if (talkState == 0)
                    {
                        // The value is advanced inside the success path, so a failing check leaves
                        // talkState untouched for the next branch to test.
                        waiter.talkState = 1;
                        conditionSatisfy = true;
                    }
                }
                break;
            // Succeeds only from 1 and advances to 2, so a second consecutive call fails until
            // CheckWaiterTalkState2 has moved the value back.
            case Condition.CheckWaiterTalkState1:
                {
                    WaiterAnimationStateListener waiter = SceneController.Get().GetSkeletonAnimationByID(8205).GetComponent<WaiterAnimationStateListener>();
                    int talkState = waiter.talkState;
                    if (talkState == 1)
                    {
                        waiter.talkState = 2;
                        conditionSatisfy = true;
                    }
                }
                break;
            // Returns talkState to 1, not 0, so after the first pass the value alternates between
            // 1 and 2.
            case Condition.CheckWaiterTalkState2:
                {
                    WaiterAnimationStateListener waiter = SceneController.Get().GetSkeletonAnimationByID(8205).GetComponent<WaiterAnimationStateListener>();
                    int talkState = waiter.talkState;
                    if (talkState == 2)
                    {
                        waiter.talkState = 1;
                        conditionSatisfy = true;
                    }
                }
                break;
            // Requires E pressed and trigger 8206 interactive, present, connected to ID 1 and with
            // a kinematic parent Rigidbody. It succeeds in that case even when
            // CheckPickKitchenCard is false; that call only decides whether 8206 is recorded as
            // the held item. Example: kinematic, connected, CheckPickKitchenCard false gives
            // Success with pickUpItemTriggerID unchanged.
            case Condition.ABIPickKitchenCard:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8206 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8206);
                            if (trigger && trigger.GetConnetObjectByID(1) && trigger.transform.parent.GetComponent<Rigidbody>().isKinematic)
                            {
                                ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                                if (abi.CheckPickKitchenCard())
                                {
                                    // Recording 8206 here makes the ID one that ABIThrowAway
                                    // accepts, just as a pick-up through ABIPickUp would.
                                    abi.pickUpItemTriggerID = 8206;
                                }
                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // Exposes the same CheckPickKitchenCard result as a standalone check, with no input
            // required.
            case Condition.CheckABIPickKitchenCard:
                {
                    ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                    conditionSatisfy = abi.CheckPickKitchenCard();
                }
                break;
            // Requires E pressed with trigger 8207 interactive and connected to ID 1, so character
            // 2 alone cannot trigger it. On success it passes false to SetInteractiveFieldByID for
            // 8207 and for 8205, then tells the waiter listener to PickCoffee.
            case Condition.ABIOverturnCoffee:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8207 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8207);
                            if (trigger && trigger.GetConnetObjectByID(1))
                            {
                                Transform coffeeTransform = SceneController.Get().GetTriggerByID(8207).transform.parent;
                                SceneController.Get().SetInteractiveFieldByID(8207, false);
                                // ID 8205 is the one InteractWaiter checks with
                                // JudgeInteractiveByID, so this call affects that branch as well
                                // as the coffee itself.
                                SceneController.Get().SetInteractiveFieldByID(8205, false);
                                // This listener comes from a GameObject.Find path, which needs the
                                // Waiter object active. The talk-state branches reach a
                                // WaiterAnimationStateListener through
                                // GetSkeletonAnimationByID(8205) instead.
                                GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/Waiter").GetComponent<WaiterAnimationStateListener>().PickCoffee();

                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // Shared interaction pattern on trigger 8208, plus a SetMoving(false) call on
            // IOSMoveController before success. Many interaction branches below place the same
            // call right before their Success.
            case Condition.InteractKitchenConsole:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8208 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8208);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Toggles kitchen-card control for whichever character is current and rewires
            // following. Both follow targets are cleared first. The current character's
            // controlKitchenCard then flips, a globalID of 1 selecting ABI and anything else
            // selecting DD, and only when it flips to false does the other character start
            // following it. Example: globalID 1 with abi.controlKitchenCard false sets it true and
            // nobody follows; a second run sets it false and dd follows abi.ani.
            case Condition.KichenConsoleStart:
                {
                    ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                    DD_Character08 dd = SceneController.Get().GetCharacterByID(2) as DD_Character08;
                    // Clearing both targets before the toggle ensures that no follow link survives
                    // once control switches on, whichever character held it before.
                    abi.follow.SetTarget(null);
                    dd.follow.SetTarget(null);
                    // The choice goes by the current character's animation globalID, not by
                    // GetCharacterByID, so it follows whichever character the SceneController
                    // treats as current.
                    if (SceneController.Get().curCharacter.ani.globalID == 1)
                    {
                        abi.controlKitchenCard = !abi.controlKitchenCard;
                        if (!abi.controlKitchenCard)
                        {
                            dd.follow.SetTarget(abi.ani);
                        }
                    }
                    else
                    {
                        // Only the selected character's flag flips; the other character's
                        // controlKitchenCard keeps its previous value.
                        dd.controlKitchenCard = !dd.controlKitchenCard;
                        if (!dd.controlKitchenCard)
                        {
                            abi.follow.SetTarget(dd.ani);
                        }
                    }
                    conditionSatisfy = true;
                }
                break;
            // Read-only view of the flag KichenConsoleStart toggles for character 1.
            case Condition.CheckABIControlKitchenCard:
                {
                    ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                    conditionSatisfy = abi.controlKitchenCard;
                }
                break;
            // Read-only view of the same flag for character 2.
            case Condition.CheckDDControlKitchenCard:
                {
                    DD_Character08 dd = SceneController.Get().GetCharacterByID(2) as DD_Character08;
                    conditionSatisfy = dd.controlKitchenCard;
                }
                break;
            // Shared interaction pattern on trigger 8209, with SetMoving(false) before success.
            case Condition.EnterElectricityRoom:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8209 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8209);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Adds a grounded test on character 1 to the E test. That test applies to character 1
            // whichever ID is connected: with only ID 2 in trigger 8212 and character 1 airborne,
            // the branch still fails.
            case Condition.ElectricityRoomSwithOff:
                {
                    if (InputController.Get().Ebutton && SceneController.Get().GetCharacterByID(1).isGrounded)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8212 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8212);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Trigger 8213 accepts only ID 1, unlike the neighbouring room interactions that
            // accept either ID.
            case Condition.ElectricityRoomPowerOff:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8213 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8213);
                            if (trigger && trigger.GetConnetObjectByID(1))
                            {
                                IOSMoveController.Get().SetMoving(false);
                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // Shared interaction pattern on trigger 8214, with SetMoving(false). The power
            // machine's state checks below read the listener registered under this same ID.
            case Condition.InteractPowerMachineLeft:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8214 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8214);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // The right machine has its own trigger 8215, but both state checks read leftState and
            // rightState from the listener on skeleton 8214.
            case Condition.InteractPowerMachineRight:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8215 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8215);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Reads leftState and rightState on the PowerMachineAnimationStateListener of skeleton
            // 8214 and succeeds when at least one of them is false. Example: left true and right
            // false gives Success here, while CheckPowerMachineOff, which needs both false, fails.
            case Condition.CheckPowerMachineInterrupt:
                {
                    PowerMachineAnimationStateListener machine = SceneController.Get().GetSkeletonAnimationByID(8214).GetComponent<PowerMachineAnimationStateListener>();
                    conditionSatisfy = !machine.leftState || !machine.rightState;
                }
                break;
            // Contact-only branch on trigger 8219. On success it passes false to SetTriggerByID
            // for that ID, then writes and saves SavePoint 5.
            case Condition.JumpOffTheCliff:
                {
                    Trigger trigger = SceneController.Get().GetTriggerByID(8219);
                    if (trigger)
                    {
                        if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                        {
                            SceneController.Get().SetTriggerByID(8219, false);
                            PlayerPrefs.SetInt("SavePoint", 5);
                            PlayerPrefs.Save();
                            conditionSatisfy = true;
                        }
                    }
                }
                break;
            // Moves the follow target to the Jamie-BlockRoofPoint position found in the scene and
            // sets Idle. Unlike StartInit, it leaves the follow flag at whatever value it had.
            case Condition.InitGarden:
                {
                    JamieFollowController jamieFollow = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollow.JamieTarget.position = GameObject.Find("Scene/Puzzles/Puzzle-4/Points/Jamie-BlockRoofPoint").transform.position;
                    jamieFollow.m_CurState = JamieFollowController.State.Idle;
                    conditionSatisfy = true;
                }
                break;
            // Shared interaction pattern on trigger 8301, with SetMoving(false) before success.
            case Condition.EnterMaglevBlock:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8301 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8301);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Same pattern on trigger 8302.
            case Condition.EnterMaglevBlockRoom1:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8302 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8302);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Same pattern on trigger 8303.
            case Condition.EnterMaglevBlockRoom2:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8303 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8303);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Same pattern on trigger 8304.
            case Condition.InteractElevatorInBlock:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8304 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8304);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Shared interaction pattern on trigger 8305. After the checks pass, it passes false
            // to SetInteractiveFieldByID for the same ID before SetMoving(false).
            case Condition.JumpPlatform:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8305 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8305);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    SceneController.Get().SetInteractiveFieldByID(8305, false);
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Compares character 1's world y with the PlatformPoint's y and passes only when
            // strictly below it. Example: ABI at y 3.0 and the point at 3.5 gives Success; equal
            // heights give Failure.
            case Condition.CheckABIJumpPlatform:
                {
                    ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                    Transform point = GameObject.Find("Scene/Puzzles/Puzzle-4/Points/PlatformPoint").transform;
                    conditionSatisfy = abi.transform.position.y < point.position.y;
                }
                break;
            // The same strict height test for character 2, against the same PlatformPoint.
            case Condition.CheckDDJumpPlatfrom:
                {
                    DD_Character08 dd = SceneController.Get().GetCharacterByID(2) as DD_Character08;
                    Transform point = GameObject.Find("Scene/Puzzles/Puzzle-4/Points/PlatformPoint").transform;
                    conditionSatisfy = dd.transform.position.y < point.position.y;
                }
                break;
            // Shared interaction pattern on trigger 8306 that also stops the main camera's
            // vertical following by setting followY to false. ClimbStage1 is the branch here that
            // sets followY back to true.
            case Condition.EnterPark:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8306 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8306);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    CameraController camera = Camera.main.GetComponent<CameraController>();
                                    camera.followY = false;
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Shared interaction pattern on trigger 8307, with SetMoving(false).
            case Condition.InteractSwing:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8307 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8307);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Same steps as StartInit with a different fixed target position, including turning
            // following on.
            case Condition.LoadSlopeInit:
                {
                    JamieFollowController jamieFollow = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollow.JamieTarget.position = new Vector3(233.5335f, -92.08656f, -0.15f);
                    jamieFollow.follow = true;
                    jamieFollow.m_CurState = JamieFollowController.State.Idle;
                    conditionSatisfy = true;
                }
                break;

            // Shared interaction pattern on trigger 8106, with SetMoving(false).
            case Condition.InteractHeadsetBoy:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8106 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8106);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Succeeds unconditionally with no side effects, so the node only lets the tree move
            // on. The other plain talk branches below (white boy, black girl, asia boy, Zacker,
            // mop bot, receptionist) behave the same way.
            case Condition.CharacterTalkHeadsetBoy:
                {
                    conditionSatisfy = true;
                }
                break;
            case Condition.HeadsetBoyTalkCharacter:
                {
                    conditionSatisfy = true;
                }
                break;

            // Shared interaction pattern on trigger 8107, the ID whose listener the three
            // little-girl branches below drive.
            case Condition.InteractLittleGirl:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8107 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8107);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Calls RoleTalkToGirl on the listener of skeleton 8107 and succeeds in the same call.
            // The task does not wait for whatever that call starts, because it returns before the
            // next tick.
            case Condition.RoleTalkToGirl:
                {
                    LittleGirlConsoleAnimationStateListener littleGirl = SceneController.Get().GetSkeletonAnimationByID(8107).GetComponent<LittleGirlConsoleAnimationStateListener>();
                    littleGirl.RoleTalkToGirl();
                    conditionSatisfy = true;
                }
                break;
            // Same listener with GirlTalkToRole, also succeeding immediately.
            case Condition.GirlTalkToRole:
                {
                    LittleGirlConsoleAnimationStateListener littleGirl = SceneController.Get().GetSkeletonAnimationByID(8107).GetComponent<LittleGirlConsoleAnimationStateListener>();
                    littleGirl.GirlTalkToRole();
                    conditionSatisfy = true;
                }
                break;
            // Passes 100 to SetIdleLoopCount on the same listener and succeeds.
            case Condition.LittleGirlStay:
                {
                    LittleGirlConsoleAnimationStateListener littleGirl = SceneController.Get().GetSkeletonAnimationByID(8107).GetComponent<LittleGirlConsoleAnimationStateListener>();
                    littleGirl.SetIdleLoopCount(100);
                    conditionSatisfy = true;
                }
                break;

            // Shared interaction pattern on trigger 8108, with SetMoving(false).
            case Condition.InteractWhiteBoy:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8108 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8108);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            case Condition.WhiteBoyTalkToRole:
                {
                    conditionSatisfy = true;
                }
                break;
            case Condition.RoleTalkToWhiteBoy:
                {
                    conditionSatisfy = true;
                }
                break;

            // Shared interaction pattern on trigger 8101, the ID whose listener
            // NewsstandPlayAnimation drives.
            case Condition.InteractNewsstand:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8101 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8101);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Each run calls PlayNextAnimation once, so running this node repeatedly advances the
            // newsstand listener one step per run.
            case Condition.NewsstandPlayAnimation:
                {
                    NewsstandAnimationStateListener newsstand = SceneController.Get().GetSkeletonAnimationByID(8101).GetComponent<NewsstandAnimationStateListener>();
                    newsstand.PlayNextAnimation();
                    conditionSatisfy = true;
                }
                break;
            // Shared interaction pattern on trigger 8109, with SetMoving(false).
            case Condition.InteractBlackGirl:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8109 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8109);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            case Condition.BlackGirlTalkToRole:
                {
                    conditionSatisfy = true;
                }
                break;
            case Condition.RoleTalkToBlackGirl:
                {
                    conditionSatisfy = true;
                }
                break;
            // Shared interaction pattern on trigger 8110, with SetMoving(false).
            case Condition.InteractFatWoman:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8110 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8110);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Reads hasInteracted from the listener on skeleton 8109, the ID InteractBlackGirl
            // uses for its trigger.
            case Condition.CheckInteractBlackGirl:
                {
                    BlackGirlAnimationStateListener littleGirl = SceneController.Get().GetSkeletonAnimationByID(8109).GetComponent<BlackGirlAnimationStateListener>();
                    conditionSatisfy = littleGirl.hasInteracted;
                }
                break;
            // Reads hasInteracted from the listener on skeleton 8110, the ID InteractFatWoman
            // uses.
            case Condition.CheckInteractFatWoman:
                {
                    FatWomanAnimationStateListener littleGirl = SceneController.Get().GetSkeletonAnimationByID(8110).GetComponent<FatWomanAnimationStateListener>();
                    conditionSatisfy = littleGirl.hasInteracted;
                }
                break;

            // Shared interaction pattern on trigger 8103, with SetMoving(false).
            case Condition.InteractAsiaBoy:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8103 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8103);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            case Condition.AsiaBoyTalkToRole:
                {
                    conditionSatisfy = true;
                }
                break;
            case Condition.RoleTalkToAsiaBoy:
                {
                    conditionSatisfy = true;
                }
                break;
            // Stops following and parents the follow controller's object under the Elevator.
            // SetParent keeps the current world position by default, and from then on the object
            // moves with the elevator's transform.
            case Condition.ElevatorJamieInit:
                {
                    JamieFollowController jamieFollow = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                    jamieFollow.StopFollow();
                    jamieFollow.transform.SetParent(GameObject.Find("Scene/Puzzles/Puzzle-2/Interactions/Elevator").transform);
                    conditionSatisfy = true;
                }
                break;
            // Shared interaction pattern on trigger 8220. On success both the black boy (8220) and
            // blonde girl (8221) listeners get ChangeIdle, and InteractBlondeGril makes the same
            // pair of calls, so the two react together whichever one is addressed.
            case Condition.InteractBlackBoy:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8220 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8220);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    SceneController.Get().GetSkeletonAnimationByID(8220).GetComponent<BlackBoyAnimationStateListener>().ChangeIdle();
                                    SceneController.Get().GetSkeletonAnimationByID(8221).GetComponent<BlondeGirlAnimationStateListener>().ChangeIdle();
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Calls BoyTalkToRole on listener 8220 and succeeds in the same call.
            case Condition.BlackBoyTalkToRole:
                {
                    BlackBoyAnimationStateListener girl = SceneController.Get().GetSkeletonAnimationByID(8220).GetComponent<BlackBoyAnimationStateListener>();
                    girl.BoyTalkToRole();
                    conditionSatisfy = true;
                }
                break;
            // Calls RoleTalkToBoy on the same listener and succeeds in the same call.
            case Condition.RoleTalkToBlackBoy:
                {
                    BlackBoyAnimationStateListener girl = SceneController.Get().GetSkeletonAnimationByID(8220).GetComponent<BlackBoyAnimationStateListener>();
                    girl.RoleTalkToBoy();
                    conditionSatisfy = true;
                }
                break;
            // Mirror of InteractBlackBoy on trigger 8221, calling ChangeIdle on both listeners in
            // the same order.
            case Condition.InteractBlondeGril:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8221 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8221);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    SceneController.Get().GetSkeletonAnimationByID(8220).GetComponent<BlackBoyAnimationStateListener>().ChangeIdle();
                                    SceneController.Get().GetSkeletonAnimationByID(8221).GetComponent<BlondeGirlAnimationStateListener>().ChangeIdle();
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // The BlondeGirlAnimationStateListener exposes BoyTalkToRole and RoleTalkToBoy; this
            // branch and the next call them on listener 8221.
            case Condition.BlondeGirlTalkToRole:
                {
                    BlondeGirlAnimationStateListener girl = SceneController.Get().GetSkeletonAnimationByID(8221).GetComponent<BlondeGirlAnimationStateListener>();
                    girl.BoyTalkToRole();
                    conditionSatisfy = true;
                }
                break;
            case Condition.RoleTalkToBlondeGirl:
                {
                    BlondeGirlAnimationStateListener girl = SceneController.Get().GetSkeletonAnimationByID(8221).GetComponent<BlondeGirlAnimationStateListener>();
                    girl.RoleTalkToBoy();
                    conditionSatisfy = true;
                }
                break;
            // Only ID 1 counts for trigger 8222. On success the Zacker listener's lockState is set
            // to true before ChangeIdle. UnLockZackerState is the branch that sets it back to
            // false, so a tree that runs this one needs that branch afterwards to lift the lock.
            case Condition.InteractZacker:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8222 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8222);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1))
                                {
                                    ZackerAnimationStateListener zacker = SceneController.Get().GetSkeletonAnimationByID(8222).GetComponent<ZackerAnimationStateListener>();
                                    // The lock is set before ChangeIdle, so the idle change
                                    // already runs with the locked flag in place.
                                    zacker.lockState = true;
                                    zacker.ChangeIdle();
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Clears the lock InteractZacker set and succeeds; it does no check of its own.
            case Condition.UnLockZackerState:
                {
                    ZackerAnimationStateListener zacker = SceneController.Get().GetSkeletonAnimationByID(8222).GetComponent<ZackerAnimationStateListener>();
                    zacker.lockState = false;
                    conditionSatisfy = true;
                }
                break;
            case Condition.ZackerTalkToRole:
                {
                    conditionSatisfy = true;
                }
                break;
            case Condition.RoleTalkToZacker:
                {
                    conditionSatisfy = true;
                }
                break;
            // Reads isAngry from the Zacker listener, with no input involved.
            case Condition.CheckZackerAngry:
                {
                    ZackerAnimationStateListener zacker = SceneController.Get().GetSkeletonAnimationByID(8222).GetComponent<ZackerAnimationStateListener>();
                    conditionSatisfy = zacker.isAngry;
                }
                break;
            // Succeeds only when leftState and rightState are both false. Example: both false
            // gives Success; either one true gives Failure.
            case Condition.CheckPowerMachineOff:
                {
                    PowerMachineAnimationStateListener machine = SceneController.Get().GetSkeletonAnimationByID(8214).GetComponent<PowerMachineAnimationStateListener>();
                    bool powerMachineOff = !machine.leftState && !machine.rightState;
                    conditionSatisfy = powerMachineOff;
                }
                break;
            // Shared interaction pattern on trigger 8308. SetMoving(false) runs first, then
            // lockState is set to true and ChangeIdle is called on the mopping bot listener, the
            // same lock-then-idle order InteractZacker uses.
            case Condition.InteractMoppingBot:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8308 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8308);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    MoppingBotAnimationStateListener moppingBot = SceneController.Get().GetSkeletonAnimationByID(8308).GetComponent<MoppingBotAnimationStateListener>();
                                    moppingBot.lockState = true;
                                    moppingBot.ChangeIdle();
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Reads hasPressed. The break sits inside the braces, which C# accepts because it
            // still ends the case section.
            case Condition.CheckMoppingBotPressed:
                {
                    MoppingBotAnimationStateListener moppingBot = SceneController.Get().GetSkeletonAnimationByID(8308).GetComponent<MoppingBotAnimationStateListener>();
                    conditionSatisfy = moppingBot.hasPressed;
                    break;
                }
            // Reads hasMop from the same mopping bot listener, with the break again inside the
            // braces.
            case Condition.CheckMoppingBotHasMop:
                {
                    MoppingBotAnimationStateListener moppingBot = SceneController.Get().GetSkeletonAnimationByID(8308).GetComponent<MoppingBotAnimationStateListener>();
                    conditionSatisfy = moppingBot.hasMop;
                    break;
                }
            case Condition.MopBotTalkToRole:
                {
                    conditionSatisfy = true;
                }
                break;
            case Condition.RoleTalkToMopBot:
                {
                    conditionSatisfy = true;
                }
                break;
            // Requires E pressed. Trigger 8313 is tried before 8315, each needing interactivity,
            // presence and a connection to ID 1, and the winning ID is stored in
            // abi.electricBoxCircuit. Example: with both connected, 8313 is stored.
            case Condition.InteractElectricBoxCircuit:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8313 }) && SceneController.Get().GetTriggerByID(8313) && SceneController.Get().GetTriggerByID(8313).GetConnetObjectByID(1))
                        {
                            IOSMoveController.Get().SetMoving(false);
                            ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                            abi.electricBoxCircuit = 8313;
                            conditionSatisfy = true;
                        }
                        else if (SceneController.Get().JudgeInteractiveByID(new int[] { 8315 }) && SceneController.Get().GetTriggerByID(8315) && SceneController.Get().GetTriggerByID(8315).GetConnetObjectByID(1))
                        {
                            IOSMoveController.Get().SetMoving(false);
                            ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                            abi.electricBoxCircuit = 8315;
                            conditionSatisfy = true;
                        }
                    }
                }
                break;
            // Calls SwitchCuit on the electric box listener of skeleton 8316 and succeeds
            // immediately. SwitchElectricBoxCircuitComplete and CheckElectricBoxLinked use the
            // same listener.
            case Condition.SwitchElectricBoxCircuit:
                {
                    ElectricBoxAnimationStateListener electricBox = SceneController.Get().GetSkeletonAnimationByID(8316).GetComponent<ElectricBoxAnimationStateListener>();
                    electricBox.SwitchCuit();
                    conditionSatisfy = true;
                }
                break;
            // Calls SwitchCuitComplete on the same listener and succeeds in the same call.
            case Condition.SwitchElectricBoxCircuitComplete:
                {
                    ElectricBoxAnimationStateListener electricBox = SceneController.Get().GetSkeletonAnimationByID(8316).GetComponent<ElectricBoxAnimationStateListener>();
                    electricBox.SwitchCuitComplete();
                    conditionSatisfy = true;
                }
                break;
            // Passes through the listener's CheckLinked result, so this is the one read-only
            // branch of the three.
            case Condition.CheckElectricBoxLinked:
                {
                    ElectricBoxAnimationStateListener electricBox = SceneController.Get().GetSkeletonAnimationByID(8316).GetComponent<ElectricBoxAnimationStateListener>();
                    conditionSatisfy = electricBox.CheckLinked();
                }
                break;
            // Shared interaction pattern on trigger 8316, the same ID under which the electric box
            // listener is registered.
            case Condition.OpenElectricBox:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8316 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8316);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Shared interaction pattern on trigger 8312. SwitchElectricBox drives the listener
            // under that same ID.
            case Condition.InteractSwitchElectricBox:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8312 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8312);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Calls Switch on the listener of skeleton 8312 and succeeds in the same call.
            case Condition.SwitchElectricBox:
                {
                    ElectricBoxSwitchAnimationStateListener electricBoxSwitch = SceneController.Get().GetSkeletonAnimationByID(8312).GetComponent<ElectricBoxSwitchAnimationStateListener>();
                    electricBoxSwitch.Switch();
                    conditionSatisfy = true;
                }
                break;
            // Shared interaction pattern on trigger 8321, with SetMoving(false) before success.
            case Condition.InteractReceptionist:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8321 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8321);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    ReceptionistListener receptionist = SceneController.Get().GetSkeletonAnimationByID(8321).GetComponent<ReceptionistListener>();
									IOSMoveController.Get().SetMoving(false);
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            case Condition.ReceptionistTalkToRole:
                {
                    conditionSatisfy = true;
                }
                break;
            case Condition.RoleTalkToReceptionist:
                {
                    conditionSatisfy = true;
                }
                break;
            // Requires E pressed with trigger 8322 connected to ID 2 only. On success the main
            // camera targets character 2's Offset child, turns on vertical following and stores
            // the current vertical gap as offsetY, so the view keeps its present height relative
            // to the target when following starts.
            case Condition.ClimbStage1:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8322 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8322);
                            if (trigger && trigger.GetConnetObjectByID(2))
                            {
                                DD_Character08 dd = SceneController.Get().GetCharacterByID(2) as DD_Character08;
                                CameraController camera = Camera.main.GetComponent<CameraController>();
                                Transform target = dd.transform.Find("Offset");
                                camera.SetTarget(target);
                                camera.followY = true;
                                // The gap is taken from the camera's current position. Example:
                                // camera y 10 and Offset y 4 give offsetY 6.
                                camera.offsetY = Camera.main.transform.position.y - target.position.y;
                                camera.followEnable = true;
                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // ClimbStage2 through ClimbStage6 check triggers 8323 to 8327, each requiring E and a
            // connection to ID 2 only.
            case Condition.ClimbStage2:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8323 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8323);
                            if (trigger && trigger.GetConnetObjectByID(2))
                            {
                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // Plain stage check on trigger 8324 with no side effects.
            case Condition.ClimbStage3:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8324 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8324);
                            if (trigger && trigger.GetConnetObjectByID(2))
                            {
                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // Stage check on trigger 8325 that also calls PauseFloat on the Stage4 object's
            // AniBlockStageFloat.
            case Condition.ClimbStage4:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8325 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8325);
                            if (trigger && trigger.GetConnetObjectByID(2))
                            {
                                AniBlockStageFloat lastStage = GameObject.Find("Scene/Puzzles/Puzzle-4/Interactions/Stage/Stage4").GetComponent<AniBlockStageFloat>();
                                lastStage.PauseFloat();
                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // Stage check on trigger 8326 that pauses the same Stage4 float again and reparents
            // character 2 under the Instances object, keeping its world position.
            case Condition.ClimbStage5:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8326 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8326);
                            if (trigger && trigger.GetConnetObjectByID(2))
                            {
                                AniBlockStageFloat lastStage = GameObject.Find("Scene/Puzzles/Puzzle-4/Interactions/Stage/Stage4").GetComponent<AniBlockStageFloat>();
                                lastStage.PauseFloat();
                                DD_Character08 dd = SceneController.Get().GetCharacterByID(2) as DD_Character08;
                                dd.transform.SetParent(GameObject.Find("Instances").transform);
                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // Final stage check on trigger 8327, with no side effects.
            case Condition.ClimbStage6:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8327 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8327);
                            if (trigger && trigger.GetConnetObjectByID(2))
                            {
                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // Button check on trigger 8328 that only accepts a connection to ID 1.
            case Condition.TransmitSwitch:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8328 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8328);
                            if (trigger && trigger.GetConnetObjectByID(1))
                            {
                                conditionSatisfy = true;
                            }
                        }
                    }
                }
                break;
            // Reads isOnHead on character 1, with no input involved.
            case Condition.CheckABIOnHead:
                {
                    ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                    conditionSatisfy = abi.isOnHead;
                }
                break;
            // Contact-only dialog trigger with no button. The condition amounts to trigger present
            // and connected to 1 or 2, and it makes up to four GetTriggerByID calls. On success it
            // passes false to SetTriggerByID(8003). The TriggerDialog branches and
            // TriggerTruckGoAway below repeat this shape with their own IDs.
            case Condition.TriggerDialogBridge:
                {
                    if ((SceneController.Get().GetTriggerByID(8003) && SceneController.Get().GetTriggerByID(8003).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8003) && SceneController.Get().GetTriggerByID(8003).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8003, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Same contact-and-disable shape on trigger 8111.
            case Condition.TriggerDialogSlope:
                {
                    if ((SceneController.Get().GetTriggerByID(8111) && SceneController.Get().GetTriggerByID(8111).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8111) && SceneController.Get().GetTriggerByID(8111).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8111, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Reads iceCreamThaw on character 1.
            case Condition.CheckIceCreamThaw:
                {
                    ABI_Character08 abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
                    conditionSatisfy = abi.iceCreamThaw;
                }
                break;
            // Same contact test on 8223, but with no SetTriggerByID call, so nothing here changes
            // the trigger and the branch keeps succeeding on every evaluation while the connection
            // lasts.
            case Condition.TriggerBackByTruck:
                {
                    if ((SceneController.Get().GetTriggerByID(8223) && SceneController.Get().GetTriggerByID(8223).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8223) && SceneController.Get().GetTriggerByID(8223).GetConnetObjectByID(2)))
                    {
                        conditionSatisfy = true;
                    }
                }
                break;
            // Shared interaction pattern on trigger 8224, without a SetMoving call.
            case Condition.InteractChef:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8224 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8224);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Shared interaction pattern on trigger 8225, also without SetMoving.
            case Condition.InteractVandriver:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8225 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8225);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Contact test on 8226 that passes false to SetTriggerByID and then calls
            // SetMoving(false).
            case Condition.TriggerTruckGoAway:
                {
                    if ((SceneController.Get().GetTriggerByID(8226) && SceneController.Get().GetTriggerByID(8226).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8226) && SceneController.Get().GetTriggerByID(8226).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8226, false);
                        IOSMoveController.Get().SetMoving(false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-and-disable on trigger 8227.
            case Condition.TriggerDialogOnStreet:
                {
                    if ((SceneController.Get().GetTriggerByID(8227) && SceneController.Get().GetTriggerByID(8227).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8227) && SceneController.Get().GetTriggerByID(8227).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8227, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-and-disable on trigger 8230 that also turns following on for the controller
            // of skeleton 20, before the trigger is disabled.
            case Condition.TriggerDialogNPC1:
                {
                    if ((SceneController.Get().GetTriggerByID(8230) && SceneController.Get().GetTriggerByID(8230).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8230) && SceneController.Get().GetTriggerByID(8230).GetConnetObjectByID(2)))
                    {
                        JamieFollowController jamieFollow = SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
                        jamieFollow.follow = true;
                        SceneController.Get().SetTriggerByID(8230, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // The NPC numbers and trigger IDs do not run in the same order (NPC2 uses 8233, NPC3
            // uses 8228), so edits should go by ID, not by position in this list.
            case Condition.TriggerDialogNPC2:
                {
                    if ((SceneController.Get().GetTriggerByID(8233) && SceneController.Get().GetTriggerByID(8233).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8233) && SceneController.Get().GetTriggerByID(8233).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8233, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-and-disable on trigger 8228.
            case Condition.TriggerDialogNPC3:
                {
                    if ((SceneController.Get().GetTriggerByID(8228) && SceneController.Get().GetTriggerByID(8228).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8228) && SceneController.Get().GetTriggerByID(8228).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8228, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-and-disable on trigger 8232.
            case Condition.TriggerDialogNPC4:
                {
                    if ((SceneController.Get().GetTriggerByID(8232) && SceneController.Get().GetTriggerByID(8232).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8232) && SceneController.Get().GetTriggerByID(8232).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8232, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-and-disable on trigger 8229.
            case Condition.TriggerDialogNPC5:
                {
                    if ((SceneController.Get().GetTriggerByID(8229) && SceneController.Get().GetTriggerByID(8229).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8229) && SceneController.Get().GetTriggerByID(8229).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8229, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-and-disable on trigger 8231.
            case Condition.TriggerDialogNPC6:
                {
                    if ((SceneController.Get().GetTriggerByID(8231) && SceneController.Get().GetTriggerByID(8231).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8231) && SceneController.Get().GetTriggerByID(8231).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8231, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-and-disable on trigger 8235.
            case Condition.TriggerDialogNPC7:
                {
                    if ((SceneController.Get().GetTriggerByID(8235) && SceneController.Get().GetTriggerByID(8235).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8235) && SceneController.Get().GetTriggerByID(8235).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8235, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-and-disable on trigger 8236 that also closes the InteractiveEachOtherField
            // hint, as Upstair does.
            case Condition.TriggerDialogStreetEnd:
                {
                    if ((SceneController.Get().GetTriggerByID(8236) && SceneController.Get().GetTriggerByID(8236).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8236) && SceneController.Get().GetTriggerByID(8236).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8236, false);
                        InteractiveEachOtherField eachOtherField = InteractiveEachOtherField.Get();
                        eachOtherField.CloseHint();
                        conditionSatisfy = true;
                    }
                }
                break;
            // Contact-and-disable on trigger 8234.
            case Condition.TriggerDialogJamieGoBlock:
                {
                    if ((SceneController.Get().GetTriggerByID(8234) && SceneController.Get().GetTriggerByID(8234).GetConnetObjectByID(1)) || (SceneController.Get().GetTriggerByID(8234) && SceneController.Get().GetTriggerByID(8234).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(8234, false);
                        conditionSatisfy = true;
                    }
                }
                break;
            // Shared interaction pattern on trigger 8329, without SetMoving.
            case Condition.InteractZee:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8329 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8329);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Shared interaction pattern on trigger 8399, with no side effects.
            case Condition.Test:
                {
                    if (InputController.Get().Ebutton)
                    {
                        if (SceneController.Get().JudgeInteractiveByID(new int[] { 8399 }))
                        {
                            Trigger trigger = SceneController.Get().GetTriggerByID(8399);
                            if (trigger)
                            {
                                if (trigger.GetConnetObjectByID(1) || trigger.GetConnetObjectByID(2))
                                {
                                    conditionSatisfy = true;
                                }
                            }
                        }
                    }
                }
                break;
          // Unconditional setup that ends in Success. It reparents character 1 under the Instances
          // object, keeping its world position because SetParent keeps it by default, then clears
          // isLocked, which ABIThrowAway needs to be false, and sets jumpSpeed to 15.
          case Condition.ABISeparateFormDD:
            {
              ABI_Character08 abi08 = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
              abi08.transform.SetParent(GameObject.Find("Instances").transform);
              abi08.isLocked = false;
              abi08.jumpSpeed = 15;
              conditionSatisfy = true;
            }
            break;

          // Writes SavePoint 0 and SceneID 9, loads the scene at build index 11 and clears the
          // SceneController. SceneManager.LoadScene in single mode finishes loading on a later
          // frame, so Clear still runs against the current controller before the old scene is
          // unloaded.
          case Condition.EnterNextScene:
                {
                    PlayerPrefs.SetInt("SavePoint", 0);
                    PlayerPrefs.SetInt("SceneID", 9);
                    SceneManager.LoadScene(11);
                    SceneController.Get().Clear();
                    conditionSatisfy = true;
                }
                break;
			}

			// The flag maps directly onto the task status. A branch that throws never reaches this
			// point, and every other path ends in Success or Failure within this call.
			if (conditionSatisfy) {
                return TaskStatus.Success;
			} else {
                return TaskStatus.Failure;
			}
		}
	}
}
