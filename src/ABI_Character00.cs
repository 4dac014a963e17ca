/*
 * Runs the ABI character each frame on top of Character. It picks the Spine state (walk, idle,
 * jump phases, fence walk, blocked walk) from grounding, actual and intended velocity, and jump
 * input, and keeps its pairing with character 2, a DD_Character00, in step. Update raycasts
 * against the Head layer to learn whether ABI stands on DD, toggles DD's head platform collider,
 * moves DD's headAnchor to ABI and sets fixed z depths. LateUpdate snaps ABI to that anchor while
 * it rides without control. ABI_AnimationStateListener00 closes the loop by clearing
 * dontChangeState, jump and prepareJump as animations end.
 */
using UnityEngine;

public sealed class ABI_Character00 : Character
{
    [SpineAnimation]
    public string unableWalk1;
    [SpineAnimation]
    public string unableWalk2;
    /// <summary>
    /// Update disables it at the start of each frame's logic and turns it on again only in the
    /// branch where ABI walks.
    /// </summary>
    public SkeletonUtilityBodyConstraint bodyConstraint;

    /// <summary>
    /// Set when a Floor raycast hits while the state is free to change, and consumed at the end of
    /// Update, which sets z to -1.42 once trigger 2 has no connected object 1.
    /// </summary>
    private bool m_NeedChangeZ;

    [HideInInspector]
    public bool isOnHead;

    protected override void Awake()
    {
        base.Awake();

        // ABI also collides with the Head layer, unlike DD, whose mask is Floor and Platform2;
        // this is what lets ABI land on DD.
        mask = LayerMask.GetMask("Floor", "Platform", "Head");

        isOnHead = false;
        m_NeedChangeZ = false;
    }

    protected override void Update()
    {
        // While startMove is set, ABI is treated as off the head for this frame.
        if (startMove)
        {
            isOnHead = false;
        }

        base.Update();

        // Cleared every frame, so any early return below leaves the constraint off.
        bodyConstraint.enabled = false;

        // While following, a move plays the walk and skips the rest, and standing on the head also
        // skips it. Without following, lack of control, a move or a ladder climb exits early. The
        // grounding and jump logic below runs only for a controlled, free character or for a
        // follower that is neither moving nor on the head.
        if (startFollow)
        {
            if (startMove)
            {
                aniStateListener.ChangeToState(walkState);
                return;
            }
            else
            {
                if (isOnHead)
                {
                    return;
                }
            }
        }
        else if (!canControl || startMove || climbLadder)
        {
            if (startMove)
            {
                aniStateListener.ChangeToState(walkState);
            }
            return;
        }

        // Detects the start of a fall: vertical velocity has turned negative, or the character
        // left the ground while moving down. If character 2 and trigger 1 exist and trigger 1 has
        // no connected object 1, DD's head platform is enabled so ABI can land on it.
        if ((lastVelocityY >= 0 && controller.velocity.y < 0) || (lastGrounded && !isGrounded && controller.velocity.y < 0))
        {
            if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetTriggerByID(1) && !SceneController.Get().GetTriggerByID(1).GetConnetObjectByID(1))
            {
                (SceneController.Get().GetCharacterByID(2) as DD_Character00).SetHeadPlatform(true);
            }
        }

        // Touchdown edge (not grounded last frame, grounded now) clears jump and starts the
        // landing phase.
        if (!lastGrounded && isGrounded)
        {
            jump = false;
            aniStateListener.ChangeToState(jumpState3);
        }
        else
        {
            if (isGrounded && SceneController.Get().GetCharacterByID(2))
            {
                // Only when grounded and character 2 exists does a Head-layer raycast decide
                // isOnHead.
                isOnHead = RayCast(controller, LayerMask.GetMask("Head"));

                // Off the head, DD's head collider is disabled. On the head, DD's headAnchor moves
                // to ABI's position, DD stops following and ABI's z is set to -1.29.
                if (!isOnHead)
                {
                    (SceneController.Get().GetCharacterByID(2) as DD_Character00).SetHeadPlatform(false);
                }
                else
                {
                    ((SceneController.Get().GetCharacterByID(2) as DD_Character00).headAnchor).position = this.transform.position;

                    if (SceneController.Get().GetCharacterByID(2).follow.IsFollow())
                    {
                        SceneController.Get().GetCharacterByID(2).follow.StopFollow();
                    }

                    transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -1.29f);
                }

                // A Floor hit outside a special or locked state schedules the z change that is
                // applied after the grounding flags are saved.
                if (RayCast(controller, LayerMask.GetMask("Floor")) && !specialState && !dontChangeState)
                {
                    m_NeedChangeZ = true;
                }
            }

            // During landing, a pressed jump button chains straight into a new jump. Otherwise the
            // frame ends here, so idle and walk selection waits until the listener's HandleEnd
            // leaves jumpState3.
            if (aniStateListener.curState == jumpState3)
            {
                if (jumpButtonDown)
                {
                    prepareJump = true;
                    finishJumpState1 = false;
                    aniStateListener.ChangeToState(jumpState1);
                }
                else
                {
                    return;
                }
            }
            if (isGrounded && !holdObject && !dontChangeState)
            {
                // A windup that moved off jumpState1 before its completion set finishJumpState1 is
                // dropped, for example when another transition replaced jumpState1.
                if (aniStateListener.curState != jumpState1 && !finishJumpState1 && prepareJump)
                {
                    prepareJump = false;
                }

                if (!prepareJump)
                {
                    if (jumpButtonDown)
                    {
                        // idleDontChangeState holds the current idle: jump or movement input
                        // clears it, and standing still while it is set returns early.
                        if (idleDontChangeState)
                        {
                            idleDontChangeState = false;
                        }

                        prepareJump = true;
                        finishJumpState1 = false;
                        aniStateListener.ChangeToState(jumpState1);
                    }
                    else if (velocity.x == 0)
                    {
                        if (idleDontChangeState)
                        {
                            return;
                        }

                        // A random idle is chosen only when the current state is not already an
                        // idle, so the listener's completion handler keeps control of idle
                        // cycling.
                        if (!idleState.Contains(aniStateListener.curState))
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

                        bodyConstraint.enabled = true;

                        // velocity is the intended speed and controller.velocity is the movement
                        // that actually happened. Real motion walks, or uses the fence walk when
                        // trigger 6 has connected object 1. Intent with no motion means ABI is
                        // blocked: it plays the too-high climb-down if trigger 101 holds an object
                        // named TooHigh, otherwise unableWalk1 unless unableWalk2 is already
                        // playing.
                        if (controller.velocity.x != 0)
                        {
                            if (SceneController.Get().GetTriggerByID(6) && SceneController.Get().GetTriggerByID(6).GetConnetObjectByID(1))
                            {
                                aniStateListener.ChangeToState("ABI_walkplayfence");
                            }
                            else
                            {
                                aniStateListener.ChangeToState(walkState);
                            }
                        }
                        else
                        {
                            bodyConstraint.enabled = false;

                            if (SceneController.Get().GetTriggerByID(101).GetConnetObjectByName("TooHigh"))
                            {
                                aniStateListener.ChangeToState("ABI_climbDown_toohigh");
                            }
                            else
                            {
                                if (aniStateListener.curState != unableWalk2)
                                {
                                    aniStateListener.ChangeToState(unableWalk1);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Saved for the edge tests at the top of the next frame; the early returns above skip
        // this.
        lastGrounded = isGrounded;
        lastVelocityY = controller.velocity.y;

        if (m_NeedChangeZ && SceneController.Get().GetTriggerByID(2) && !SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1))
        {
            if (transform.position.z != -1.42f)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, -1.42f);
            }
            m_NeedChangeZ = false;
        }
    }

    private void LateUpdate()
    {
        // While riding DD without control, ABI is placed at headAnchor after the Update calls and
        // faces the same way as DD when flipRelative is true or the opposite way when it is false.
        // For example, flipRelative false with DD FlipX true gives ABI FlipX false. Vertical
        // velocity is still applied through the controller.
        if (isOnHead && !canControl)
        {
            DD_Character00 headObj = (SceneController.Get().GetCharacterByID(2) as DD_Character00);
            this.transform.position = headObj.headAnchor.position;
            ani.Skeleton.FlipX = headObj.flipRelative ? headObj.ani.Skeleton.FlipX : !headObj.ani.Skeleton.FlipX;
            controller.Move(new Vector3(0, velocity.y, 0) * Time.deltaTime);
        }
    }
}
