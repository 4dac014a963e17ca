/*
 * Picks DD's animation each frame after the base Character update. It adds clips for carrying a
 * tiny object and a split-body mode, where body and feet play on tracks 0 and 1. Scripted moves
 * override everything else. A landing plays jumpState3 and stops horizontal motion. On the ground,
 * a jump press starts the jump, and otherwise idle or walk follows from velocity.x. Early returns
 * leave lastGrounded and lastVelocityY unchanged. mask is assigned after base.Awake(), so this
 * value stands once Awake finishes.
 */
using UnityEngine;

public sealed class DD_Character08 : Character
{
    public Collider headPlatform;
    public Transform headAnchor;
    public bool flipRelative;

    public int pickUpItemTriggerID;

    // DD holds the ID card on the kitchen console
    public bool controlKitchenCard;

    // area of the scene the character is in; the partner follows only inside the same one
    public int locationState;

    protected override void Awake()
    {
        base.Awake();
        mask = LayerMask.GetMask("Floor", "Platform2");
    }

    protected override void Update()
    {
        base.Update();

        // While following outside a special state, a held object is let go before the checks
        // below, which then see holdObject as false.
        if (startFollow && !specialState && holdObject)
        {
            holdObject = false;
        }

        // A scripted move takes over before any follow or control check, looping the walk that
        // matches whether a tiny object is held.
        if (startMove)
        {
            if (holdTinyObject)
            {
                aniStateListener.ChangeToState("DD_walk_withobject3", 0, true);
            }
            else
            {
                aniStateListener.ChangeToState(walkState, 0, true);
            }
            return;
        }
        // When not following and not controllable, no state is chosen this frame.
        if (!startFollow)
        {
            if (!canControl || startMove)
            {
                if (!canControl && startMove)
                {
                    aniStateListener.ChangeToState(walkState, 0, true);
                }
                return;
            }
        }

        if (!lastGrounded && isGrounded)
        {
            jump = false;
            // Landing stops horizontal motion, so a jump straight out of the landing moves only as
            // the input sets it.
            velocity.x = 0;
            aniStateListener.ChangeToState(jumpState3, 0);
        }
        else if (isGrounded)
        {
            // Both the whole-body and split-body landing clips hold the state until a jump press.
            if (aniStateListener.curState == jumpState3 || aniStateListener.curState == "DD_jump1_3_body")
            {
                if (jumpButtonDown && !lockBody)
                {
                    prepareJump = true;
                    finishJumpState1 = false;
                    float xInput = InputController.Get().x;
                    // A jump out of a landing takes full walk speed in the input's direction,
                    // whatever its size. For example, x -0.3 gives -walkSpeed and turns DD left,
                    // while x 0 jumps in place.
                    velocity.x = xInput != 0 ? walkSpeed * Mathf.Sign(xInput) : 0f;
                    if (xInput > 0)
                    {
                        ani.Skeleton.FlipX = false;
                    }
                    else if (xInput < 0)
                    {
                        ani.Skeleton.FlipX = true;
                    }
                    aniStateListener.ChangeToState(jumpState1, 0);
                }
                else
                {
                    return;
                }
            }
            if (isGrounded && !dontChangeState)
            {
                // The split-body start clip counts as jumpState1 here, so a split jump in progress
                // is kept. A dropped one sets canMoveWhenPrepareJump.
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
                        // A jump from standing starts with no horizontal speed.
                        velocity.x = 0;
                        // In split mode, body and feet clips go on tracks 0 and 1, so curState
                        // reflects only the body.
                        if (splitBody)
                        {
                            if (!lockBody)
                            {
                                aniStateListener.ChangeToState("DD_jump1_1_body", 0);
                            }
                            aniStateListener.ChangeToState("DD_jump1_1_feet", 1);
                        }
                        else
                        {
                            aniStateListener.ChangeToState(jumpState1, 0);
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
                            // A locked body keeps its track 0 clip while the feet idle on track 1.
                            if (!lockBody)
                            {
                                aniStateListener.ChangeToState("DD_stay_body", 0, true);
                            }
                            aniStateListener.ChangeToState("DD_stay_feet", 1, true);
                        }
                        else if (holdTinyObject)
                        {
                            aniStateListener.ChangeToState("DD_stay_withobject3", 0, true);
                        }
                        else if (!idleState.Contains(aniStateListener.curState))
                        {
                            aniStateListener.ChangeToState(RandomIdleState(), 0);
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
                            aniStateListener.ChangeToState("DD_walk_withobject3", 0, true);
                        }
                        else
                        {
                            aniStateListener.ChangeToState(walkState, 0, true);
                        }
                    }
                }
            }
        }
        lastGrounded = isGrounded;
        lastVelocityY = controller.velocity.y;
    }

    public void SetHeadPlatform(bool isEnable)
    {
        headPlatform.enabled = isEnable;
    }
}
