/*
 * Drives ABI in a level shared with DD. Each frame, after the base update, it chooses her Spine
 * state from landing, jump input and movement. When she stands on a Head-layer collider it moves
 * DD's headAnchor to her and stops DD's follow, and LateUpdate keeps an uncontrolled ABI on that
 * anchor with her facing set from DD's. DD is fetched in Start as character id 2. Two checks
 * report whether triggers 7113 and 7114 have a connected object with id 1, while pipeState,
 * treeState and waterPipeLunched are only stored here.
 */
using UnityEngine;
using Spine.Unity;

public sealed class ABI_Character07 : Character
{
	[SpineAnimation]
	public string unableWalk1;

	[SpineAnimation]
	public string unableWalk2;

	public Transform tinyObject;

	public int pickUpItemTriggerID;

	[HideInInspector]
	public bool isOnHead;

	public bool ifChangeCameraY;

	public float cameraTargetY;

	// CarriageHomePipeState: where the pipe of the carriage home is linked
	public int pipeState;

	// 1 sowed, | 2 watered, | 4 lit
	public int treeState;

	public bool waterPipeLunched;

	private DD_Character07 m_DD;

	protected override void Awake()
	{
		base.Awake();
		mask = LayerMask.GetMask("Floor", "Platform", "Head");
		isOnHead = false;
	}

	private void Start()
	{
		m_DD = SceneController.Get().GetCharacterByID(2) as DD_Character07;
	}

	protected override void Update()
	{
		base.Update();
		if (startFollow)
		{
			if (isOnHead)
			{
				return;
			}
		}
		else if (!canControl || climbLadder || startMove)
		{
			if (startMove)
			{
				aniStateListener.ChangeToState(walkState, 0, true);
			}
			return;
		}
		// On the landing frame only jumpState3 is set; the idle or walk choice waits for a later
		// frame.
		if (!lastGrounded && isGrounded)
		{
			jump = false;
			aniStateListener.ChangeToState(jumpState3, 0, false);
		}
		else
		{
			if (isGrounded)
			{
				isOnHead = RayCast(controller, LayerMask.GetMask("Head"));
				if (isOnHead)
				{
					m_DD.headAnchor.position = transform.position;
					if (m_DD.follow.IsFollow())
					{
						m_DD.follow.StopFollow();
					}
				}
			}
			if (aniStateListener.curState == jumpState3)
			{
				if (jumpButtonDown)
				{
					prepareJump = true;
					finishJumpState1 = false;
					aniStateListener.ChangeToState(jumpState1, 0, false);
				}
				else
				{
					// Returning here skips the lastGrounded and lastVelocityY updates, so they
					// keep last frame's values.
					return;
				}
			}
			if (isGrounded && !holdObject && !dontChangeState)
			{
				if (aniStateListener.curState != jumpState1 && !finishJumpState1 && prepareJump)
				{
					prepareJump = false;
				}
				if (!prepareJump)
				{
					if (jumpButtonDown)
					{
						if (idleDontChangeState)
						{
							idleDontChangeState = false;
						}
						prepareJump = true;
						finishJumpState1 = false;
						aniStateListener.ChangeToState(jumpState1, 0, false);
					}
					else if (velocity.x == 0f)
					{
						if (idleDontChangeState)
						{
							return;
						}
						if (holdTinyObject)
						{
							aniStateListener.ChangeToState("ABI_stay1", 0, true);
						}
						else if (!idleState.Contains(aniStateListener.curState))
						{
							aniStateListener.ChangeToState(RandomIdleState(), 0, false);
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
							aniStateListener.ChangeToState("ABI_walk1_body4", 0, true);
						}
						else if (controller.velocity.x != 0f)
						{
							// Walking plays only when the controller actually moved along x; a
							// blocked move falls to unableWalk1 below.
							aniStateListener.ChangeToState(walkState, 0, true);
						}
						else if (aniStateListener.curState != unableWalk2)
						{
							aniStateListener.ChangeToState(unableWalk1, 0, false);
						}
					}
				}
			}
		}
		lastGrounded = isGrounded;
		lastVelocityY = controller.velocity.y;
	}

	private void LateUpdate()
	{
		if (isOnHead && !canControl)
		{
			transform.position = m_DD.headAnchor.position;
			ani.Skeleton.FlipX = m_DD.flipRelative ? m_DD.ani.Skeleton.FlipX : !m_DD.ani.Skeleton.FlipX;
			controller.Move(new Vector3(0f, velocity.y, 0f) * Time.deltaTime);
		}
	}

	// ABI holds the tube at the cliff edge (trigger 7113)
	public bool CheckOnCliffEdge()
	{
		SceneTrigger edge = SceneController.Get().GetTriggerByID(7113);
		// False when the trigger is absent or has no connected object with id 1.
		return edge && edge.GetConnetObjectByID(1);
	}

	// ABI holds the tube at the console (trigger 7114)
	public bool CheckOnConsole()
	{
		SceneTrigger console = SceneController.Get().GetTriggerByID(7114);
		return console && console.GetConnetObjectByID(1);
	}
}
