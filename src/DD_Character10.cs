/*
 * Picks DD's animation each frame after the base Character update. A scripted move loops the walk
 * only when not following, and an uncontrolled DD returns with no change. A landing plays
 * jumpState3 and zeroes velocity.x. On the ground, a jump press starts jumpState1, and otherwise
 * idle or walk follows from velocity.x, with separate clips while a tiny object is held. Early
 * returns leave lastGrounded and lastVelocityY unchanged. mask is set after base.Awake(), so it
 * stands once Awake finishes.
 */
using UnityEngine;

public sealed class DD_Character10 : Character
{
    public Collider headPlatform;
    public Transform headAnchor;
    public bool flipRelative;

    // pickup item id field, notify the address which trigger to pickup
    public int pickUpItemTriggerID;

    protected override void Awake()
    {
        base.Awake();
        mask = LayerMask.GetMask("Floor", "Platform2");
    }

    protected override void Update()
    {
        base.Update();

        // While following outside a special state, a held object is let go before the checks below
        // run.
        if (startFollow && !specialState && holdObject)
        {
            holdObject = false;
        }

        if (!startFollow)
        {
            if (!canControl || startMove)
            {
                if (startMove)
                {
                    // The walk clip depends on holdTinyObject, and the same choice is made again
                    // for normal walking.
                    aniStateListener.ChangeToState(holdTinyObject ? "DD_walk_withobject3" : walkState, 0, true);
                }
                return;
            }
        }

        if (!lastGrounded && isGrounded)
        {
            jump = false;
            // Landing stops horizontal motion before the landing clip plays.
            velocity.x = 0;
            aniStateListener.ChangeToState(jumpState3, 0);
        }
        else if (isGrounded)
        {
            // The landing clip holds the state until a jump press that lockBody does not block.
            if (aniStateListener.curState == jumpState3)
            {
                if (jumpButtonDown && !lockBody)
                {
                    prepareJump = true;
                    finishJumpState1 = false;
                    aniStateListener.ChangeToState(jumpState1, 0);
                }
                else
                {
                    return;
                }
            }
            if (!dontChangeState)
            {
                // A pending jump whose jumpState1 was replaced before finishing is dropped, and
                // canMoveWhenPrepareJump is set.
                if (aniStateListener.curState != jumpState1 && !finishJumpState1 && prepareJump)
                {
                    prepareJump = false;
                    canMoveWhenPrepareJump = true;
                }
                if (!prepareJump)
                {
                    // holdObject and lockBody block a new jump here, but not the idle or walk
                    // choice below.
                    if (jumpButtonDown && !lockBody && !holdObject)
                    {
                        if (idleDontChangeState)
                        {
                            idleDontChangeState = false;
                        }
                        prepareJump = true;
                        finishJumpState1 = false;
                        aniStateListener.ChangeToState(jumpState1, 0);
                    }
                    else if (velocity.x == 0)
                    {
                        if (idleDontChangeState)
                        {
                            return;
                        }
                        if (holdTinyObject)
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
                        aniStateListener.ChangeToState(holdTinyObject ? "DD_walk_withobject3" : walkState, 0, true);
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
