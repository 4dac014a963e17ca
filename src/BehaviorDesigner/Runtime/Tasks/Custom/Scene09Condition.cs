/*
 * Evaluates one scene condition each time the behavior tree runs this task, and for several values
 * also changes the scene, then returns Success or Failure. OnUpdate switches on the condition
 * field and reads shared state through singletons: SceneController for characters, triggers and
 * skeletons, InputController for the E and T buttons and the vertical axis, plus the main camera
 * and PlayerPrefs. Character 1 is cast to the ABI classes and character 2 to the DD classes.
 * Several cases write pickUpItemTriggerID or flags on those characters that later cases read back,
 * so pick-up has to run before the matching put-down or throw.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using System;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
	[TaskCategory("Custom")]
	[TaskDescription("whethe fit to condition in Scene06")]
	public class Scene09Condition : Action
	{
		/// <summary>
		/// Set per task instance; it picks the single branch of OnUpdate that runs each time this
		/// task is reached.
		/// </summary>
		public Condition condition;

		/// <summary>
		/// Only some values have a case in OnUpdate. The others, such as DDPickUp, DDThrowAway or
		/// ABIPutDown3, match nothing and the task returns Failure. ABIPickUp3 has an empty case
		/// and fails the same way.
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
			SleighTrigger,
			SleighInit,
			InitRoom,
			DDSit,

			InteractGasBot,
			CheckGasBotStand,
			CheckDDSitByFire,
			CheckFired,
			InteractBonFire,
			FireStoke,

			DDProtectABI,
			ABIRescueJamie,
			GoBackRescueJamie,
			PrepareJamiePushDD,

			RemindFire,
			CheckRemindFire,

			ABIPickUpCup,

			TriggerDialogSnow,
			TriggerFindJamie,
			TriggerDialogSnowField,
			TriggerDialogGasStation,
			TriggerDialogCleaningBot,
			InteractCleaningBot,
			CondoleDD,

			JamieFollow,
			TriggerJamieBackSeekDD,
			EnterRoomInit,
			EnterNextScene,
			ActionJamieCanFollow

		}

		/// <summary>
		/// All work is done synchronously and the task never returns Running. An action case such
		/// as InitRoom finishes in one call, and a check case is evaluated again each time the tree
		/// reaches this task.
		/// </summary>
		public override TaskStatus OnUpdate()
		{
			// Stays false unless a case sets it, and a false value becomes Failure at the end.
			bool res = false;
			switch (condition) {
			case Condition.OnTheLadder:
				res = SceneController.Get ().GetCharacterByID (1).WhetherClimbLadder ();
				break;
			case Condition.OnTheUpField:
				// Only while vertical input is positive. The three trigger checks are separate
				// ifs, not else-ifs, so each match overwrites curInteractive. With character 1 in
				// triggers 11 and 15 at once, curInteractive ends as the Ladder2 object.
				if (InputController.Get ().y > 0) {
					if (SceneController.Get ().GetTriggerByID (11) && SceneController.Get ().GetTriggerByID (11).GetConnetObjectByID (1)) {
						// GameObject.Find returns null when no object has this path, which would
						// leave curInteractive null while res is still set to true.
						SceneController.Get ().GetCharacterByID (1).curInteractive = GameObject.Find ("StaticObject/Section-1/Points/Ladder0");
						res = true;
					}
					if (SceneController.Get ().GetTriggerByID (13) && SceneController.Get ().GetTriggerByID (13).GetConnetObjectByID (1)) {
						SceneController.Get ().GetCharacterByID (1).curInteractive = GameObject.Find ("StaticObject/Section-1/Points/Ladder1");
						res = true;
					}
					if (SceneController.Get ().GetTriggerByID (15) && SceneController.Get ().GetTriggerByID (15).GetConnetObjectByID (1)) {
						SceneController.Get ().GetCharacterByID (1).curInteractive = GameObject.Find ("StaticObject/Section-7/Points/Ladder2");
						res = true;
					}
				}
				break;
			case Condition.OnTheDownField:
				// Mirrors OnTheUpField for downward input, using triggers 12, 14 and 16 against
				// the same three ladder objects. Again the last matching trigger decides
				// curInteractive.
				if (InputController.Get ().y < 0) {
					if (SceneController.Get ().GetTriggerByID (12) && SceneController.Get ().GetTriggerByID (12).GetConnetObjectByID (1)) {
						SceneController.Get ().GetCharacterByID (1).curInteractive = GameObject.Find ("StaticObject/Section-1/Points/Ladder0");
						res = true;
					}
					if (SceneController.Get ().GetTriggerByID (14) && SceneController.Get ().GetTriggerByID (14).GetConnetObjectByID (1)) {
						SceneController.Get ().GetCharacterByID (1).curInteractive = GameObject.Find ("StaticObject/Section-1/Points/Ladder1");
						res = true;
					}
					if (SceneController.Get ().GetTriggerByID (16) && SceneController.Get ().GetTriggerByID (16).GetConnetObjectByID (1)) {
						SceneController.Get ().GetCharacterByID (1).curInteractive = GameObject.Find ("StaticObject/Section-7/Points/Ladder2");
						res = true;
					}
				}
				break;
			case Condition.ClimbLadder:
				// Any nonzero vertical input counts, up or down. A controllable character already
				// on a ladder passes without a trigger; otherwise one of triggers 11 to 16 must
				// report character 1. Unlike the Up and Down fields, this case leaves
				// curInteractive untouched.
				if (InputController.Get ().y != 0) {
					Character c = SceneController.Get ().GetCharacterByID (1);
					if (c.canControl) {
						if (c.WhetherClimbLadder ()) {	//已经爬在梯子上了
							res = true;
						} else if (SceneController.Get ().GetTriggerByID (11) && SceneController.Get ().GetTriggerByID (11).GetConnetObjectByID (1) ||
							SceneController.Get ().GetTriggerByID (12) && SceneController.Get ().GetTriggerByID (12).GetConnetObjectByID (1) ||
							SceneController.Get ().GetTriggerByID (13) && SceneController.Get ().GetTriggerByID (13).GetConnetObjectByID (1) ||
							SceneController.Get ().GetTriggerByID (14) && SceneController.Get ().GetTriggerByID (14).GetConnetObjectByID (1) ||
							SceneController.Get ().GetTriggerByID (15) && SceneController.Get ().GetTriggerByID (15).GetConnetObjectByID (1) ||
							SceneController.Get ().GetTriggerByID (16) && SceneController.Get ().GetTriggerByID (16).GetConnetObjectByID (1)) {	//在触发器中
							res = true;
						}
					}
				}
				break;
			case Condition.DDHoldTinyObject:
				// Plain reads of the holdTinyObject flag, on character 2 here and on character 1
				// in the next case.
				res = SceneController.Get ().GetCharacterByID (2).holdTinyObject;
				break;
			case Condition.ABIHoldTinyObject:
				res = SceneController.Get ().GetCharacterByID (1).holdTinyObject;
				break;
			case Condition.ABIPickUp:
				// The else-if chain fixes the priority: with character 1 inside both 9102 and
				// 9104, 9102 is recorded. 9103 is taken only when its parent Rigidbody uses
				// gravity; ABIPickUpCup handles the no-gravity state of the same trigger, so the
				// two cases never both succeed. Unlike ABIRescueJamie, this case does not require
				// empty hands.
				if (InputController.Get ().Ebutton) {
					ABI_Character09 abi = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
					if (abi && abi.canControl && abi.isGrounded) {
						if (SceneController.Get ().JudgeInteractiveByID (9102) && SceneController.Get ().GetTriggerByID (9102) && SceneController.Get ().GetTriggerByID (9102).GetConnetObjectByID (1)) {
							// The stored ID is what ABIThrowAway checks later.
							abi.pickUpItemTriggerID = 9102;
							res = true;
						} else if (SceneController.Get ().JudgeInteractiveByID (9103) && SceneController.Get ().GetTriggerByID (9103) && SceneController.Get ().GetTriggerByID (9103).GetConnetObjectByID (1) && SceneController.Get ().GetTriggerByID (9103).transform.parent.GetComponent<Rigidbody> ().useGravity) {
							abi.pickUpItemTriggerID = 9103;
							res = true;
						} else if (SceneController.Get ().JudgeInteractiveByID (9104) && SceneController.Get ().GetTriggerByID (9104) && SceneController.Get ().GetTriggerByID (9104).GetConnetObjectByID (1)) {
							abi.pickUpItemTriggerID = 9104;
							res = true;
						} else if (SceneController.Get ().JudgeInteractiveByID (9105) && SceneController.Get ().GetTriggerByID (9105) && SceneController.Get ().GetTriggerByID (9105).GetConnetObjectByID (1)) {
							abi.pickUpItemTriggerID = 9105;
							res = true;
						} else if (SceneController.Get ().JudgeInteractiveByID (9106) && SceneController.Get ().GetTriggerByID (9106) && SceneController.Get ().GetTriggerByID (9106).GetConnetObjectByID (1)) {
							abi.pickUpItemTriggerID = 9106;
							res = true;
						}
					}
				}
				break;
			case Condition.ABIPutDown:
				// Succeeds only when the held item came from trigger 7302. The cast targets
				// ABI_Character07, so res stays false when character 1 is not that type.
				if (InputController.Get ().Tbutton) {
					ABI_Character07 abi = SceneController.Get ().GetCharacterByID (1) as ABI_Character07;
					if (abi && abi.canControl && abi.isGrounded && abi.holdTinyObject && abi.pickUpItemTriggerID == 7302) {
						res = true;
					}
				}
				break;
			case Condition.ABIThrowAway:
				if (InputController.Get ().Tbutton) {
					ABI_Character09 abi = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
					if (abi && abi.canControl && abi.isGrounded && abi.holdTinyObject) {
						// Only items taken through ABIPickUp (9102 to 9106) can be thrown. An item
						// recorded as 9111 by InitRoom or ABIRescueJamie is excluded.
						if (abi.pickUpItemTriggerID == 9102 || abi.pickUpItemTriggerID == 9103 || abi.pickUpItemTriggerID == 9104 || abi.pickUpItemTriggerID == 9105 || abi.pickUpItemTriggerID == 9106) {
							res = true;
						}
					}
				}
				break;
			case Condition.ABIPickUp3:
				break;
			case Condition.ABIPutDown2:
				if (InputController.Get ().Tbutton) {
					ABI_Character07 abi = SceneController.Get ().GetCharacterByID (1) as ABI_Character07;
					if (abi != null && abi.canControl && abi.isGrounded && abi.holdTinyObject) {
						// Item 7102 can always be put down; item 7106 only when CheckOnCliffEdge
						// and CheckOnConsole both return false.
						if (abi.pickUpItemTriggerID == 7102 || (abi.pickUpItemTriggerID == 7106 && !abi.CheckOnCliffEdge () && !abi.CheckOnConsole ())) {
							res = true;
						}
					}
				}
				break;
			case Condition.DDPickUp3:
				if (InputController.Get ().Ebutton) {
					DD_Character07 dd = SceneController.Get ().GetCharacterByID (2) as DD_Character07;
					// Requires empty hands and checks connected object 2. The first matching
					// trigger, in the order 7102, 7201, 7202, is stored.
					if (dd && dd.canControl && dd.isGrounded && !dd.holdTinyObject) {
						if (SceneController.Get ().JudgeInteractiveByID (7102) && SceneController.Get ().GetTriggerByID (7102) && SceneController.Get ().GetTriggerByID (7102).GetConnetObjectByID (2)) {
							dd.pickUpItemTriggerID = 7102;
							res = true;
						} else if (SceneController.Get ().JudgeInteractiveByID (7201) && SceneController.Get ().GetTriggerByID (7201) && SceneController.Get ().GetTriggerByID (7201).GetConnetObjectByID (2)) {
							dd.pickUpItemTriggerID = 7201;
							res = true;
						} else if (SceneController.Get ().JudgeInteractiveByID (7202) && SceneController.Get ().GetTriggerByID (7202) && SceneController.Get ().GetTriggerByID (7202).GetConnetObjectByID (2)) {
							dd.pickUpItemTriggerID = 7202;
							res = true;
						}
					}
				}
				break;
			case Condition.DDPutDown2:
				if (InputController.Get ().Tbutton) {
					DD_Character07 dd = SceneController.Get ().GetCharacterByID (2) as DD_Character07;
					if (dd && dd.canControl && dd.isGrounded && dd.holdTinyObject) {
						// Example: holding 7201 while CheckBuildBridge returns true gives false.
						// Holding 7102 gives true whatever CheckBuildBridge returns.
						if (dd.pickUpItemTriggerID == 7102 || ((dd.pickUpItemTriggerID == 7201 || dd.pickUpItemTriggerID == 7202) && !dd.CheckBuildBridge ())) {
							res = true;
						}
					}
				}
				break;
			case Condition.SleighTrigger:
				// Fires when trigger 9101 reports character 2, then deactivates that trigger's
				// GameObject.
				if (SceneController.Get ().GetTriggerByID (9101) && SceneController.Get ().GetTriggerByID (9101).GetConnetObjectByID (2)) {
					SceneController.Get ().GetTriggerByID (9101).gameObject.SetActive (false);
					res = true;
				}
				break;
			case Condition.SleighInit:
				// Starts the sled ride for character 2. The CharacterController is turned off so
				// the Rigidbody drives the motion. Each run adds another ConstantForce component.
				// res is never set here, so the task reports Failure even after the setup is done.
				DD_Character09 d = SceneController.Get ().GetCharacterByID (2) as DD_Character09;
				d.transform.Find ("Sleigh").gameObject.SetActive (true);
				d.GetComponent<CharacterController> ().enabled = false;
				ConstantForce f = d.gameObject.AddComponent<ConstantForce> ();
				Rigidbody rig = d.GetComponent<Rigidbody> ();
				rig.drag = 0.5f;
				// Freezing Z position and X/Y rotation keeps the body in the X-Y plane, while it
				// can still move along X and Y and turn about Z.
				rig.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				// relativeForce is in local space and is applied every physics step, so the sled
				// keeps pushing along its own X axis against the 0.5 drag. The AddRelativeForce
				// call below is one extra push.
				f.relativeForce = new Vector3 (17f, 0, 0f);
				d.GetComponent<DD_AnimationStateListener09> ().ChangeToState ("DD_run", 0, true);
				// The camera's own follow is switched off and cameraFollowed is set on the
				// character instead. The limits work out to a minimum Y of -76 and a maximum X of
				// 204.
				Camera.main.GetComponent<CameraController> ().followEnable = false;
				rig.AddRelativeForce (new Vector3 (300, 0f, 0f));
				d.cameraFollowed = true;
				d.cameraFollowedMinY = -(79f - 3f);
				d.cameraFollowedMaxX = 190f + 14f;
				// Transform.Find also returns inactive children, so SkiingController is reachable
				// here before it is activated and OverObstacle is called.
				UISkiingJumpController skiCon = GameObject.Find ("UI Root/UI").transform.Find ("SkiingController").GetComponent<UISkiingJumpController> ();
				skiCon.gameObject.SetActive (true);
				skiCon.OverObstacle ();
				break;
			case Condition.InitRoom:
				// Puts skeleton 20 into character 1's hands: it is parented under tinyObject,
				// follows the left_hand bone, and isTakeJamie, holdTinyObject and
				// pickUpItemTriggerID 9111 are set. This matches the state the put-down and throw
				// checks read.
				DD_Character09 dd1 = SceneController.Get ().GetCharacterByID (2) as DD_Character09;
				ABI_Character09 abi1 = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
				SkeletonAnimation jamieSke = SceneController.Get ().GetSkeletonAnimationByID (20);
				jamieSke.transform.SetParent (abi1.tinyObject);
				BoneFollower jamieBo = jamieSke.GetComponent<BoneFollower> ();
				// Reuses an existing BoneFollower, so repeated runs do not stack components.
				if (!jamieBo) {
					jamieBo = jamieSke.gameObject.AddComponent<BoneFollower> ();
				}
				jamieBo.SkeletonRenderer = abi1.ani;
				jamieBo.boneName = "left_hand";
				jamieBo.followBoneRotation = false;
				jamieBo.followZPosition = false;
				jamieBo.followFlip = true;
				// Copies character 1's current skeleton flip, and followFlip keeps it mirrored
				// afterwards. The offset raises the skeleton 0.15 above the bone.
				jamieBo.flipX = abi1.ani.Skeleton.FlipX;
				jamieBo.offset = new Vector3 (0, 0.15f, 0f);
				Vector3 pos = jamieSke.transform.localPosition;
				// Fixes the local z at 0.001 and leaves x and y to the BoneFollower.
				pos.z = 0.001f;
				jamieSke.transform.localPosition = pos;
				jamieBo.enabled = true;
				jamieSke.GetComponent<Jamie_AnimationStateListener09> ().ChangeToState ("jamie_dying_legdown", 0, true);
				abi1.isTakeJamie = true;
				abi1.holdTinyObject = true;
				abi1.pickUpItemTriggerID = 9111;

				UIController.Instance.changeCha.ChangeCharacterImmediately (false);

				res = true;
				break;
			case Condition.DDSit:
				// Hands control to character 1. Both follow targets are cleared, movement is
				// stopped and the hint is closed before the camera and curCharacter switch.
				ABI_Character09 abi2 = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
				DD_Character09 dd2 = SceneController.Get ().GetCharacterByID (2) as DD_Character09;
				abi2.follow.SetTarget (null);
				dd2.follow.SetTarget (null);
				IOSMoveController.Get ().SetMoving (false);
				InteractiveEachOtherField.Get ().CloseHint ();
				Transform targetOffset2 = abi2.transform.Find ("target");
				// The camera is retargeted only when character 1 has a child named target and the
				// camera is in followCharacter mode. Otherwise it keeps its current target.
				if (targetOffset2 != null) {
					CameraController camCon = Camera.main.GetComponent<CameraController> ();
					if (camCon.followCharacter) {
						camCon.SetTarget (targetOffset2);
					}
				}
				SceneController.Get ().curCharacter = abi2;
				UIController.Instance.changeCha.ChangeCharacter (true);

				res = true;
				break;
			case Condition.RemindFire:
				// Either character in trigger 9107 qualifies. The trigger is not turned off, so
				// Remind is called again on every run while someone stays inside.
				if ((SceneController.Get ().GetTriggerByID (9107) && SceneController.Get ().GetTriggerByID (9107).GetConnetObjectByID (2)) ||
					(SceneController.Get ().GetTriggerByID (9107) && SceneController.Get ().GetTriggerByID (9107).GetConnetObjectByID (1))) {
					GameObject.Find ("Scene/Puzzles/Puzzle-1/Interactions/RemindFire").GetComponent<RemindFire> ().Remind ();
					res = true;
				}
				break;
			case Condition.InteractGasBot:
				// Needs the E button and character 1 in trigger 9108. Unlike InteractBonFire,
				// there is no JudgeInteractiveByID check.
				if (InputController.Get ().Ebutton && SceneController.Get ().GetTriggerByID (9108) && SceneController.Get().GetTriggerByID(9108).GetConnetObjectByID(1)) {
					ABI_Character09 abi = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
					res = true;
				}
				break;
			case Condition.InteractBonFire:
				if (InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(9109) && SceneController.Get().GetTriggerByID(9109) && SceneController.Get().GetTriggerByID(9109).GetConnetObjectByID(1)) {
					ABI_Character09 abi = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
					// A successful check also sets isInteractBonFire on character 1.
					abi.isInteractBonFire = true;
					res = true;
				}
				break;
			case Condition.CheckGasBotStand:
				// The four Check cases only read flags; this class never writes isGasBotStand,
				// isSitByFire, isRemindFire or isFire.
				ABI_Character09 abiCha = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
				res = abiCha.isGasBotStand;
				break;
			case Condition.CheckDDSitByFire:
				DD_Character09 ddCha = SceneController.Get ().GetCharacterByID (2) as DD_Character09;
				res = ddCha.isSitByFire;
				break;
			case Condition.CheckRemindFire:
				ABI_Character09 abiCha1 = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
				res = abiCha1.isRemindFire;
				break;
			case Condition.CheckFired:
				ABI_Character09 abiCha2 = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
				res = abiCha2.isFire;
				break;
			case Condition.FireStoke:
				// Calls Stoke each time the task runs, and always succeeds.
				GameObject.Find ("Scene/Puzzles/Puzzle-1/Interactions/BonFire").GetComponent<BonFire> ().Stoke ();
				res = true;
				break;
			case Condition.DDProtectABI:

				// Either character in trigger 9110 qualifies, but only while character 1 has
				// isTakeJamie set. Control and the camera then move to character 2, and isTakeAbi
				// is set on it.
				if ((SceneController.Get ().GetTriggerByID (9110) && SceneController.Get ().GetTriggerByID (9110).GetConnetObjectByID (1)) ||
					(SceneController.Get ().GetTriggerByID (9110) && SceneController.Get ().GetTriggerByID (9110).GetConnetObjectByID (2))) {
					ABI_Character09 abi3 = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
					if (abi3.isTakeJamie) {
						DD_Character09 dd3 = SceneController.Get ().GetCharacterByID (2) as DD_Character09;
						abi3.follow.SetTarget (null);
						dd3.follow.SetTarget (null);
						IOSMoveController.Get ().SetMoving (false);
						Transform targetOffset3 = dd3.transform.Find ("target");
						if (targetOffset3 != null) {
							CameraController camCon = Camera.main.GetComponent<CameraController> ();
							if (camCon.followCharacter) {
								camCon.SetTarget (targetOffset3);
							}
						}
						SceneController.Get ().curCharacter = dd3;
						dd3.isTakeAbi = true;
						InteractiveEachOtherField.Get ().CloseHint ();
						res = true;
					}
				}
				break;
			case Condition.ABIRescueJamie:
				// Requires empty hands. Success records 9111 and sets isTakeJamie but, unlike
				// InitRoom, leaves holdTinyObject unchanged.
				if (InputController.Get ().Ebutton) {
					ABI_Character09 abi = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
					if (abi && abi.canControl && abi.isGrounded && !abi.holdTinyObject) {
						if (SceneController.Get ().JudgeInteractiveByID (9111) && SceneController.Get ().GetTriggerByID (9111) && SceneController.Get ().GetTriggerByID (9111).GetConnetObjectByID (1)) {
							abi.isTakeJamie = true;
							abi.pickUpItemTriggerID = 9111;
							res = true;
						}
					}
				}
				break;
			case Condition.GoBackRescueJamie:
				// Reports whether either character is in trigger 9112 and leaves the trigger on,
				// so it can succeed repeatedly.
				if ((SceneController.Get ().GetTriggerByID (9112) && SceneController.Get ().GetTriggerByID (9112).GetConnetObjectByID (1)) ||
					(SceneController.Get ().GetTriggerByID (9112) && SceneController.Get ().GetTriggerByID (9112).GetConnetObjectByID (2))) {
					res = true;
				}
				break;
			case Condition.PrepareJamiePushDD:

				// Reparents skeleton 20 under the Instances object, sets its world z to -0.15,
				// clears fixedTarget, onDDHead and follow, and resets its state to Idle. Character
				// 2's HeadPlatform child is then hidden.
				SkeletonAnimation jamieSke0 = SceneController.Get ().GetSkeletonAnimationByID (20);
				JamieFollowController jamieFollowCon = jamieSke0.GetComponent<JamieFollowController> ();
				jamieFollowCon.transform.SetParent (GameObject.Find ("Instances").transform);
				Vector3 itemPos = jamieFollowCon.transform.position;
				itemPos.z = -0.15f;
				jamieFollowCon.transform.position = itemPos;
				jamieFollowCon.fixedTarget = false;
				jamieFollowCon.onDDHead = false;
				jamieFollowCon.follow = false;
				jamieFollowCon.m_CurState = JamieFollowController.State.Idle;

				DD_Character09 dd4 = SceneController.Get ().GetCharacterByID (2) as DD_Character09;
				dd4.transform.Find ("Offset/HeadPlatform").gameObject.SetActive (false);

				res = true;
				break;
			case Condition.JamieFollow:
				SkeletonAnimation jamieSke1 = SceneController.Get ().GetSkeletonAnimationByID (20);
				JamieFollowController jamieFollowCon1 = jamieSke1.GetComponent<JamieFollowController> ();
				// JamieFollow and ActionJamieCanFollow do the same thing: they set follow on the
				// JamieFollowController and succeed.
				jamieFollowCon1.follow = true;
				res = true;
				break;
			case Condition.ABIPickUpCup:
				// Counterpart of the 9103 branch in ABIPickUp. It succeeds only when the parent
				// Rigidbody has gravity off, so each gravity state of trigger 9103 goes to exactly
				// one of the two cases.
				if (InputController.Get ().Ebutton) {
					ABI_Character09 abi = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
					if (abi && abi.canControl && abi.isGrounded && !abi.holdTinyObject) {
						if (SceneController.Get ().JudgeInteractiveByID (9103) && SceneController.Get ().GetTriggerByID (9103) && SceneController.Get ().GetTriggerByID (9103).GetConnetObjectByID (1)) {
							SceneTrigger item = SceneController.Get ().GetTriggerByID (9103);
							if (!item.transform.parent.GetComponent<Rigidbody> ().useGravity) {
								abi.pickUpItemTriggerID = 9103;
								res = true;
							}
						}
					}
				}
				break;
			case Condition.TriggerDialogSnow:
				// The five dialog trigger cases share one pattern. Either character in the trigger
				// succeeds once, and SetTriggerByID(id, false) turns the trigger off so the same
				// trigger does not succeed again.
				if ((SceneController.Get ().GetTriggerByID (9113) && SceneController.Get ().GetTriggerByID (9113).GetConnetObjectByID (1)) ||
					(SceneController.Get ().GetTriggerByID (9113) && SceneController.Get ().GetTriggerByID (9113).GetConnetObjectByID (2))) {
					SceneController.Get ().SetTriggerByID (9113, false);
					res = true;
				}
				break;
			case Condition.TriggerFindJamie:
				if ((SceneController.Get ().GetTriggerByID (9114) && SceneController.Get ().GetTriggerByID (9114).GetConnetObjectByID (1)) ||
					(SceneController.Get ().GetTriggerByID (9114) && SceneController.Get ().GetTriggerByID (9114).GetConnetObjectByID (2))) {
					SceneController.Get ().SetTriggerByID (9114, false);
					res = true;
				}
				break;
			case Condition.TriggerDialogSnowField:
				if ((SceneController.Get ().GetTriggerByID (9115) && SceneController.Get ().GetTriggerByID (9115).GetConnetObjectByID (1)) ||
					(SceneController.Get ().GetTriggerByID (9115) && SceneController.Get ().GetTriggerByID (9115).GetConnetObjectByID (2))) {
					SceneController.Get ().SetTriggerByID (9115, false);
					res = true;
				}
				break;
			case Condition.TriggerDialogGasStation:
				if ((SceneController.Get ().GetTriggerByID (9116) && SceneController.Get ().GetTriggerByID (9116).GetConnetObjectByID (1)) ||
					(SceneController.Get ().GetTriggerByID (9116) && SceneController.Get ().GetTriggerByID (9116).GetConnetObjectByID (2))) {
					SceneController.Get ().SetTriggerByID (9116, false);
					res = true;
				}
				break;
			case Condition.TriggerDialogCleaningBot:
				if ((SceneController.Get ().GetTriggerByID (9117) && SceneController.Get ().GetTriggerByID (9117).GetConnetObjectByID (1)) ||
					(SceneController.Get ().GetTriggerByID (9117) && SceneController.Get ().GetTriggerByID (9117).GetConnetObjectByID (2))) {
					SceneController.Get ().SetTriggerByID (9117, false);
					res = true;
				}
				break;
			case Condition.InteractCleaningBot:
				// Needs the E button and JudgeInteractiveByID(9118), then either character in
				// trigger 9118. The trigger stays on.
				if(InputController.Get ().Ebutton && SceneController.Get().JudgeInteractiveByID(9118)){
					if ((SceneController.Get ().GetTriggerByID (9118) && SceneController.Get ().GetTriggerByID (9118).GetConnetObjectByID (1)) ||
						(SceneController.Get ().GetTriggerByID (9118) && SceneController.Get ().GetTriggerByID (9118).GetConnetObjectByID (2))) {
						res = true;
					}
				}
				break;
			case Condition.CondoleDD:
				// Only character 1 counts here, unlike InteractCleaningBot.
				if(InputController.Get ().Ebutton && SceneController.Get().JudgeInteractiveByID(9119) && (SceneController.Get ().GetTriggerByID (9119) && SceneController.Get ().GetTriggerByID (9119).GetConnetObjectByID (1))){
					res = true;
				}
				break;
			case Condition.TriggerJamieBackSeekDD:
				// Checks character 1 only and leaves trigger 9120 on.
				if ((SceneController.Get ().GetTriggerByID (9120) && SceneController.Get ().GetTriggerByID (9120).GetConnetObjectByID (1))) {
					res = true;
				}
				break;
			case Condition.EnterRoomInit:
				// Undoes SleighInit for character 2 and resets both characters. The ConstantForce
				// is removed with DestroyImmediate before the Rigidbody is destroyed, because
				// ConstantForce requires a Rigidbody and would otherwise still be attached when
				// the Rigidbody is removed.
				DD_Character09 dd5 = SceneController.Get ().GetCharacterByID (2) as DD_Character09;
				dd5.transform.Find ("Sleigh").gameObject.SetActive (false);
				ConstantForce cf0 = dd5.GetComponent<ConstantForce> ();
				if (cf0) {
					GameObject.DestroyImmediate (cf0);
				}
				Rigidbody rig0 = dd5.GetComponent<Rigidbody> ();
				if (rig0) {
					GameObject.Destroy (rig0);
				}
				dd5.GetComponent<CharacterController> ().enabled = true;
				SkeletonAnimation ani = dd5.GetComponent<DD_AnimationStateListener09> ().GetAnimation ();
				// Clearing track 0 and applying the setup pose stops the running animation, such
				// as DD_run, and restores the default pose. The rotation is then reset to
				// identity.
				ani.state.ClearTrack (0);
				ani.skeleton.SetToSetupPose ();
				dd5.transform.rotation = Quaternion.Euler (Vector3.zero);
				Camera.main.GetComponent<CameraController> ().offsetX = 0f;

				ABI_Character09 abi5 = SceneController.Get ().GetCharacterByID (1) as ABI_Character09;
				Vector3 pos1 = abi5.transform.localPosition;
				// Character 1 is moved to local z -0.1 and gets the same animation and rotation
				// reset. Its CharacterController is re-enabled and any Rigidbody is destroyed.
				pos1.z = -0.1f;
				abi5.transform.localPosition = pos1;
				SkeletonAnimation ani1 = abi5.GetComponent<ABI_AnimationStateListener09> ().GetAnimation ();
				ani1.state.ClearTrack (0);
				ani1.skeleton.SetToSetupPose ();
				abi5.transform.rotation = Quaternion.Euler (Vector3.zero);
				abi5.GetComponent<CharacterController> ().enabled = true;
				Rigidbody rig1 = abi5.gameObject.GetComponent<Rigidbody> ();
				if (rig1) {
					GameObject.Destroy (rig1);
				}

				SkeletonAnimation jamieSke3 = SceneController.Get ().GetSkeletonAnimationByID (20);
				// Sets the held skeleton's bone offset back to the 0.15 used by InitRoom.
				jamieSke3.GetComponent<BoneFollower> ().offset = new Vector3 (0, 0.15f, 0f);

				// Records save point 3 and writes PlayerPrefs to disk at once instead of waiting
				// for quit.
				PlayerPrefs.SetInt ("SavePoint", 3);
				PlayerPrefs.Save ();

				// Swaps the sky objects: sky01 off, sky02 on. Both are found under FollowSky with
				// Transform.Find, which also reaches inactive children.
				GameObject.Find ("Scene/StaticObjects/FollowSky").transform.Find ("sky01").gameObject.SetActive (false);
				GameObject.Find ("Scene/StaticObjects/FollowSky").transform.Find ("sky02").gameObject.SetActive (true);
				res = true;
				break;
			case Condition.EnterNextScene:
				// Resets the save point to 0, stores SceneID 10 and loads build index 12.
				// LoadScene completes on a later frame, so SceneController.Clear still runs in the
				// current scene.
				PlayerPrefs.SetInt ("SavePoint", 0);
				PlayerPrefs.SetInt ("SceneID", 10);
				UnityEngine.SceneManagement.SceneManager.LoadScene(12);
				SceneController.Get ().Clear ();
				res = true;
				break;
			case Condition.ActionJamieCanFollow:
				SkeletonAnimation jamieSke2 = SceneController.Get ().GetSkeletonAnimationByID (20);
				JamieFollowController jamieFollowCon2 = jamieSke2.GetComponent<JamieFollowController> ();
				jamieFollowCon2.follow = true;
				res = true;
				break;
			}

			// Only Success or Failure is ever returned.
			return res ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}
