/*
 * Drives one character's Spine animation states each frame on top of the inherited Character
 * update, plus an optional timed body rotation. Update first advances any rotation started by
 * RotateBody, then takes one of two paths. While not following and either without control or in a
 * startMove, it syncs tinyObject's visibility, plays walk or carry loops and returns. Otherwise it
 * keeps tinyObject visible and handles landing, jump preparation, idling and walking from ground
 * state and input. Split bodies play the body clip on track 0 and the feet clip on track 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public sealed class DD_Character04 : Character
{
    /// <summary>
    /// Switched on or off only through SetHeadPlatform.
    /// </summary>
    public Collider headPlatform;
    public Transform headAnchor;
    public bool flipRelative;
    public bool canFollow;
    public Transform tinyObject;
    public int pickUpItemTriggerID;
    /// <summary>
    /// Horizontal velocity saved when a grounded jump preparation starts, before velocity.x is
    /// zeroed, and read back through GetPrepareJumpSpeed. The landing-into-jump path does not write
    /// it, so it keeps the earlier value there.
    /// </summary>
    public float m_PrepareJumpSpeed;
    public bool holdTurtle;
    /// <summary>
    /// Set by RotateBody and cleared by Update once m_CurRotateTime reaches m_RotateDuration.
    /// </summary>
    bool m_StartRotate;

    float m_CurRotateTime;

    float m_RotateDuration;

    /// <summary>
    /// Rotation captured when RotateBody was called. The lerp starts from here, not from the
    /// current rotation, so progress is a fraction of the whole turn.
    /// </summary>
    Quaternion m_FromRotate;

    Quaternion m_TargetRotate;

    protected override void Awake()
    {
        base.Awake();
        canFollow = true;
        // Assigned after base.Awake, so these three layers replace whatever the base setup put in
        // mask. canFollow is also reset to true on every Awake.
        mask = LayerMask.GetMask(new string[]
            {
            "Floor",
            "Platform2",
            "Ground"
            });
    }

    protected override void Update()
    {
        base.Update();

        // Desired visibility of tinyObject on the first path; it is true only while the inherited
        // enableTinyObject is set.
        bool b = false;

        // Interpolates by elapsed over duration. For example, a 0.5 s duration with 0.2 s elapsed
        // gives t = 0.4. On the frame elapsed time reaches the duration, the rotation snaps to the
        // exact target and stops, so it never ends partly interpolated.
        if (m_StartRotate)
        {
            m_CurRotateTime += Time.deltaTime;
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
            b = true;
        }

        if (startFollow)
        {
            if (specialState)
            {

            }
            else
            {
                // While following outside a special state, any held object is dropped by clearing
                // holdObject.
                if (holdObject)
                {
                    holdObject = false;
                }
            }
        }
        
        // First path: not following, and either control is taken away or a startMove is running.
        // It returns unconditionally before lastGrounded and lastVelocityY are updated. The
        // landing check on the second path therefore compares against the last frame that reached
        // the end of Update.
        if (startFollow == false && (canControl == false || startMove))
        {
            // Toggles only when control is off and the active state differs, so SetActive and the
            // trigger cleanup run once per change rather than every frame. tinyObject must be
            // assigned.
            if (canControl == false && tinyObject.gameObject.activeSelf != b)
            {
                tinyObject.gameObject.SetActive(b);

                if (b == false)
                {
                    // Passing true includes inactive children, so triggers under the object just
                    // hidden are still found and lose all connected objects.
                    SceneTrigger[] triggers = tinyObject.GetComponentsInChildren<SceneTrigger>(true);
                    for (int i = 0, count = triggers.Length; i < count; ++i)
                    {
                        triggers[i].RemoveConnetObjectAll();
                    }
                }
            }

            if (startMove)
            {
                if (holdTinyObject)
                {
                    // Carry animations are chosen by pickUpItemTriggerID. Only 17, 29 and 30 are
                    // handled; any other ID leaves the current state as it is.
                    switch (pickUpItemTriggerID)
                    {
                        case 17:
                            if (holdTurtle)
                            {
                                // With holdTurtle the skeleton is forced to one facing, and the
                                // sign of m_MoveSpeed.x selects the normal or reverted run. When
                                // m_MoveSpeed.x is exactly 0, neither branch runs and the state is
                                // unchanged.
                                ani.Skeleton.FlipX = true;

                                if (m_MoveSpeed.x < 0)
                                {
                                    aniStateListener.ChangeToState("DD_run_withturtle_fnl_normal", 0, true);
                                }
                                else if (m_MoveSpeed.x > 0)
                                {
                                    aniStateListener.ChangeToState("DD_run_withturtle_fnl_revert", 0, true);
                                }
                            }
                            else
                            {
                                aniStateListener.ChangeToState("DD_run_withturtle", 0, true);
                            }
                            break;

                        case 29:
                            aniStateListener.ChangeToState("DD_walk_withobject", 0, true);
                            break;

                        case 30:
                            aniStateListener.ChangeToState("DD_walk_withobject2", 0, true);
                            break;
                    }
                }
                else if (splitBody)
                {
                    // The body clip on track 0 is skipped while lockBody is set, but the feet clip
                    // on track 1 still plays.
                    if (lockBody == false)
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
        else
        {
            // Second path: tinyObject is forced visible regardless of b.
            if (tinyObject.gameObject.activeSelf == false)
            {
                tinyObject.gameObject.SetActive(true);
            }

            // Landing edge: lastGrounded false with isGrounded true holds for a single frame, so
            // the non-looping landing clip starts once. Clearing jump and velocity.x stops
            // horizontal motion on touchdown.
            if (lastGrounded == false && isGrounded == true)
            {
                jump = false;
                velocity.x = 0;
                if (splitBody)
                {
                    if (lockBody == false)
                    {
                        aniStateListener.ChangeToState("DD_jump1_3_body", 0, false);
                    }
                    aniStateListener.ChangeToState("DD_jump1_3_feet", 1, false);
                }
                else
                {
                    aniStateListener.ChangeToState(jumpState3, 0, false);
                }
            }
            else if(isGrounded == true)
            {
                // While the landing clip is current, a jump press with the body unlocked chains
                // straight into a new jump start. Otherwise idleState[0] is set and Update
                // returns, skipping the lastGrounded update for this frame.
                if (aniStateListener.curState == jumpState3 || aniStateListener.curState == "DD_jump1_3_body")
                {
                    if (jumpButtonDown && lockBody == false)
                    {
                        prepareJump = true;

                        finishJumpState1 = false;

                        var x = InputController.Get().x;

                        // Only the sign of the input matters: x = -0.3 gives -walkSpeed, x = 0.8
                        // gives walkSpeed, and x = 0 gives 0.
                        velocity.x = x != 0 ? walkSpeed * Mathf.Sign(x) : 0;

                        // Right input clears FlipX and left input sets it; zero input keeps the
                        // previous facing.
                        if (x > 0)
                        {
                            ani.Skeleton.FlipX = false;
                        }
                        else if (x < 0)
                        {
                            ani.Skeleton.FlipX = true;
                        }

                        if (splitBody)
                        {
                            if (lockBody == false)
                            {
                                aniStateListener.ChangeToState("DD_jump1_1_body", 0, false);
                            }
                            aniStateListener.ChangeToState("DD_jump1_1_feet", 1, false);
                        }
                        else
                        {
                            aniStateListener.ChangeToState(jumpState1, 0, false);
                        }
                    }
                    else
                    {
                        aniStateListener.ChangeToState(idleState[0], 0, false);
                        return;
                    }
                }

                // dontChangeState suppresses all grounded state selection below.
                if (isGrounded == true && dontChangeState == false)
                {
                    // Once the jump-start clip (jumpState1 or its body variant) is no longer
                    // current and finishJumpState1 is still false, preparation counts as over.
                    // prepareJump is cleared and canMoveWhenPrepareJump is set, which lets the
                    // idle and walk selection below run again.
                    if (aniStateListener.curState != jumpState1 && aniStateListener.curState != "DD_jump1_1_body" && finishJumpState1 == false)
                    {
                        if (prepareJump == true)
                        {
                            prepareJump = false;
                            canMoveWhenPrepareJump = true;
                        }
                    }

                    if (prepareJump == false)
                    {
                        // A ground jump needs the jump button, an unlocked body and no held
                        // object. The current speed is saved before zeroing: moving at velocity.x
                        // 1.5 stores 1.5 in m_PrepareJumpSpeed and leaves the character still
                        // during preparation.
                        if (jumpButtonDown && lockBody == false && holdObject == false)
                        {
                            if (idleDontChangeState == true)
                            {
                                idleDontChangeState = false;
                            }
                            prepareJump = true;
                            finishJumpState1 = false;
                            m_PrepareJumpSpeed = velocity.x;
                            velocity.x = 0;
                            if (splitBody)
                            {
                                if (lockBody == false)
                                {
                                    aniStateListener.ChangeToState("DD_jump1_1_body", 0, false);
                                }
                                aniStateListener.ChangeToState("DD_jump1_1_feet", 1, false);
                            }
                            else
                            {
                                aniStateListener.ChangeToState(jumpState1, 0, false);
                            }
                        }
                        else if (velocity.x == 0)
                        {
                            // idleDontChangeState keeps the idle clip that is already playing by
                            // returning early; the walking branch clears the flag.
                            if (idleDontChangeState == true)
                            {
                                return;
                            }
                            if (holdTinyObject)
                            {
                                switch (pickUpItemTriggerID)
                                {
                                    case 17:
                                        if (holdTurtle)
                                        {
                                            // lockFlip makes the forced facing happen once. This
                                            // class only ever sets lockFlip and never clears it.
                                            if (lockFlip == false)
                                            {
                                                lockFlip = true;
                                                ani.Skeleton.FlipX = true;
                                            }
                                            aniStateListener.ChangeToState("DD_stay_withturtle3", 0, true);
                                        }
                                        else
                                        {
                                            aniStateListener.ChangeToState("DD_stay_withturtle", 0, true);
                                        }
                                        break;

                                    case 29:
                                        aniStateListener.ChangeToState("DD_stay_withobject", 0, true);
                                        break;

                                    case 30:
                                        aniStateListener.ChangeToState("DD_stay_withobject3", 0, true);
                                        break;
                                }
                            }
                            else if (splitBody)
                            {
                                if (lockBody == false)
                                {
                                    aniStateListener.ChangeToState("DD_stay_body", 0, true);
                                }
                                aniStateListener.ChangeToState("DD_stay_feet", 1, true);
                            }
                            else if (idleState.Contains(aniStateListener.curState) == false)
                            {
                                aniStateListener.ChangeToState(RandomIdleState(), 0, false);
                            }
                        }
                        else
                        {
                            // While specialState is set, walking animations are left untouched.
                            if (specialState)
                            {
                                return;
                            }
                            if (idleDontChangeState == true)
                            {
                                idleDontChangeState = false;
                            }
                            if (holdTinyObject)
                            {
                                switch (pickUpItemTriggerID)
                                {
                                    case 17:
                                        if (holdTurtle)
                                        {
                                            if (lockFlip == false)
                                            {
                                                lockFlip = true;
                                                ani.Skeleton.FlipX = true;
                                            }
                                            // Direction here comes from raw input x rather than
                                            // m_MoveSpeed.x as on the first path; zero input
                                            // leaves the state unchanged.
                                            if (InputController.Get().x < 0)
                                            {
                                                aniStateListener.ChangeToState("DD_run_withturtle_fnl_normal", 0, true);
                                            }
                                            else if (InputController.Get().x > 0)
                                            {
                                                aniStateListener.ChangeToState("DD_run_withturtle_fnl_revert", 0, true);
                                            }
                                        }
                                        else
                                        {
                                            aniStateListener.ChangeToState("DD_run_withturtle", 0, true);
                                        }
                                        break;

                                    case 29:
                                        aniStateListener.ChangeToState("DD_walk_withobject", 0, true);
                                        break;

                                    case 30:
                                        aniStateListener.ChangeToState("DD_walk_withobject2", 0, true);
                                        break;
                                }
                            }
                            else if (splitBody)
                            {
                                if (lockBody == false)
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
        
        // Stored for the next frame's landing edge check. These lines are reached only when no
        // earlier return was taken.
        lastGrounded = isGrounded;
        lastVelocityY = controller.velocity.y;
    }

    /// <summary>
    /// headPlatform must be assigned.
    /// </summary>
    public void SetHeadPlatform(bool isEnable)
    {
        headPlatform.enabled = isEnable;
    }

    public float GetPrepareJumpSpeed()
    {
        return m_PrepareJumpSpeed;
    }

    /// <summary>
    /// Starts a turn from the current rotation to the target over time seconds, advanced by Update.
    /// lockRotation is set here and never cleared by this class. A time of 0 or less snaps on the
    /// next Update, since elapsed time is already at least the duration. Calling again mid-turn
    /// restarts from the rotation at that moment.
    /// </summary>
    public void RotateBody(Quaternion to, float time)
    {
        lockRotation = true;
        m_StartRotate = true;
        m_CurRotateTime = 0;
        m_RotateDuration = time;
        m_FromRotate = transform.rotation;
        m_TargetRotate = to;
    }
}
