/*
 * Drives ABI in a level shared with DD and times the ice cream she carries. The thaw timer runs
 * first, even while the character is locked. Then the base update and the state choice follow:
 * landing, jump, idle or walk, with DD's headAnchor moved to ABI when she stands on a Head-layer
 * collider. LateUpdate pins an uncontrolled ABI to that anchor with DD's facing, except while the
 * BFDIA character is the current one. DD is fetched in Start by the GAS id.
 */
using UnityEngine;
using Spine.Unity;

public sealed class ABI_Character08 : Character
{
    [SpineAnimation]
    public string unableWalk1;

    [SpineAnimation]
    public string unableWalk2;

    public Transform tinyObject;

    public int pickUpItemTriggerID;

    [HideInInspector]
    public bool isOnHead = false;

    // ABI holds the ID card on the kitchen console
    public bool controlKitchenCard;

    // the electric box socket ABI works at (8313 or 8315)
    public int electricBoxCircuit;

    public bool iceCreamThaw;

    // area of the scene the character is in; the partner follows only inside the same one
    public int locationState;

    // seconds the ice cream 8102 lasts in ABI's hand before it melts
    private const float ICE_CREAM_THAW_TIME = 30f;
    private float m_IceCreamHoldTime;

    private DD_Character08 m_DD;

    protected override void Awake()
    {
        base.Awake();
        mask = LayerMask.GetMask("Floor", "Platform", "Head");
        isOnHead = false;
    }

    void Start()
    {
        m_DD = SceneController.Get().GetCharacterByID((int)Enums.ID.GAS) as DD_Character08;
    }

    protected override void Update()
    {
        // Placed before the lock check, so the ice cream keeps melting while ABI is locked.
        if (holdTinyObject && pickUpItemTriggerID == 8102 && !iceCreamThaw)
        {
            m_IceCreamHoldTime += Time.deltaTime;
            if (m_IceCreamHoldTime >= ICE_CREAM_THAW_TIME)
            {
                iceCreamThaw = true;
            }
        }

        // A locked character skips the base update and everything after, including the
        // lastGrounded bookkeeping.
        if (isLocked)
        {
            return;
        }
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
                    // The early return while jumpState3 plays also leaves lastGrounded and
                    // lastVelocityY unchanged this frame.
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
                    else if (velocity.x == 0)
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
                        // Holding a small item walks with the plain walkState and bypasses the
                        // blocked check, so unableWalk1 plays only with empty hands and no actual
                        // x movement.
                        if (holdTinyObject || controller.velocity.x != 0)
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

    void LateUpdate()
    {
        // While the BFDIA character is current, the pin is skipped and ABI stays wherever her own
        // controller put her.
        if (isOnHead && !canControl && SceneController.Get().curCharacter.ani.globalID != (int)Enums.ID.BFDIA)
        {
            transform.position = m_DD.headAnchor.position;
            ani.Skeleton.FlipX = m_DD.flipRelative ? m_DD.ani.Skeleton.FlipX : !m_DD.ani.Skeleton.FlipX;

            controller.Move(new Vector3(0, velocity.y, 0) * Time.deltaTime);
        }
    }

    // ABI may take the kitchen card only with free hands
    public bool CheckPickKitchenCard()
    {
        // True exactly when no small item is held.
        return !holdTinyObject;
    }
}
