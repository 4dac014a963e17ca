/*
 * Picks DD's animation state each frame on top of Character. When DD is not following and either
 * has no control or is told to walk (startMove), it only syncs tinyObject with enableTinyObject
 * and plays walk; otherwise it handles landing, the jump in stages (stage 1 while preparing, stage
 * 3 on landing), idle and walk. With splitBody the body plays on track 0, left alone while
 * lockBody is set, and the feet play on track 1. Most flags live in Character and are read and
 * written here every frame.
 */
using UnityEngine;

public sealed class DD_Character03 : Character
{
    public Collider headPlatform;
    public Transform headAnchor;
    public bool flipRelative;
    public bool canFollow;
    public Transform tinyObject;
    public int pickUpItemTriggerID;
    /// <summary>
    /// Horizontal speed DD had when a grounded jump press began the prepare stage, handed out by
    /// GetPrepareJumpSpeed; walking at velocity.x = 3 and pressing jump stores 3 here and sets
    /// velocity.x to 0.
    /// </summary>
    public float m_PrepareJumpSpeed;
    public int labNum;

    protected override void Awake()
    {
        base.Awake();
        canFollow = true;
        // Set after base.Awake(), so this mask replaces any mask the base sets.
        mask = LayerMask.GetMask(new string[]
            {
            "Floor",
            "Platform2"
            });
    }

    protected override void Update()
    {
        base.Update();

        bool b = false;

        if (enableTinyObject)
        {
            b = true;
        }

        // While following, a held object is let go unless specialState is set.
        if (startFollow)
        {
            if (specialState)
            {

            }
            else
            {
                if (holdObject)
                {
                    holdObject = false;
                }
            }
        }
        
        // Passive branch; it returns early, so the bookkeeping at the end of Update is skipped.
        if (startFollow == false && (canControl == false || startMove))
        {
            // tinyObject is synced to enableTinyObject only while control is off, not for
            // startMove alone.
            if (canControl == false && tinyObject.gameObject.activeSelf != b)
            {
                tinyObject.gameObject.SetActive(b);

                if (b == false)
                {
                    // On hiding, every SceneTrigger under it, inactive ones included, drops its
                    // connected objects.
                    SceneTrigger[] triggers = tinyObject.GetComponentsInChildren<SceneTrigger>(true);
                    for (int i = 0, count = triggers.Length; i < count; ++i)
                    {
                        triggers[i].RemoveConnetObjectAll();
                    }
                }
            }

            if (startMove)
            {
                if (splitBody)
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
            return;
        }
        else
        {
            if (tinyObject.gameObject.activeSelf == false)
            {
                tinyObject.gameObject.SetActive(true);
            }

            // Landing edge, grounded now but not at the last counted frame: the jump ends,
            // sideways speed goes to 0 and stage 3 plays once.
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
                // Still in the stage-3 animation: a jump press with the body free chains into a
                // new jump; without one DD goes to the first idle state and the frame ends.
                if (aniStateListener.curState == jumpState3 || aniStateListener.curState == "DD_jump1_3_body")
                {
                    if (jumpButtonDown && lockBody == false)
                    {
                        prepareJump = true;

                        finishJumpState1 = false;

                        var x = InputController.Get().x;

                        // Only the input's sign counts: with walkSpeed 2, x = -0.4 gives -2 and
                        // sets FlipX, while x = 0 gives 0 and keeps the facing; m_PrepareJumpSpeed
                        // is not touched on this path.
                        velocity.x = x != 0 ? walkSpeed * Mathf.Sign(x) : 0;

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

                if (isGrounded == true && dontChangeState == false)
                {
                    // When the state has left stage 1 (either variant) while finishJumpState1 is
                    // still false, the prepare stage is over: prepareJump clears and
                    // canMoveWhenPrepareJump is set.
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
                        // A grounded press saves the current speed and stops DD while stage 1
                        // plays; holding an object blocks it.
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
                            if (idleDontChangeState == true)
                            {
                                return;
                            }
                            if (holdTinyObject)
                            {
                                aniStateListener.ChangeToState("DD_stay_withbear", 0, true);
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
                            // specialState keeps the current animation while moving and ends the
                            // frame early, as idleDontChangeState does when standing.
                            if (specialState)
                            {
                                return;
                            }
                            if (idleDontChangeState == true)
                            {
                                idleDontChangeState = false;
                            }
                            if (splitBody)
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
        
        // Reached only without an early return; after one, these keep an older frame's values,
        // which the landing check then compares against.
        lastGrounded = isGrounded;
        lastVelocityY = controller.velocity.y;
    }

    public void SetHeadPlatform(bool isEnable)
    {
        // headPlatform must be assigned before this is called.
        headPlatform.enabled = isEnable;
    }

    public float GetPrepareJumpSpeed()
    {
        return m_PrepareJumpSpeed;
    }
}
