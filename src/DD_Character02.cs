/*
 * Maps DD's movement state to animation every frame, on top of Character. While DD is followed, or
 * player-controlled and not on a scripted move, Update detects the jump apex and landing, toggles
 * the lift colliders, starts or buffers jumps, and picks idle, walk, push or lamp animations. A
 * jump wind-up saves the walking speed in m_PrepareJumpSpeed and zeroes velocity.x;
 * DD_AnimationStateListener02 reads it back through GetPrepareJumpSpeed and clears the prepare
 * flags when landing ends. Split-body rigs use track 0 for the body and track 1 for the feet, and
 * lockBody keeps the body track untouched.
 */
using UnityEngine;

public sealed class DD_Character02 : Character
{
    public Collider headPlatform;
    public Transform headAnchor;//头顶点
    public bool flipRelative;//目标物与角色是否为一侧

    /// <summary>
    /// Transform of the pushed lift. Update reads it whenever holdObject is set and DD walks, so it
    /// must be assigned before holdObject is.
    /// </summary>
    [HideInInspector]
    public Transform Lift;
    /// <summary>
    /// Set by the ground test in Update: false on Floor, true when trigger 15 holds object 2.
    /// </summary>
    [HideInInspector]
    public bool onTheLift;
    /// <summary>
    /// Together with needCloseBulb being false, switches idle and walk to the "withlight" variants.
    /// The listener clears it when the first-floor button completes.
    /// </summary>
    [HideInInspector]
    public bool holdBulb;
    /// <summary>
    /// Set by DD_ControlBulb when it hides the bulb; while it is true, the plain animations are
    /// used even if holdBulb is set.
    /// </summary>
    [HideInInspector]
    public bool needCloseBulb;
    /// <summary>
    /// Read by DD_ControlBulb: only when this is true can a non-controlling trigger hide the bulb.
    /// </summary>
    [HideInInspector]
    public bool openWindow;

    /// <summary>
    /// Horizontal speed captured when a grounded jump is prepared, and restored by the listener
    /// after the wind-up.
    /// </summary>
    public float m_PrepareJumpSpeed;

    /// <summary>
    /// Bounds for the lift, found by name in Awake. The scene must contain both objects, or
    /// GameObject.Find returns null and Awake throws.
    /// </summary>
    Transform m_LiftLeftPoint;
    Transform m_LiftRightPoint;

    protected override void Awake()
    {
        base.Awake();
        mask = LayerMask.GetMask("Floor", "Platform2");

        onTheLift = false;
        holdBulb = false;
        needCloseBulb = false;
        Lift = null;

        m_LiftLeftPoint = GameObject.Find("LiftLeftPoint").transform;
        m_LiftRightPoint = GameObject.Find("LiftRightPoint").transform;
    }

    protected override void Update()
    {
        base.Update();

        // A follower that is not in a special state cannot keep holding the lift.
        if (startFollow && !specialState && holdObject)
        {
            holdObject = false;
        }

        // Only followers, or a controllable DD with startMove clear, get the logic below; the else
        // branch handles scripted walks.
        if (startFollow || (canControl && !startMove))
        {
            // lastVelocityY ≥ 0 followed by a negative controller velocity means the jump passed
            // its apex this frame. The lift's platform and left border colliders are then enabled,
            // unless trigger 15 holds object 2 or trigger 2 holds "LeftBorderTrigger16".
            if (lastVelocityY >= 0)
            {
                if (controller.velocity.y < 0)
                {
                    if (SceneController.Get().GetTriggerByID(15) &&
                        !SceneController.Get().GetTriggerByID(15).GetConnetObjectByID(2) &&
                        SceneController.Get().GetTriggerByID(2) &&
                        !SceneController.Get().GetTriggerByID(2).GetConnetObjectByName("LeftBorderTrigger16"))
                    {
                        LiftController.Get().Platform2.enabled = true;
                        LiftController.Get().LeftBorder2.enabled = true;
                    }
                }
            }

            // 跳到地面上
            if (!lastGrounded && isGrounded)
            {
                // The jump flag and horizontal speed are cleared before the landing animation,
                // which is split across two tracks for split-body rigs.
                jump = false;
                velocity.x = 0;

                if (splitBody)
                {
                    if (!lockBody)
                    {
                        aniStateListener.ChangeToState("DD_jump1_3_body");
                    }
                    aniStateListener.ChangeToState("DD_jump1_3_feet", 1);
                }
                else
                {
                    aniStateListener.ChangeToState(jumpState3);
                }
            }
            else if (isGrounded)
            {
                // While DD stands, a Floor raycast means solid ground: the lift colliders are
                // turned off and onTheLift is cleared. Otherwise, standing on the lift is inferred
                // from trigger 15 holding object 2.
                if (RayCast(controller, LayerMask.GetMask("Floor")))
                {
                    if (LiftController.Get())
                    {
                        LiftController.Get().Platform2.enabled = false;
                        LiftController.Get().LeftBorder2.enabled = false;
                    }
                    onTheLift = false;
                }
                else if (SceneController.Get().GetTriggerByID(15) && SceneController.Get().GetTriggerByID(15).GetConnetObjectByID(2))
                {
                    onTheLift = true;
                }

                // While the landing animation plays, a jump press is buffered into a new wind-up
                // whose direction comes straight from input. For example, input −0.3 gives
                // −walkSpeed and FlipX true. Without a press the method returns and leaves the
                // state change to the listener's HandleEnd.
                if (aniStateListener.curState == jumpState3 || aniStateListener.curState == "DD_jump1_3_body")
                {
                    if (jumpButtonDown && !lockBody)
                    {
                        prepareJump = true;
                        finishJumpState1 = false;

                        float normalizedVelocityX = InputController.Get().x;
                        velocity.x = normalizedVelocityX != 0 ? walkSpeed * Mathf.Sign(normalizedVelocityX) : 0;

                        if (normalizedVelocityX > 0)
                        {
                            ani.Skeleton.FlipX = false;
                        }
                        else if (normalizedVelocityX < 0)
                        {
                            ani.Skeleton.FlipX = true;
                        }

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
                    else
                    {
                        // This return, like the ones below, also skips the lastGrounded and
                        // lastVelocityY update at the end, so those keep the values of the last
                        // frame that reached it.
                        return;
                    }
                }

                if (isGrounded && !dontChangeState)
                {
                    // A wind-up that is flagged but neither playing nor finished has been
                    // interrupted, so the prepare flags are reset and walking is re-enabled.
                    if (aniStateListener.curState != jumpState1 && aniStateListener.curState != "DD_jump1_1_body" && !finishJumpState1 && prepareJump)
                    {
                        prepareJump = false;
                        canMoveWhenPrepareJump = true;
                    }

                    if (!prepareJump)
                    {
                        // A jump from idle or walk saves the current speed for the listener and
                        // zeroes velocity.x, so DD stands still through the wind-up.
                        if (jumpButtonDown && !lockBody && !holdObject)
                        {
                            if (idleDontChangeState)
                            {
                                idleDontChangeState = false;
                            }

                            prepareJump = true;
                            finishJumpState1 = false;

                            m_PrepareJumpSpeed = velocity.x;

                            velocity.x = 0;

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
                        else if (velocity.x == 0)
                        {
                            if (idleDontChangeState)
                            {
                                return;
                            }

                            if (splitBody)
                            {
                                if (!lockBody)
                                {
                                    aniStateListener.ChangeToState("DD_stay_body", 0, true);
                                }
                                aniStateListener.ChangeToState("DD_stay_feet", 1, true);
                            }
                            else if (holdObject)
                            {
                                aniStateListener.ChangeToState("DD_push_stay", 0, true);
                                if (LiftController.Get().up)
                                {
                                    SceneController.Get().PlayAnimation(15, "stay_up", false, true, 1, 0);
                                }
                                else
                                {
                                    SceneController.Get().PlayAnimation(15, "stay", false, true, 1, 0);
                                }
                            }
                            else if (holdBulb && !needCloseBulb)
                            {
                                aniStateListener.ChangeToState("DD_stay_withlight", 0, true);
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

                            // While pushing, DD faces right and the lift is kept 3.2 units ahead.
                            // A positive speed plays the push pair on DD and lift skeleton 15;
                            // otherwise the revert pair plays.
                            if (holdObject)
                            {
                                ani.Skeleton.FlipX = false;
                                Lift.position = new Vector3(transform.position.x + 3.2f, Lift.position.y, Lift.position.z);

                                if (velocity.x > 0)
                                {
                                    aniStateListener.ChangeToState("DD_push", 0, true);
                                    if (Lift.GetComponent<LiftController>().up)
                                    {
                                        SceneController.Get().PlayAnimation(15, "move_up", true, true, 1, 0);
                                    }
                                    else
                                    {
                                        SceneController.Get().PlayAnimation(15, "move", true, true, 1, 0);
                                    }
                                }
                                else
                                {
                                    aniStateListener.ChangeToState("DD_push_revert", 0, true);
                                    if (Lift.GetComponent<LiftController>().up)
                                    {
                                        SceneController.Get().PlayAnimation(15, "move_up_revert", true, true, 1, 0);
                                    }
                                    else
                                    {
                                        SceneController.Get().PlayAnimation(15, "move_revert", true, true, 1, 0);
                                    }
                                }

                                // Past either bound, the lift is snapped to that bound and
                                // released. For example, DD at x 100 puts the lift at 103.2; with
                                // LiftLeftPoint at 104, the lift moves to 104 and holdObject
                                // clears.
                                if (Lift.position.x < m_LiftLeftPoint.position.x)
                                {
                                    holdObject = false;
                                    Lift.position = m_LiftLeftPoint.position;
                                    if (LiftController.Get().up)
                                    {
                                        SceneController.Get().PlayAnimation(15, "stay_up", false, true, 1, 0);
                                    }
                                    else
                                    {
                                        SceneController.Get().PlayAnimation(15, "stay", false, true, 1, 0);
                                    }
                                }
                                else if (Lift.position.x > m_LiftRightPoint.position.x)
                                {
                                    holdObject = false;
                                    Lift.position = m_LiftRightPoint.position;
                                    if (LiftController.Get().up)
                                    {
                                        SceneController.Get().PlayAnimation(15, "stay_up", false, true, 1, 0);
                                    }
                                    else
                                    {
                                        SceneController.Get().PlayAnimation(15, "stay", false, true, 1, 0);
                                    }
                                }
                            }
                            else if (holdBulb && !needCloseBulb)
                            {
                                aniStateListener.ChangeToState("DD_walk_withlight", 0, true);
                            }
                            else
                            {
                                if (splitBody)
                                {
                                    if (!lockBody)
                                    {
                                        aniStateListener.ChangeToState("DD_walk_body", 0, true);
                                    }
                                    aniStateListener.ChangeToState("DD_walk_feet", 1, true);
                                }
                                else
                                {
                                    aniStateListener.ChangeToState(walkState, 0, true);
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Scripted walks, with canControl clear and startMove set, only get the walk
            // animation; the return skips the bookkeeping below.
            if (!canControl && startMove)
            {
                if (splitBody)
                {
                    if (!lockBody)
                    {
                        aniStateListener.ChangeToState("DD_walk_body", 0, true);
                    }
                    aniStateListener.ChangeToState("DD_walk_feet", 1, true);
                }
                else
                {
                    aniStateListener.ChangeToState(walkState, 0, true);
                }
            }
            return;
        }

        // Recorded for the next frame's apex and landing checks.
        lastGrounded = isGrounded;
        lastVelocityY = controller.velocity.y;
    }

    public void SetHeadPlatform(bool isEnable)
    {
        headPlatform.enabled = isEnable;
    }

    /// <summary>
    /// Read by the listener when the wind-up animation completes.
    /// </summary>
    public float GetPrepareJumpSpeed()
    {
        return m_PrepareJumpSpeed;
    }
}
