/*
 * Runs per-frame movement, animation and depth control for a Spine-animated character that can
 * ride on the head of the DD_Character03 fetched in Start. Update sets the visibility of
 * tinyObject and picks the jump, idle or walk state. While grounded, it raycasts against the
 * "Head" layer to set isOnHead and against the "Floor" layer to flag a stepwise Z move toward
 * floorZ. LateUpdate, which Unity runs after every Update, reads isOnHead and moves this character
 * with the head anchor.
 */
using UnityEngine;
using Spine.Unity;

public sealed class ABI_Character03 : Character
{
	/// <summary>
	/// Shown when walk input exists but the controller did not move: unableWalk1 is started unless
	/// unableWalk2 is already current.
	/// </summary>
	[SpineAnimation]
	public string unableWalk1;
	[SpineAnimation]
	public string unableWalk2;
	public SkeletonUtilityBodyConstraint bodyConstraint;
	public float floorZ;

	/// <summary>
	/// Cleared whenever startMove is set and recomputed by the grounded Head raycast; it only
	/// becomes true when m_DD exists, which LateUpdate relies on.
	/// </summary>
	[HideInInspector]
	public bool isOnHead;
	private DD_Character03 m_DD;
	public Transform tinyObject;
	public bool canFollow;
	public int pickUpItemTriggerID;

	public int labNum;
	public bool needChangeCameraY;
	public float cameraYnum;
	public bool completeCamAni;

	/// <summary>
	/// SmoothDamp velocity state, kept between frames so the Z easing toward 0.01 on the head is
	/// continuous.
	/// </summary>
	private Vector3 headZVelocity;
	private bool m_NeedChangeZ;
	/// <summary>
	/// Subtracted once per frame while m_NeedChangeZ holds, so Z approaches floorZ by 0.01 per
	/// frame.
	/// </summary>
	private Vector3 m_ChangeTemp = new Vector3(0f, 0f, 0.01f);
	/// <summary>
	/// Vector3.zero means no previous sample, so the first ride frame only records the anchor.
	/// </summary>
	private Vector3 m_LastHeadAnchor;

	protected override void Awake()
	{
		base.Awake();
		// Head is included so the character can land on and stand on the head collider.
		mask = LayerMask.GetMask(new string[]
		{
			"Floor",
			"Platform",
			"Head"
		});
		canFollow = true;
		isOnHead = false;
		m_NeedChangeZ = false;
	}

	void Start()
	{
		// The cast gives null if character 2 is not a DD_Character03, and the head logic then
		// stays off.
		m_DD = SceneController.Get().GetCharacterByID(2) as DD_Character03;
	}

	protected override void Update()
	{
		if (startMove)
			isOnHead = false;
		base.Update();
		// Off by default each frame; only the moving-walk branch turns it back on.
		bodyConstraint.enabled = false;

		//在实验室里, 当前角色是阿比时摄像机高度跟随所在楼层
		if (needChangeCameraY && cameraYnum != 0f && SceneController.Get().curCharacter == this)
		{
			Camera.main.GetComponent<CameraOffsetYZController>().ChangeY(true, false, cameraYnum);
		}

		// While following and on the head, everything below is skipped, including the Z control
		// and the lastGrounded bookkeeping.
		if (startFollow)
		{
			if (isOnHead)
			{
				if (!tinyObject.gameObject.activeSelf)
				{
					tinyObject.gameObject.SetActive(true);
				}
				return;
			}
		}
		else if (!canControl || startMove || climbLadder)
		{
			// Syncs tinyObject with enableTinyObject; when hiding it, every SceneTrigger below it,
			// inactive ones included, drops its connected objects.
			if (tinyObject.gameObject.activeSelf != enableTinyObject)
			{
				tinyObject.gameObject.SetActive(enableTinyObject);
				if (!enableTinyObject)
				{
					SceneTrigger[] triggers = tinyObject.GetComponentsInChildren<SceneTrigger>(true);
					for (int i = 0, max = triggers.Length; i < max; ++i)
					{
						triggers[i].RemoveConnetObjectAll();
					}
				}
			}
			if (startMove)
				aniStateListener.ChangeToState(walkState, 0, true);
			return;
		}
		if (!tinyObject.gameObject.activeSelf)
		{
			tinyObject.gameObject.SetActive(true);
		}
		// Detects the start of a fall: vertical speed turns from non-negative to negative, or the
		// ground is lost while moving down; the head platform is then enabled unless trigger 1
		// holds object 1.
		if ((lastVelocityY >= 0f && controller.velocity.y < 0f) ||
			(lastGrounded && !isGrounded && controller.velocity.y < 0f))
		{
			if (m_DD && SceneController.Get().GetTriggerByID(1) &&
				!SceneController.Get().GetTriggerByID(1).GetConnetObjectByID(1))
			{
				m_DD.SetHeadPlatform(true);
			}
		}

		// Landing frame plays jumpState3; the following frames are handled by the jumpState3 check
		// below.
		if (!lastGrounded && isGrounded)
		{
			jump = false;
			aniStateListener.ChangeToState(jumpState3, 0, false);
		}
		else
		{
			if (isGrounded)
			{
				if (m_DD)
				{
					isOnHead = Character.RayCast(controller, LayerMask.GetMask(new string[] { "Head" }));

					if (!isOnHead)
					{
						m_DD.SetHeadPlatform(false);
					}
					else
					{
						// Once DD has finished moving, the anchor is moved to where this character
						// stands, so the next ride starts from here.
						if (m_DD.CompleteMove())
						{
							m_DD.headAnchor.position = transform.position;
						}
						if (m_DD.follow.IsFollow())
						{
							m_DD.follow.StopFollow();
						}
						// Eases Z toward 0.01 with a 0.5 s smoothing time while on the head.
						transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, transform.position.y, 0.01f), ref headZVelocity, 0.5f);
					}
				}
				if (Character.RayCast(controller, LayerMask.GetMask(new string[] { "Floor" })) && !specialState && !dontChangeState)
				{
					m_NeedChangeZ = true;
				}
				else
				{
					m_NeedChangeZ = false;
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
					aniStateListener.ChangeToState(idleState[0], 0, false);
					return;
				}
			}

			if (isGrounded && !holdObject && !dontChangeState)
			{
				// Drops a jump preparation whose jumpState1 was replaced before finishing.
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
							aniStateListener.ChangeToState("ABI_stay1", 0, false);
						}
						else if (!idleState.Contains(aniStateListener.curState))
						{
							aniStateListener.ChangeToState(idleState[0], 0, false);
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

						bodyConstraint.enabled = true;
						// Input velocity is nonzero but the controller is blocked: the body
						// constraint is turned back off and the stuck animation is used.
						if (controller.velocity.x != 0f)
						{
							aniStateListener.ChangeToState(walkState, 0, true);
						}
						else
						{
							bodyConstraint.enabled = false;
							if (aniStateListener.curState != unableWalk2)
								aniStateListener.ChangeToState(unableWalk1, 0, false);
						}
					}
				}
			}
		}
		// Stored for next frame's fall and landing edge tests.
		lastGrounded = isGrounded;
		lastVelocityY = controller.velocity.y;
		//控制Z轴
		if (m_NeedChangeZ && SceneController.Get().GetTriggerByID(2) &&
			!SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1))
		{
			if (transform.position.z == floorZ)
			{
				m_NeedChangeZ = false;
				return;
			}
			// Example with floorZ 0 starting at z 0.025: 0.015, 0.005, then -0.005 is clamped to 0
			// and the flag cleared.
			transform.position -= m_ChangeTemp;
			if (transform.position.z <= floorZ)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, floorZ);
				m_NeedChangeZ = false;
			}
		}
	}

	void LateUpdate()
	{
		if (isOnHead)
		{
			if (!canControl)
			{
				// Not controllable: pinned to the anchor; with no follow target, flipRelative
				// chooses to match or oppose DD's flip. Only vertical velocity is fed to the
				// controller, so it still moves up or down through Move.
				transform.position = m_DD.headAnchor.position;
				if (m_DD.follow.GetTarget() == null)
					ani.Skeleton.FlipX = m_DD.flipRelative ? m_DD.ani.Skeleton.FlipX : !m_DD.ani.Skeleton.FlipX;
				controller.Move(new Vector3(0f, velocity.y, 0f) * Time.deltaTime);
				m_LastHeadAnchor = Vector3.zero;
			}
			else if (!m_DD.CompleteMove())
			{
				// Controllable while DD moves: shifted by the anchor's motion since last frame.
				if (m_LastHeadAnchor != Vector3.zero)
					transform.position += (m_DD.headAnchor.position - m_LastHeadAnchor);
				m_LastHeadAnchor = m_DD.headAnchor.position;
			}
		}
		else
		{
			m_LastHeadAnchor = Vector3.zero;
		}
	}
}
