/*
 * Drives ABI in a level shared with DD. Each frame the base update runs, then this class picks her
 * Spine state from landing, jump input, intended and actual horizontal velocity, and whether she
 * holds a small item. Standing on a Head-layer collider moves DD's headAnchor to ABI and stops
 * DD's follow; while ABI is on the head and not controlled, LateUpdate pins her to that anchor and
 * sets her facing from DD's. DD is fetched in Start as character id 2, so it is null during Awake.
 * Puzzle methods test pipe and item positions, keep a list of installed trigger ids, and attach a
 * pipe end to ABI's left hand.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

public sealed class ABI_Character06 : Character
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

	// the pipe socket ABI looks at (interactive 22/23/24)
	public int checkPipeId;

	public bool hasInteractInspector;

	public bool hasPickedShortPipe;

	// the pipelines 17/18/19 of the electric room already installed
	private List<int> m_InstalledPipelines = new List<int>();

	private DD_Character06 m_DD;

	// the short pipe (6303) is joined to the long one (6304)
	public bool HasPipeConnect
	{
		get
		{
			SceneTrigger shortPipe = SceneController.Get().GetTriggerByID(6303);
			SceneTrigger longPipe = SceneController.Get().GetTriggerByID(6304);
			// Joined means the short pipe's item has been reparented under the long pipe's item; a
			// missing trigger gives false.
			return shortPipe && longPipe && shortPipe.transform.parent.parent == longPipe.transform.parent;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Head is added to the ground layers so ABI can stand on DD's head.
		mask = LayerMask.GetMask("Floor", "Platform", "Head");
		isOnHead = false;
		hasInteractInspector = false;
	}

	private void Start()
	{
		m_DD = SceneController.Get().GetCharacterByID(2) as DD_Character06;
	}

	protected override void Update()
	{
		base.Update();
		// While following, only standing on the head stops the update; otherwise the follow case
		// falls through to the state choice below.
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
		// Grounded now but not last frame means she just landed, which switches to jumpState3.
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
			// While jumpState3 plays, only a new jump press leaves it; otherwise the early return
			// also leaves lastGrounded and lastVelocityY untouched this frame.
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
					return;
				}
			}
			if (isGrounded && !holdObject && !dontChangeState)
			{
				// A prepared jump that is neither in jumpState1 nor past part one is dropped, so
				// the next press can start a new one.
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
			// LateUpdate runs after every Update, so ABI lands on the anchor's final position for
			// this frame. With flipRelative false she faces opposite to DD.
			transform.position = m_DD.headAnchor.position;
			ani.Skeleton.FlipX = m_DD.flipRelative ? m_DD.ani.Skeleton.FlipX : !m_DD.ani.Skeleton.FlipX;
			// Only vertical velocity is applied, leaving horizontal placement to the anchor.
			controller.Move(new Vector3(0f, velocity.y, 0f) * Time.deltaTime);
		}
	}

	public bool CheckDoorknobOnWindow()
	{
		Transform item = SceneController.Get().GetInteractiveFieldByID(6102).transform.parent;
		// True only while the item carrying interactive 6102 has a kinematic rigidbody, the state
		// that pickups in this code leave items in.
		if (item && item.GetComponent<Rigidbody>().isKinematic)
		{
			return true;
		}
		return false;
	}

	public bool CheckPipelineComplete(int triggerID)
	{
		return m_InstalledPipelines.Contains(triggerID);
	}

	public void InstallPipeline(int triggerID)
	{
		// Adding an id twice keeps a single entry, so CheckPipelineComplete is a plain membership
		// test.
		if (!m_InstalledPipelines.Contains(triggerID))
		{
			m_InstalledPipelines.Add(triggerID);
		}
	}

	// ABI catches the end of the pipeline pickUpItemTriggerID in the air and holds it
	public void PickUpPipeline()
	{
		SceneTrigger trigger = SceneController.Get().GetTriggerByID(pickUpItemTriggerID);
		Transform end = trigger.transform.parent;
		end.SetParent(tinyObject);
		BoneFollower boneFollower = end.GetComponent<BoneFollower>();
		if (!boneFollower)
		{
			boneFollower = end.gameObject.AddComponent<BoneFollower>();
		}
		boneFollower.SkeletonRenderer = ani;
		boneFollower.boneName = "left_hand";
		// Unlike the item pickup, the pipe end does not turn with the hand bone, and its local z
		// is left unchanged.
		boneFollower.followBoneRotation = false;
		boneFollower.followZPosition = false;
		boneFollower.followFlip = true;
		boneFollower.flipX = ani.Skeleton.FlipX;
		boneFollower.enabled = true;
		trigger.GetComponentInParent<Rigidbody>().isKinematic = true;
		holdTinyObject = true;
	}
}
