/*
 * Runs one character's per-frame movement on top of Character, picking Spine animation states for
 * landing, jumping, idle, walking and blocked walking, showing or hiding the child tinyObject, and
 * easing the z position toward 0.01 or floorZ. It works with the character fetched by ID 2 in
 * Start, kept in m_DD. Update raycasts for the "Head" layer to set isOnHead, and while it is set
 * the code stops m_DD's follow. LateUpdate then uses isOnHead to carry this character along with
 * m_DD.headAnchor. RotateBody starts a timed rotation that Update interpolates.
 */
using UnityEngine;
using Spine.Unity;

public sealed class ABI_Character04 : Character
{
	public bool abijumpVoice = true;
	[SpineAnimation]
	public string unableWalk1;
	[SpineAnimation]
	public string unableWalk2;
	public SkeletonUtilityBodyConstraint bodyConstraint;
	public float floorZ;

	public bool isOnHead;
	private DD_Character04 m_DD;
	public Transform tinyObject;
	public bool canFollow;
	public int pickUpItemTriggerID;

	/// <summary>
	/// Step taken off z each frame while m_NeedChangeZ holds: from z 0.05 toward floorZ 0.02 it
	/// takes about three frames, and the last step is clamped to floorZ.
	/// </summary>
	private Vector3 m_ChangeTemp = new Vector3(0f, 0f, 0.01f);
	private Vector3 headZVelocity;
	private bool m_NeedChangeZ;
	/// <summary>
	/// Vector3.zero here means no anchor sample has been taken yet, so LateUpdate records the
	/// anchor before it applies any offset.
	/// </summary>
	private Vector3 m_LastHeadAnchor;

	private bool m_StartRotate;
	private float m_CurRotateTime;
	private float m_RotateDuration;
	private Quaternion m_FromRotate;
	private Quaternion m_TargetRotate;

	protected override void Awake()
	{
		base.Awake();
		// Replaces the inherited mask with these four layers.
		mask = LayerMask.GetMask(new string[]
		{
			"Floor",
			"Platform",
			"Head",
			"Ground"
		});
		canFollow = true;
		isOnHead = false;
		m_NeedChangeZ = false;
	}

	void Start()
	{
		m_DD = SceneController.Get().GetCharacterByID(2) as DD_Character04;
	}

	protected override void Update()
	{
		// Starting a scripted move drops the head state before base.Update runs.
		if (startMove)
			isOnHead = false;
		base.Update();
		// The body constraint is off by default each frame; only the moving walk branch turns it
		// back on.
		bodyConstraint.enabled = false;
		bool enable = false;
		if (m_StartRotate)
		{
			m_CurRotateTime += Time.deltaTime;
			// With a 0.5 s duration, at 0.25 s the rotation is halfway. Once time runs out it
			// snaps to the exact target and stops.
			if (m_CurRotateTime >= m_RotateDuration)
			{
				transform.rotation = m_TargetRotate;
				m_StartRotate = false;
			}
			else
			{
				transform.rotation = Quaternion.Lerp(m_FromRotate, m_TargetRotate, m_CurRotateTime / m_RotateDuration);
			}
		}
		if (enableTinyObject)
		{
			enable = true;
		}
		// When following while on the head, it only ensures tinyObject is shown and skips the
		// rest. When not following and control is lost, a move is scripted or it is on a ladder,
		// tinyObject's visibility follows enableTinyObject, and hiding it clears every trigger
		// connection under it.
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
			if (tinyObject.gameObject.activeSelf != enable)
			{
				tinyObject.gameObject.SetActive(enable);
				if (!enable)
				{
					var triggers = tinyObject.GetComponentsInChildren<SceneTrigger>(true);
					for (int i = 0, max = triggers.Length; i < max; ++i)
					{
						triggers[i].RemoveConnetObjectAll();
					}
				}
			}
			if (startMove)
				aniStateListener.ChangeToState(this.walkState, 0, true);
			return;
		}
		if (!tinyObject.gameObject.activeSelf)
		{
			tinyObject.gameObject.SetActive(true);
		}
		// Detects the start of a fall: vertical speed turned negative, or ground was lost while
		// falling. m_DD's head platform is enabled only if trigger 1 exists and has no connected
		// object 1.
		if ((lastVelocityY >= 0f && controller.velocity.y < 0f) || 
			(lastGrounded && !isGrounded && controller.velocity.y < 0f))
		{
			if (SceneController.Get().GetTriggerByID(1) && 
				!SceneController.Get().GetTriggerByID(1).GetConnetObjectByID(1))
			{
				m_DD.SetHeadPlatform(true);
			}
		}
		
		if (!lastGrounded && isGrounded)
		{
			jump = false;
			if (holdTinyObject && tinyObject.GetComponentInChildren<SceneTrigger>().triggerID == 32)
				aniStateListener.ChangeToState("ABI_jump2_3", 0, false);
			else
				aniStateListener.ChangeToState(jumpState3, 0, false);
		}
		else
		{
			if (isGrounded)
			{
				// isOnHead is recomputed by raycast each grounded frame, and LateUpdate reads it.
				isOnHead = Character.RayCast(controller, LayerMask.GetMask(new string[] { "Head" }));

				if (!isOnHead)
				{
					m_DD.SetHeadPlatform(false);
				}
				else
				{
					if (m_DD.CompleteMove())
					{
						// Resets the anchor to this position once m_DD has finished moving, so
						// LateUpdate's offset tracking starts from where this character stands.
						m_DD.headAnchor.position = transform.position;
					}
					if (m_DD.follow.IsFollow())
					{
						m_DD.follow.StopFollow();
					}
					//控制Z轴
					transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, transform.position.y, 0.01f), ref headZVelocity, 0.5f);
				}
				//人物站在三角形地表时, 需要修正Z轴至floorZ位置
				if (Character.RayCast(controller, LayerMask.GetMask(new string[] { "Floor" })) && !specialState && !dontChangeState)
				{
					m_NeedChangeZ = true;
				}
				else
				{
					m_NeedChangeZ = false;
				}
			}

			// In a landing state, a held jump starts the matching jump; otherwise it goes to idle
			// and returns before lastGrounded and lastVelocityY are stored.
			if (aniStateListener.curState == jumpState3 || aniStateListener.curState == "ABI_jump2_3")
			{
				if (jumpButtonDown)
				{
					prepareJump = true;
					finishJumpState1 = false;
					if (aniStateListener.curState == "ABI_jump2_3")
					{
						aniStateListener.ChangeToState("ABI_jump2_1", 0, false);
					}
					else
					{
						aniStateListener.ChangeToState(jumpState1, 0, false);
					}
				}
				else
				{
					aniStateListener.ChangeToState(idleState[0], 0, false);//idle1
					return;
				}
			}

			if (isGrounded && !holdObject && !dontChangeState)
			{
				// A prepared jump whose start state was left without finishing is cancelled, so
				// new input can start a jump again.
				if (aniStateListener.curState != jumpState1 && aniStateListener.curState != "ABI_jump2_1" && 
					!finishJumpState1 && prepareJump)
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
						if (!splitBody)
						{
							if (holdTinyObject)
							{
								aniStateListener.ChangeToState("ABI_stay1", 0, false);
							}
							else if (!idleState.Contains(aniStateListener.curState))
							{
								aniStateListener.ChangeToState(idleState[0], 0, false);//idle1
							}
						}
						else
						{
							aniStateListener.ChangeToState("ABI_walk1_wheels2", 1, true);
						}
					}
					else
					{
						if (specialState)
						{
							return;
						}
						if(idleDontChangeState)
                        {
							idleDontChangeState = false;
                        }
						
						bodyConstraint.enabled = true;
						if (holdTinyObject && tinyObject.GetComponentInChildren<SceneTrigger>().triggerID == 32)
							aniStateListener.ChangeToState("ABI_walk1_body4", 0, true);
						else if (splitBody)
						{
							aniStateListener.ChangeToState("ABI_walk1_wheels", 1, true);
						} 
						else
						{
							// Input wants motion but the controller did not move, so the character
							// is blocked. It plays the too-high climb if trigger 101 has "TooHigh"
							// connected; otherwise it plays unableWalk1, unless unableWalk2 is
							// already playing.
							if (controller.velocity.x != 0f)
							{
								aniStateListener.ChangeToState(walkState, 0, true);
							}
							else
							{
								bodyConstraint.enabled = false;
								if (SceneController.Get().GetTriggerByID(101).GetConnetObjectByName("TooHigh"))
									aniStateListener.ChangeToState("ABI_climbDown_toohigh", 0, true);
								else if (aniStateListener.curState != unableWalk2)
									aniStateListener.ChangeToState(unableWalk1, 0, false);
							}
						}
					}
				}
			}
		}
		// Previous-frame values feed the fall check and landing check above.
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
		//跟随小胖进入阿比哭泣阶段时无法调整角色位姿
		if (isOnHead)
		{
			// Without control it snaps to the anchor, mirrors m_DD's facing when m_DD has no
			// follow target, and moves only vertically through the controller.
			if (!canControl)
			{
				transform.position = m_DD.headAnchor.position;
				if (m_DD.follow.GetTarget() == null)
					ani.Skeleton.FlipX = m_DD.flipRelative ? m_DD.ani.Skeleton.FlipX : !m_DD.ani.Skeleton.FlipX;
				controller.Move(new Vector3(0f, velocity.y, 0f) * Time.deltaTime);
				m_LastHeadAnchor = Vector3.zero;
			}
			else if (!m_DD.CompleteMove())
			{
				// While controllable and m_DD is still moving, it adds the anchor's movement since
				// last frame; the first frame only records the anchor.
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

	/// <summary>
	/// 旋转身体
	/// </summary>
	/// <param name="to"></param>
	/// <param name="time"></param>
	public void RotateBody(Quaternion to, float time)
	{
		// lockRotation is set here and is not cleared anywhere in this class.
		lockRotation = true;
		m_StartRotate = true;
		m_CurRotateTime = 0f;
		m_RotateDuration = time;
		m_FromRotate = transform.rotation;
		m_TargetRotate = to;
	}
}
