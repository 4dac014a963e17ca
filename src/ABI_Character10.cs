/*
 * Chooses ABI's animation every frame from ground contact, input, held items and blocking
 * conditions, and lets ABI ride on DD's head. Update returns early while ABI is picked by Jamie,
 * locked, following on a head, unable to control, on a ladder or in a scripted move. Otherwise it
 * handles, in order, landing, head detection, the landing-state jump, and the idle or walk choice.
 * Only a pass that reaches the end records lastGrounded and lastVelocityY for the next frame.
 * LateUpdate then pins ABI to DD's head anchor while another character is being controlled.
 */
using UnityEngine;
using System;
using Spine.Unity;
using BehaviorDesigner.Runtime;

public sealed class ABI_Character10 : Character
{
    /// <summary>
    /// Played when a walk is wanted but the controller does not move; it is not restarted while
    /// unableWalk2 is playing.
    /// </summary>
    [SpineAnimation]
    public string unableWalk1;

    [SpineAnimation]
    public string unableWalk2;

    /// <summary>
    /// Turned off at the start of each Update pass and turned on again only in the walking branch.
    /// </summary>
    public SkeletonUtilityBodyConstraint bodyConstraint;

    /// <summary>
    /// Parent of the held item; the listener attaches items under it and finds them through it.
    /// </summary>
    public Transform tinyObject;

    /// <summary>
    /// The trigger that the next pickup event will take; idle and push-button choices also check
    /// it.
    /// </summary>
    public int pickUpItemTriggerID;

    [HideInInspector]
    public bool isOnHead = false;

    /// <summary>
    /// While true, Update does nothing at all.
    /// </summary>
    public bool pickedByJamie;

    public bool ifChangeCameraY;
    public float cameraTargetY;

    /// <summary>
    /// Looked up in Start so that the SceneController can already resolve DD.
    /// </summary>
    private DD_Character10 m_DD;

    protected override void Awake()
    {
        base.Awake();
        // Ground checks use only the Floor, Platform3 and Head layers.
        mask = LayerMask.GetMask("Floor", "Platform3", "Head");
        isOnHead = false;
    }

    void Start()
    {
        m_DD = SceneController.Get().GetCharacterByID(ID.globalID_DD10) as DD_Character10;
    }

    protected override void Update()
    {
        if (pickedByJamie || isLocked)
        {
            return;
        }
        base.Update();
        bodyConstraint.enabled = false;
        if (startFollow)
        {
            // While following, only riding a head stops the pass; otherwise it falls through to
            // the ground logic below.
            if (isOnHead)
            {
                return;
            }
        }
        else if (!canControl || climbLadder || startMove)
        {
            // A scripted move keeps the walk loop playing while input handling is skipped.
            if (startMove)
            {
                aniStateListener.ChangeToState(walkState, 0, true);
            }
            return;
        }

        // A frame that is airborne last time and grounded now is a landing: it clears the jump
        // flag and plays the landing clip.
        if (!lastGrounded && isGrounded)
        {
            jump = false;
            aniStateListener.ChangeToState(jumpState3, 0, false);
        }
        else
        {
            if (isGrounded)
            {
                // Rechecked every grounded frame. On a head, DD's anchor moves to ABI, DD stops
                // following, and the lift's platform and left border are disabled.
                isOnHead = RayCast(controller, LayerMask.GetMask("Head"));
                if (isOnHead)
                {
                    m_DD.headAnchor.position = transform.position;
                    if (m_DD.follow.IsFollow())
                    {
                        m_DD.follow.StopFollow();
                    }
                    if (LiftController.Get())
                    {
                        LiftController.Get().Platform1.enabled = false;
                        LiftController.Get().LeftBorder1.enabled = false;
                    }
                }
            }

            if (aniStateListener.curState == jumpState3)
            {
                // During the landing clip, a jump press chains straight into a new jump; otherwise
                // the pass returns and skips the bookkeeping at the end.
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
                // A prepared jump that is neither in jumpState1 nor past its first stage is
                // dropped, so a stale flag cannot block the idle or walk choice.
                if (aniStateListener.curState != jumpState1 && !finishJumpState1 && prepareJump)
                {
                    prepareJump = false;
                }
                if (!prepareJump) // 按跳跃键的当帧不会走这里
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
                        // Idle: a held arm uses ABI_stay8 and any other held item ABI_stay1. With
                        // empty hands a new random idle starts only if the current clip is not
                        // already an idle, so idles can finish.
                        if (idleDontChangeState)
                        {
                            return;
                        }
                        if (!splitBody)
                        {
                            if (holdTinyObject)
                            {
                                if (pickUpItemTriggerID == ID.triggerID_ddArmR)
                                {
                                    aniStateListener.ChangeToState("ABI_stay8", 0, true);
                                }
                                else
                                {
                                    aniStateListener.ChangeToState("ABI_stay1", 0, true);
                                }
                            }
                            else if (!idleState.Contains(aniStateListener.curState))
                            {
                                aniStateListener.ChangeToState(RandomIdleState(), 0, false);
                            }
                        }
                        else
                        {
                            // In split-body mode the wheel idle loops on track 1 and leaves track
                            // 0 alone.
                            aniStateListener.ChangeToState("ABI_walk1_wheels2", 1, true);
                        }
                    }
                    else
                    {
                        if (specialState)
                        {
                            // A scripted jump sets specialState, which keeps walk input from
                            // overriding it.
                            return;
                        }
                        if (idleDontChangeState)
                        {
                            idleDontChangeState = false;
                        }
                        bodyConstraint.enabled = true;
                        if (holdTinyObject)
                        {
                            SceneTrigger st = tinyObject.GetComponentInChildren<SceneTrigger>();
                            if (st && st.triggerID == ID.triggerID_ddArmR)
                            {
                                aniStateListener.ChangeToState("ABI_walk1_body4", 0, true);
                            }
                            else
                            {
                                aniStateListener.ChangeToState(walkState, 0, true);
                            }
                        }
                        else if (splitBody)
                        {
                            aniStateListener.ChangeToState("ABI_walk1_wheels", 1, true);
                        }
                        else if (controller.velocity.x != 0)
                        {
                            // Intended movement that the controller actually carries out plays the
                            // walk loop.
                            aniStateListener.ChangeToState(walkState, 0, true);
                        }
                        else
                        {
                            // Intended movement with no actual movement means ABI is blocked. If
                            // trigger 101 has a TooHigh object, the climb-down-too-high clip
                            // plays; otherwise unableWalk1 plays.
                            bodyConstraint.enabled = false;
                            if (SceneController.Get().GetTriggerByID(101).GetConnetObjectByName("TooHigh"))
                            {
                                aniStateListener.ChangeToState("ABI_climbDown_toohigh", 0, true);
                            }
                            else if (aniStateListener.curState != unableWalk2)
                            {
                                aniStateListener.ChangeToState(unableWalk1, 0, false);
                            }
                        }
                    }
                }
            }
        }

        // Stored only when the pass gets this far, so the early returns above leave the previous
        // values in place.
        lastGrounded = isGrounded;
        lastVelocityY = controller.velocity.y;
    }

    void LateUpdate()
    {
        // Runs only while ABI is on a head, not controllable, and not the current character.
        if (isOnHead && !canControl && SceneController.Get().curCharacter.ani.globalID != ID.globalID_ABI10)
        {
            transform.position = m_DD.headAnchor.position;
            // Facing copies DD's when flipRelative is set and is the opposite otherwise; vertical
            // velocity is still applied through the controller after the snap.
            ani.Skeleton.FlipX = m_DD.flipRelative ? m_DD.ani.Skeleton.FlipX : !m_DD.ani.Skeleton.FlipX;

            controller.Move(new Vector3(0, velocity.y, 0) * Time.deltaTime);
        }
    }

    public void DestroyBoneFollower()
    {
        // Removes the BoneFollower on ABI's own GameObject if there is one.
        BoneFollower bf = GetComponent<BoneFollower>();
        if (bf)
        {
            Destroy(bf);
        }
    }
}
