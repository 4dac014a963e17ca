/*
 * Chooses the DD character's animation state each frame and supplies helpers for a two-tile bridge
 * puzzle. Update runs after the base Character update and, from the follow, control, grounding and
 * jump flags, sets walk, idle, carrying or jump states on the animation listener. A landing frame
 * starts jumpState3, and a jump press during that phase goes straight into jumpState1. Start
 * caches a build-point transform and two BridgeTile objects found by scene path, and the bridge
 * helpers compare their index and ddGravity. The height checks place a world position in bands
 * above the character's feet.
 */
using UnityEngine;

public sealed class DD_Character07 : Character
{
	public Collider headPlatform;

	public Transform headAnchor;

	public bool flipRelative;

	public Transform tinyObject;

	/// <summary>
	/// Horizontal speed saved when a jump is pressed, because velocity.x is then zeroed; the
	/// listener restores it when "DD_jump1_1" or its body variant completes.
	/// </summary>
	public float m_PrepareJumpSpeed;

	/// <summary>
	/// Read by the listener's pickup event and by the bridge checks, which only act for 7201 and
	/// 7202.
	/// </summary>
	public int pickUpItemTriggerID;

	public bool ifChangeCameraY;

	public float cameraTargetY;

	public bool canBuildBridge;

	private Transform bridgeBuildPoint;

	private BridgeTile bridge1;

	private BridgeTile bridge2;

	protected override void Awake()
	{
		base.Awake();
		// Runs after base.Awake, so this ground mask of Floor and Platform2 replaces whatever the
		// base set.
		mask = LayerMask.GetMask("Floor", "Platform2");
	}

	private void Start()
	{
		// These scene paths must exist when Start runs.
		bridgeBuildPoint = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/BridgePoints/Point").transform;
		bridge1 = GameObject.Find("Scene/DynamicObjects/Items/Bridge-1").transform.GetComponent<BridgeTile>();
		bridge2 = GameObject.Find("Scene/DynamicObjects/Items/Bridge-2").transform.GetComponent<BridgeTile>();
	}

	protected override void Update()
	{
		base.Update();
		if (startFollow && !specialState && holdObject)
		{
			holdObject = false;
		}
		// While startMove is set, walking is forced and the rest is skipped, including the
		// lastGrounded update at the end.
		if (startMove)
		{
			if (holdTinyObject)
			{
				aniStateListener.ChangeToState("DD_walk_withobject2", 0, forceReset: true);
			}
			else
			{
				aniStateListener.ChangeToState(walkState, 0, forceReset: true);
			}
			return;
		}
		// Without following and without control, nothing more is decided this frame.
		if (!startFollow && (!canControl || startMove))
		{
			if (!canControl && startMove)
			{
				aniStateListener.ChangeToState(walkState, 0, forceReset: true);
			}
			return;
		}
		// Landing edge: not grounded last frame, grounded now, so horizontal speed stops and the
		// landing phase plays.
		if (!lastGrounded && isGrounded)
		{
			jump = false;
			velocity.x = 0f;
			aniStateListener.ChangeToState(jumpState3);
		}
		else if (isGrounded)
		{
			if (aniStateListener.curState == jumpState3 || aniStateListener.curState == "DD_jump1_3_body")
			{
				// During landing, a jump press starts a new jump at walk speed in the input's
				// direction. For example, x = -0.3 with walkSpeed 2 gives velocity.x = -2 and
				// FlipX true. Without a press, the method returns so the landing clip is not
				// interrupted.
				if (jumpButtonDown && !lockBody)
				{
					prepareJump = true;
					finishJumpState1 = false;
					float x = InputController.Get().x;
					velocity.x = ((x != 0f) ? (walkSpeed * Mathf.Sign(x)) : 0f);
					if (x > 0f)
					{
						ani.Skeleton.FlipX = false;
					}
					else if (x < 0f)
					{
						ani.Skeleton.FlipX = true;
					}
					aniStateListener.ChangeToState(jumpState1);
				}
				else
				{
					return;
				}
			}
			if (isGrounded && !dontChangeState)
			{
				// A pending preparation that has left jump phase 1 without finishing it is
				// cancelled.
				if (aniStateListener.curState != jumpState1 && aniStateListener.curState != "DD_jump1_1_body" && !finishJumpState1 && prepareJump)
				{
					prepareJump = false;
					canMoveWhenPrepareJump = true;
				}
				if (!prepareJump)
				{
					if (jumpButtonDown && !lockBody && !holdObject)
					{
						if (idleDontChangeState)
						{
							idleDontChangeState = false;
						}
						prepareJump = true;
						finishJumpState1 = false;
						m_PrepareJumpSpeed = velocity.x;
						velocity.x = 0f;
						// With a split body, the feet go on track 1 and the body on track 0, and
						// the body is skipped while it is locked.
						if (splitBody)
						{
							if (!lockBody)
							{
								aniStateListener.ChangeToState("DD_jump1_1_body");
							}
							aniStateListener.ChangeToState("DD_jump1_1_feet", 1);
						}
						else
						{
							aniStateListener.ChangeToState(jumpState1);
						}
					}
					else if (velocity.x == 0f)
					{
						if (idleDontChangeState)
						{
							return;
						}
						if (splitBody)
						{
							if (!lockBody)
							{
								aniStateListener.ChangeToState("DD_stay_body", 0, forceReset: true);
							}
							aniStateListener.ChangeToState("DD_stay_feet", 1, forceReset: true);
						}
						else if (holdTinyObject)
						{
							aniStateListener.ChangeToState("DD_stay_withobject3", 0, forceReset: true);
						}
						else if (!idleState.Contains(aniStateListener.curState))
						{
							aniStateListener.ChangeToState(RandomIdleState());
						}
					}
					else
					{
						if (specialState)
						{
							return;
						}
						if (idleDontChangeState)
						{
							idleDontChangeState = false;
						}
						if (holdTinyObject)
						{
							aniStateListener.ChangeToState("DD_walk_withobject2", 0, forceReset: true);
						}
						else
						{
							aniStateListener.ChangeToState(walkState, 0, forceReset: true);
						}
					}
				}
			}
		}
		// Only reached when no early return fired, so a skipped frame leaves lastGrounded from an
		// earlier frame.
		lastGrounded = isGrounded;
		lastVelocityY = controller.velocity.y;
	}

	public void SetHeadPlatform(bool isEnable)
	{
		headPlatform.enabled = isEnable;
	}

	public float GetPrepareJumpSpeed()
	{
		return m_PrepareJumpSpeed;
	}

	public bool IsOnBridge()
	{
		// The character counts as on a bridge when the two tiles' ddGravity values add up to more
		// than zero.
		return bridge1.ddGravity + bridge2.ddGravity > 0f;
	}

	public bool HasBridgeOnWater()
	{
		return bridge1.index + bridge2.index > 0;
	}

	public bool CheckBuildBridge()
	{
		// Off a bridge, an unflipped skeleton needs trigger 7207 connected and no tile at index 1,
		// and a flipped one needs 7208 and no tile at index 5. On a bridge, the answer is false
		// when the highest index is 1 while flipped or 5 while unflipped.
		if (pickUpItemTriggerID != 7201 && pickUpItemTriggerID != 7202)
		{
			return false;
		}
		if (!IsOnBridge())
		{
			if (!ani.skeleton.flipX && SceneController.Get().GetTriggerByID(7207) && SceneController.Get().GetTriggerByID(7207).GetConnetObjectByID(2) && bridge1.index != 1 && bridge2.index != 1)
			{
				return true;
			}
			if (ani.skeleton.flipX && SceneController.Get().GetTriggerByID(7208) && SceneController.Get().GetTriggerByID(7208).GetConnetObjectByID(2) && bridge1.index != 5 && bridge2.index != 5)
			{
				return true;
			}
			return false;
		}
		int maxBridgeIndex = GetMaxBridgeIndex();
		if ((ani.skeleton.flipX && maxBridgeIndex == 1) || (!ani.skeleton.flipX && maxBridgeIndex == 5))
		{
			return false;
		}
		return true;
	}

	public void CalculateBuildBridgePoint()
	{
		if (!IsOnBridge())
		{
			// Off a bridge, a highest index of 4 gives Point-N, 2 gives Point-0, and 0 depends on
			// facing; any other value leaves the point where it was.
			switch (GetMaxBridgeIndex())
			{
			case 4:
				bridgeBuildPoint.position = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/BridgePoints/Point-N").transform.position;
				break;
			case 0:
				if (ani.skeleton.flipX)
				{
					bridgeBuildPoint.position = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/BridgePoints/Point-N").transform.position;
				}
				else
				{
					bridgeBuildPoint.position = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/BridgePoints/Point-0").transform.position;
				}
				break;
			case 2:
				bridgeBuildPoint.position = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/BridgePoints/Point-0").transform.position;
				break;
			}
		}
		else
		{
			// On a bridge, the point goes to an end of the tile not being carried, and a negative
			// x scale swaps which end matches the facing.
			string bridgeName = ((pickUpItemTriggerID != 7201) ? "Bridge-1" : "Bridge-2");
			Transform bridge = GameObject.Find("Scene/DynamicObjects/Items/" + bridgeName).transform;
			Transform leftPoint = bridge.Find("LeftPoint");
			Transform rightPoint = bridge.Find("RightPoint");
			if (!ani.skeleton.flipX)
			{
				bridgeBuildPoint.position = ((bridge.localScale.x > 0f) ? rightPoint.position : leftPoint.position);
			}
			else
			{
				bridgeBuildPoint.position = ((bridge.localScale.x > 0f) ? leftPoint.position : rightPoint.position);
			}
		}
	}

	public BridgeTile GetBridgeTileByIndex(int index)
	{
		// bridge1 wins when both tiles share the index; null when neither matches.
		if (index == bridge1.index)
		{
			return bridge1;
		}
		if (index == bridge2.index)
		{
			return bridge2;
		}
		return null;
	}

	public int GetMaxBridgeIndex()
	{
		return Mathf.Max(bridge2.index, bridge1.index);
	}

	public bool CheckHeightLevel1(Vector3 worldPos)
	{
		// Bands relative to the feet: level 1 is [y, y+0.8), level 2 is [y+0.8, y+1.7), level 3 is
		// above y+1.7. With y = 2, a point at 3.7 falls in none of the three.
		if (base.transform.position.y <= worldPos.y && worldPos.y < base.transform.position.y + 0.8f)
		{
			return true;
		}
		return false;
	}

	public bool CheckHeightLevel2(Vector3 worldPos)
	{
		if (base.transform.position.y + 0.8f <= worldPos.y && worldPos.y < base.transform.position.y + 1.7f)
		{
			return true;
		}
		return false;
	}

	public bool CheckHeightLevel3(Vector3 worldPos)
	{
		if (worldPos.y > base.transform.position.y + 1.7f)
		{
			return true;
		}
		return false;
	}

	public bool CheckHeightDiffMoreThan(Transform tf, float diffV)
	{
		// Strictly greater, so a height difference equal to diffV returns false.
		return tf.position.y - base.transform.position.y > diffV;
	}
}
