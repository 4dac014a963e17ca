/*
 * Picks ABI's animation each frame from movement and jump input, after the base Character update
 * has run. Scripted moves loop the walk, and a landing plays jumpState3. On the ground, a jump
 * press starts jumpState1, and other frames choose idle or walk from horizontal velocity. Frames
 * that return early leave lastGrounded and lastVelocityY unchanged, so a landing is compared
 * against the last frame that reached the end. mask is assigned after base.Awake(), so this value
 * is the one in place once Awake finishes.
 */
using UnityEngine;

public sealed class ABI_Character09 : Character
{
    public Transform tinyObject;

    public int pickUpItemTriggerID;

    // ABI carries Jamie
    public bool isTakeJamie;

    public bool isInteractBonFire;

    // set by ABI's listener when the animations of the gas bot, the reminder and the lit fire complete
    [HideInInspector]
    public bool isGasBotStand;
    [HideInInspector]
    public bool isRemindFire;
    [HideInInspector]
    public bool isFire;

    protected override void Awake()
    {
        base.Awake();
        mask = LayerMask.GetMask("Floor", "Platform", "Head");
    }

    protected override void Update()
    {
        base.Update();
        // When not following and out of control, on a ladder or in a scripted move, only startMove
        // gets an animation; the other cases keep whatever is playing.
        if (!startFollow && (!canControl || climbLadder || startMove))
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
            // While the landing clip is current, this Update picks nothing else until a jump press
            // restarts the jump. This check also runs in the air.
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
                // A pending jump whose jumpState1 was replaced before finishing is dropped, so
                // input can choose a state again.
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
                        aniStateListener.ChangeToState(walkState, 0, true);
                    }
                }
            }
        }

        lastGrounded = isGrounded;
        lastVelocityY = controller.velocity.y;
    }
}
