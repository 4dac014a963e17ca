/*
 * Behavior Designer action tasks for scene puzzles, each evaluated once per OnUpdate tick and
 * reporting Success or Failure to the behavior tree. One task branches on an editor-chosen enum:
 * some branches test whether the player pressed E at a given interactive trigger with a connected
 * object, others start tile animations or reset character and follower state. The other task
 * compares a configured number with a bonfire's current stoke count. Scene objects are looked up
 * by hierarchy path or numeric ID on every tick, so nothing is cached and results follow the live
 * scene state.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
	[TaskCategoryAttribute("Custom")]
	[TaskDescriptionAttribute("Whether fit to condition in Scene06")]
	public class Scene08Condition2 : BehaviorDesigner.Runtime.Tasks.Action
	{
		public enum Condition
		{
			InteractSkyBridgeVerticalTile,
			AniSkyBridgeVerticalTile2,
			InteractSkyBridgeHorizontalTile,
			AniSkyBridgeHorizontalTile1,
			InteractSkyBridgeFallTile,
			AniSkyBridgeFallTile1,
			InteractGardenBird,
			InteractOnotherJumpBlock,
			ActionClimbBlockInit,
			InteractTopElevator,
			ActionEnterParkInit,
			ActionBackStreetFromElectricityRoomInit
		}
		/// <summary>
		/// Chooses which branch OnUpdate runs; every enum value has its own case.
		/// </summary>
		public Condition condition;

		public Scene08Condition2()
		{
		}

		/// <summary>
		/// Result starts false, so any check that does not pass yields Failure and the tree can
		/// retry on a later tick.
		/// </summary>
		public override TaskStatus OnUpdate()
		{
			var result = false;
			switch (condition)
			{
				case Condition.InteractSkyBridgeVerticalTile:
					// Interaction branches need four checks in order: E pressed,
					// JudgeInteractiveByID true, the trigger found (Unity object truthiness), and
					// a connected object present.
					if (InputController.Get().Ebutton)
					{
						if (SceneController.Get().JudgeInteractiveByID(8237))
						{
							if (SceneController.Get().GetTriggerByID(8237))
							{
								// Either connected slot 1 or slot 2 is enough; an empty trigger
								// fails.
								if (SceneController.Get().GetTriggerByID(8237).GetConnetObjectByID(1) ||
								    SceneController.Get().GetTriggerByID(8237).GetConnetObjectByID(2))
								{
									var tile = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/SkyBridge/SkyBridgeVerticalTile")
										.GetComponent<AniSkyBridgeVerticalTile>();
									// PreFall only prepares the tile; the matching
									// AniSkyBridgeVerticalTile2 branch calls Fall as a separate
									// step.
									tile.PreFall();
									result = true;
								}
							}
						}
					}

					break;
				// Animation branches always succeed; if the path is missing, Find returns null and
				// GetComponent throws a NullReferenceException.
				case Condition.AniSkyBridgeVerticalTile2:
					var tile2 = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/SkyBridge/SkyBridgeVerticalTile")
						.GetComponent<AniSkyBridgeVerticalTile>();
					tile2.Fall();
					result = true;
					break;
				case Condition.InteractSkyBridgeHorizontalTile:
					if (InputController.Get().Ebutton)
					{
						if (SceneController.Get().JudgeInteractiveByID(8238))
						{
							if (SceneController.Get().GetTriggerByID(8238))
							{
								if (SceneController.Get().GetTriggerByID(8238).GetConnetObjectByID(1) ||
								    SceneController.Get().GetTriggerByID(8238).GetConnetObjectByID(2))
								{
									// Same path as the AniSkyBridgeHorizontalTile1 branch, which
									// later calls Move after this PreMove.
									var horizontalTile = GameObject
										.Find("Scene/Puzzles/Puzzle-3/Interactions/SkyBridge/SkyBridgeHorizontalTile")
										.GetComponent<AniSkyBridgeHorizontalTile>();
									horizontalTile.PreMove();
									result = true;
								}
							}
						}
					}

					break;
				case Condition.AniSkyBridgeHorizontalTile1:
					var tile3 = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/SkyBridge/SkyBridgeHorizontalTile")
						.GetComponent<AniSkyBridgeHorizontalTile>();
					tile3.Move();
					result = true;
					break;
				case Condition.InteractSkyBridgeFallTile:
					if (InputController.Get().Ebutton)
					{
						if (SceneController.Get().JudgeInteractiveByID(8239))
						{
							if (SceneController.Get().GetTriggerByID(8239))
							{
								if (SceneController.Get().GetTriggerByID(8239).GetConnetObjectByID(1) ||
								    SceneController.Get().GetTriggerByID(8239).GetConnetObjectByID(2))
								{
									var fallTile = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/SkyBridge/SkyBridgeFallTile")
										.GetComponent<AniSkyBridgeFallTile>();
									fallTile.PreFall();
									result = true;
								}
							}
						}
					}

					break;
				case Condition.AniSkyBridgeFallTile1:
					var tile4 = GameObject.Find("Scene/Puzzles/Puzzle-3/Interactions/SkyBridge/SkyBridgeFallTile")
						.GetComponent<AniSkyBridgeFallTile>();
					tile4.Fall();
					result = true;
					break;
				// The branch only reports a successful interaction; it changes no scene state
				// itself.
				case Condition.InteractGardenBird:
					if (InputController.Get().Ebutton)
					{
						if (SceneController.Get().JudgeInteractiveByID(8330))
						{
							if (SceneController.Get().GetTriggerByID(8330))
							{
								if (SceneController.Get().GetTriggerByID(8330).GetConnetObjectByID(1) ||
								    SceneController.Get().GetTriggerByID(8330).GetConnetObjectByID(2))
								{
									result = true;
								}
							}
						}
					}

					break;
				case Condition.InteractOnotherJumpBlock:
					if (InputController.Get().Ebutton)
					{
						if (SceneController.Get().JudgeInteractiveByID(8331))
						{
							if (SceneController.Get().GetTriggerByID(8331))
							{
								// Unlike the other interaction branches, only slot 1 counts here.
								if (SceneController.Get().GetTriggerByID(8331).GetConnetObjectByID(1))
								{
									result = true;
								}
							}
						}
					}

				break;
				case Condition.ActionClimbBlockInit:
					// Always succeeds after closing the hint and enabling judgeHeight on
					// characters 2 and 1.
					InteractiveEachOtherField.Get().CloseHint();
					var curChar = SceneController.Get().GetCharacterByID(2);
					curChar.GetComponent<Scene08FollowObject>().judgeHeight = true;
					curChar = SceneController.Get().GetCharacterByID(1);
					curChar.GetComponent<Scene08FollowObject>().judgeHeight = true;
					result = true;
					break;
				case Condition.InteractTopElevator:
					if (InputController.Get().Ebutton)
					{
						if (SceneController.Get().JudgeInteractiveByID(8333))
						{
							if (SceneController.Get().GetTriggerByID(8333))
							{
								if (SceneController.Get().GetTriggerByID(8333).GetConnetObjectByID(1) ||
								    SceneController.Get().GetTriggerByID(8333).GetConnetObjectByID(2))
								{
									result = true;
								}
							}
						}
					}

					break;
				case Condition.ActionEnterParkInit:
					var theWomanAni = SceneController.Get().GetSkeletonAnimationByID(20);
					var theWomanFollower = theWomanAni.GetComponent<JamieFollowController>();
					// The state is set to Idle before StopFollow runs.
					theWomanFollower.m_CurState = JamieFollowController.State.Idle;
					theWomanFollower.StopFollow();
					result = true;
					break;
				case Condition.ActionBackStreetFromElectricityRoomInit:
					// Skipped unless the active character's globalID is 1, though the rest of the
					// branch still runs.
					if (SceneController.Get().curCharacter.ani.globalID == 1)
					{
						var abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;
						var tinyObjectTrigger = abi.transform.Find("tinyObject").GetComponentInChildren<SceneTrigger>();
						// A missing trigger, or one with another ID, leaves the held object in
						// place.
						if (tinyObjectTrigger && tinyObjectTrigger.triggerID == 8211)
						{
							// Clears the hold flags on both the character and the throw controller
							// before the object is detached.
							abi.holdTinyObject = false;
							UIController.Instance.throwCtrl.ABIPickUp = false;
							//从骨骼上脱离
							UIController.Instance.throwCtrl.Remove();
							UnityEngine.Object.Destroy(tinyObjectTrigger.transform.parent.GetComponent<BoneFollower>());
							//重新置于场景中
							tinyObjectTrigger.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
							// Places the object at a fixed world position after reparenting.
							tinyObjectTrigger.transform.parent.position = new Vector3(394.117f, -107.1676f, 0);
						}
					}
					//初始化是否跟随女郎
					var ani = SceneController.Get().GetSkeletonAnimationByID(8214);
					var pmASL = ani.GetComponent<PowerMachineAnimationStateListener>();
					// Follow is enabled only when both states are false; if either is true, follow
					// is left as it was, not set to false.
					var bothReset = !pmASL.leftState && !pmASL.rightState;
					if (bothReset)
					{
						var womanAni = SceneController.Get().GetSkeletonAnimationByID(20);
						var womanFollower = womanAni.GetComponent<JamieFollowController>();
						womanFollower.follow = true;
					}
					result = true;
					break;
			}

			// Maps the branch result to the task status.
			return result ? TaskStatus.Success : TaskStatus.Failure;
		}
	}

	[TaskCategoryAttribute("Custom")]
	[TaskDescriptionAttribute("Climb Ladder")]
	public class Scene09CheckBonFireCount : BehaviorDesigner.Runtime.Tasks.Action
	{
		/// <summary>
		/// Compared for exact equality with the bonfire's count, e.g. 3 against 3 gives Success and
		/// 2 against 3 gives Failure.
		/// </summary>
		public float stokeCount;

		public override TaskStatus OnUpdate()
		{
			// Looked up on every tick, so the comparison uses the bonfire's current count.
			var bonFire = GameObject.Find("Scene/Puzzles/Puzzle-1/Interactions/BonFire").GetComponent<BonFire>();
			if (stokeCount == bonFire.stokeCount)
				return TaskStatus.Success;
			return TaskStatus.Failure;
		}
	}
}
