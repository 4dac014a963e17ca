/*
 * Drives one player character each frame: it switches scene platform colliders on or off from the
 * states of numbered scene triggers, sets its depth (z) to 0.01 or -0.1, and picks jump, walk,
 * idle and blocked-walk animations. Awake caches the colliders by fixed scene paths, and Start
 * fetches character 2 as m_DD; Update dereferences m_DD, so Start must run first. Within Update,
 * colliders are enabled at the top of a jump or fall and disabled again on landing on Floor or on
 * some triggered platforms. Grounded and vertical-speed values are stored at the end of Update for
 * the next frame's comparisons. LateUpdate then pins the character to m_DD's head anchor or to the
 * lift point.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

public sealed class ABI_Character02 : Character
{
    /// <summary>
    /// Update plays unableWalk1 when there is walk input but the controller makes no horizontal
    /// progress, unless unableWalk2 is already the current state.
    /// </summary>
    [SpineAnimation]
    public string unableWalk1;
    [SpineAnimation]
    public string unableWalk2;
    /// <summary>
    /// Update disables this at the start of each pass and re-enables it only in the walking branch,
    /// so it is active only on frames spent walking.
    /// </summary>
    public SkeletonUtilityBodyConstraint bodyConstraint;
    /// <summary>
    /// Set each grounded frame by a ray against the Head layer and cleared whenever startMove is
    /// set; while it is true and control is off, LateUpdate pins the position to m_DD.headAnchor.
    /// </summary>
    [HideInInspector]
    public bool isOnHead;
    /// <summary>
    /// When this is set and specialState is off, Update clears it and resets interactive fields 209
    /// to 213.
    /// </summary>
    public bool onTheSeesaw;
    /// <summary>
    /// Set while trigger 15 holds connected object 1; LateUpdate uses it with specialState to lock
    /// x to the lift point.
    /// </summary>
    public bool onTheLift;

    DD_Character02 m_DD;
    public Transform tinyObject;
    public bool throwGarbage;
    public bool canPickupGarbage;
    BoxCollider m_Box;
    /// <summary>
    /// Filled in child order of the Shop2f node; Update indexes entries 0 to 4 directly, so that
    /// node needs at least five children, each with a BoxCollider.
    /// </summary>
    List<BoxCollider> m_Shop2fPlatform;
    /// <summary>
    /// Entry i is paired with trigger 71 + i in Update; for example, the third chair is tied to
    /// trigger 73.
    /// </summary>
    List<BoxCollider> m_RestaurantPlatform;
    public int pickUpItemTriggerID;

    /// <summary>
    /// Set on landing on Floor; the z reset it requests waits until specialState is off and trigger
    /// 2 has no connected object 1.
    /// </summary>
    bool m_NeedChangeZ;

    protected override void Awake()
    {
        base.Awake();
        // Ground checks in the base class use this mask, so standing on a head counts as grounded.
        mask = LayerMask.GetMask("Floor", "Platform", "Head");
        isOnHead = false;
        onTheSeesaw = false;
        canPickupGarbage = true;
        m_NeedChangeZ = false;

        // GameObject.Find returns null for a missing path, so GetComponent here throws during
        // Awake.
        m_Box = GameObject.Find("Scene_02/Obstacles/Shop/Box").GetComponent<BoxCollider>();

        m_Shop2fPlatform = new List<BoxCollider>();
        Transform platformTrans = GameObject.Find("Scene_02/Obstacles/Shop/Shop2f").transform;
        for (int i = 0, imax = platformTrans.childCount; i < imax; ++i)
        {
            m_Shop2fPlatform.Add(platformTrans.GetChild(i).GetComponent<BoxCollider>());
        }

        m_RestaurantPlatform = new List<BoxCollider>();
        platformTrans = GameObject.Find("Scene_02/Obstacles/Restaurant/Chairs").transform;
        for (int i = 0, imax = platformTrans.childCount; i < imax; ++i)
        {
            m_RestaurantPlatform.Add(platformTrans.GetChild(i).GetComponent<BoxCollider>());
        }
    }

    void Start()
    {
        // The as cast gives null if character 2 is some other type, and Update then throws on its
        // first use of m_DD.
        m_DD = SceneController.Get().GetCharacterByID(2) as DD_Character02;
    }

	protected override void Update ()
    {
        // Cleared before base.Update so that a scripted move does not keep the head-riding state.
        if(startMove)
        {
            isOnHead = false;
        }

        base.Update();

        bodyConstraint.enabled = false;

        bool needTinyObject = false;
        if(enableTinyObject)
        {
            needTinyObject = true;
        }

        // Two early exits: following while on a head only keeps tinyObject visible; otherwise lost
        // control, startMove or climbLadder sets tinyObject to match enableTinyObject and plays
        // the walk loop if moving. Both exits skip the rest of Update, so lastGrounded and
        // lastVelocityY keep their values from the last full pass.
        if(startFollow)
        {
            if (isOnHead)
            {
                if (!tinyObject.gameObject.activeSelf)
                {
                    tinyObject.gameObject.SetActive(true);
                }
                return;
            }
        }
        else if(!canControl || startMove || climbLadder)
        {
            if (tinyObject.gameObject.activeSelf != needTinyObject)
            {
                tinyObject.gameObject.SetActive(needTinyObject);
            }
            if(startMove)
            {
                aniStateListener.ChangeToState(walkState, 0, true);
            }
            return;
        }

        if (!tinyObject.gameObject.activeSelf)
        {
            tinyObject.gameObject.SetActive(true);
        }


        // True at the top of a jump (for example lastVelocityY 0.3, then -0.2 this frame) or on
        // walking off an edge while falling. Each platform whose trigger does not hold connected
        // object 1 is then re-enabled to land on.
        if((lastVelocityY >= 0 && controller.velocity.y < 0) || (lastGrounded && !isGrounded && controller.velocity.y < 0 ))
        {
            if (SceneController.Get().GetTriggerByID(1) != null && !SceneController.Get().GetTriggerByID(1).GetConnetObjectByID(1))
            {
                m_DD.SetHeadPlatform(true);
            }

            if (SceneController.Get().GetTriggerByID(15) != null && !SceneController.Get().GetTriggerByID(15).GetConnetObjectByID(1)
                && SceneController.Get().GetTriggerByID(3) != null && !SceneController.Get().GetTriggerByID(3).GetConnetObjectByName("LeftBorderTrigger16"))
            {
                LiftController.Get().Platform1.enabled = true;
                LiftController.Get().LeftBorder1.enabled = true;
            }

            if (SceneController.Get().GetTriggerByID(14) != null && !SceneController.Get().GetTriggerByID(14).GetConnetObjectByID(1))
            {
                m_Box.enabled = true;
            }

            if (SceneController.Get().GetTriggerByID(17) != null && !SceneController.Get().GetTriggerByID(17).GetConnetObjectByID(1))
            {
				// The exact float compare works because z is only ever assigned the literal 0.01f.
				// Trigger 2 is used without a null check here and below.
				if(!SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1) || transform.position.z == 0.01f)
				{
					m_Shop2fPlatform[0].enabled = true;
				}
            }
            if (SceneController.Get().GetTriggerByID(18) != null && SceneController.Get().GetTriggerByID(19) != null && !SceneController.Get().GetTriggerByID(18).GetConnetObjectByID(1)
                && !SceneController.Get().GetTriggerByID(19).GetConnetObjectByID(1))
            {
                m_Shop2fPlatform[1].enabled = true;
                m_Shop2fPlatform[2].enabled = true;
            }
            if (SceneController.Get().GetTriggerByID(66) != null && !SceneController.Get().GetTriggerByID(66).GetConnetObjectByID(1))
            {
				if(!SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1) || transform.position.z == 0.01f)
				{
					m_Shop2fPlatform[3].enabled = true;
				}
            }
            if (SceneController.Get().GetTriggerByID(82) != null && !SceneController.Get().GetTriggerByID(82).GetConnetObjectByID(1))
            {
                m_Shop2fPlatform[4].enabled = true;
            }

            // The chairs are skipped while trigger 2 holds object 1 and the character is not at
            // depth 0.01.
            for (int i = 0, imax = m_RestaurantPlatform.Count; i < imax; ++i)
            {
                if (SceneController.Get().GetTriggerByID(71 + i) != null && !SceneController.Get().GetTriggerByID(71 + i).GetConnetObjectByID(1))
                {
                    if (SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1) && transform.position.z != 0.01f)
                    {
                        continue;
                    }
                    m_RestaurantPlatform[i].enabled = true;
                }
            }

            
        }

        // The landing frame only ends the jump and starts jumpState3; all grounded logic waits for
        // the next frame.
        if (!lastGrounded && isGrounded)
        {
            jump = false;
            aniStateListener.ChangeToState(jumpState3, 0, false);
        }
        else
        {
            if(isGrounded)
            {
                isOnHead = Character.RayCast(controller, LayerMask.GetMask("Head"));
                if(isOnHead)
                {
                    // Riding a head moves m_DD's head anchor here, stops m_DD following, shuts the
                    // lift colliders and moves to depth 0.01.
                    m_DD.headAnchor.position = transform.position;
                    if(m_DD.follow.IsFollow())
                    {
                        m_DD.follow.StopFollow();
                    }

                    if(LiftController.Get() != null)
                    {
                        LiftController.Get().Platform1.enabled = false;
                        LiftController.Get().LeftBorder1.enabled = false;
                    }

                    transform.position = new Vector3(transform.position.x,transform.position.y,0.01f);

                    onTheLift = false;
                }
                else
                {
                    // This is the counterpart of SetHeadPlatform(true) in the fall block above.
                    m_DD.SetHeadPlatform(false);
                }

                //reset platform1
                if (Character.RayCast(controller, LayerMask.GetMask("Floor")) && !specialState && !dontChangeState)
                {
                    m_Box.enabled = false;

                    for (int i = 0, imax = m_Shop2fPlatform.Count; i < imax; ++i)
                    {
                        m_Shop2fPlatform[i].enabled = false;
                    }
                    for(int i = 0, imax = m_RestaurantPlatform.Count; i < imax; ++i)
                    {
                        m_RestaurantPlatform[i].enabled = false;
                    }

                    if (LiftController.Get() != null)
                    {
                        LiftController.Get().Platform1.enabled = false;
                        LiftController.Get().LeftBorder1.enabled = false;
                    }

                    m_NeedChangeZ = true;
                    onTheLift = false;
                }

                else if (SceneController.Get().GetTriggerByID(15) != null && SceneController.Get().GetTriggerByID(15).GetConnetObjectByID(1))
                {
                    //change z to platform2
                    if(!SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1))
                    {
                        transform.position = new Vector3(transform.position.x,transform.position.y,0.01f);
                    }

                    if (!specialState)
                    {
                        onTheLift = true;
                    }
                }

                else if (SceneController.Get().GetTriggerByID(17) != null && SceneController.Get().GetTriggerByID(17).GetConnetObjectByID(1))
                {
                    m_Shop2fPlatform[1].enabled = false;
                    m_Shop2fPlatform[2].enabled = false;
                    m_Shop2fPlatform[4].enabled = false;

                    transform.position = new Vector3(transform.position.x, transform.position.y, 0.01f);
                }

                else if ((SceneController.Get().GetTriggerByID(18) != null && SceneController.Get().GetTriggerByID(18).GetConnetObjectByID(1))
                      || (SceneController.Get().GetTriggerByID(19) != null && SceneController.Get().GetTriggerByID(19).GetConnetObjectByID(1)))
                {
                    m_Shop2fPlatform[4].enabled = false;

                    transform.position = new Vector3(transform.position.x, transform.position.y, 0.01f);
                }

                else if ((SceneController.Get().GetTriggerByID(71) != null && SceneController.Get().GetTriggerByID(71).GetConnetObjectByID(1))
                      || (SceneController.Get().GetTriggerByID(72) != null && SceneController.Get().GetTriggerByID(72).GetConnetObjectByID(1))
                      || (SceneController.Get().GetTriggerByID(73) != null && SceneController.Get().GetTriggerByID(73).GetConnetObjectByID(1)))
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, 0.01f);
                }

                else if (SceneController.Get().GetTriggerByID(66) != null && SceneController.Get().GetTriggerByID(66).GetConnetObjectByID(1))
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, 0.01f);

                    m_Shop2fPlatform[2].enabled = false;
                }
            }

            // After landing, jumpState3 holds until jump is pressed. Each pass spent waiting
            // returns here, skipping the last-state recording and the seesaw reset.
            if(aniStateListener.curState == jumpState3)
            {
                if(jumpButtonDown)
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

	        if(isGrounded && !holdObject && !dontChangeState)
            {
                // Drops a pending jump once jumpState1 has been replaced without finishing.
                if(aniStateListener.curState != jumpState1 && !finishJumpState1 && prepareJump)
                {
                    prepareJump = false;
                }

                if (!prepareJump)
                {
                    if (jumpButtonDown)
                    {
                        if(idleDontChangeState)
                        {
                            idleDontChangeState = false;
                        }
                        prepareJump = true;
                        finishJumpState1 = false;
                        aniStateListener.ChangeToState(jumpState1, 0, false);
                    }
                    else if(velocity.x == 0)
                    {
                        if(idleDontChangeState)
                        {
                            return;
                        }
                        if(!splitBody)
                        {
                            if (!idleState.Contains(aniStateListener.curState))
                            {
                                aniStateListener.ChangeToState(RandomIdleState(), 0, false);
                            }
                        }
                        else
                        {
                            aniStateListener.ChangeToState("ABI_walk1_wheels2", 1, true);
                        }
                    }
                    else
                    {
                        if(specialState)
                        {
                            return;
                        }
                        if(idleDontChangeState)
                        {
                            idleDontChangeState = false;
                        }

                        bodyConstraint.enabled = true;

                        // Input is present, but controller.velocity.x of zero means the character
                        // is blocked. Trigger 101 is used without a null check in that branch.
                        if(splitBody)
                        {
                            aniStateListener.ChangeToState("ABI_walk1_wheels", 1, true);
                        }
                        else if(controller.velocity.x != 0)
                        {
                            aniStateListener.ChangeToState(walkState, 0, true);
                        }
                        else
                        {
                            bodyConstraint.enabled = false;

                            if (SceneController.Get().GetTriggerByID(101).GetConnetObjectByName("TooHigh"))
                            {
                                aniStateListener.ChangeToState("ABI_climbDown_toohigh", 0, true);
                            }
                            else if(aniStateListener.curState != unableWalk2)
                            {
                                aniStateListener.ChangeToState(unableWalk1, 0, false);
                            }
                        }
                    }                
                }
            }
        }

        lastGrounded = isGrounded;
        lastVelocityY = controller.velocity.y;

        // Moves to depth -0.1 at most once per request; while trigger 2 holds object 1, the
        // request stays pending across frames.
        if(m_NeedChangeZ && !specialState && SceneController.Get().GetTriggerByID(2) != null && !SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1))
        {
            if(transform.position.z != -0.1f)
            {
                transform.position = new Vector3(transform.position.x,transform.position.y,-0.1f);
            }
            m_NeedChangeZ = false;
        }
        
        if(!specialState && onTheSeesaw)
        {
            onTheSeesaw = false;
            SceneController.Get().SetInteractiveFieldByID(209, true);
            SceneController.Get().SetInteractiveFieldByID(210, true);
            SceneController.Get().SetInteractiveFieldByID(211, false);
            SceneController.Get().SetInteractiveFieldByID(212, false);
            SceneController.Get().SetInteractiveFieldByID(213, false);
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update, so this overrides positions set that frame. Only
    /// vertical velocity is applied through the controller, so gravity still acts while x and y
    /// come from the anchor. The facing copies m_DD's FlipX when flipRelative is set and mirrors it
    /// otherwise.
    /// </summary>
    void LateUpdate()
    {
        if(isOnHead && !canControl)
        {
            transform.position = m_DD.headAnchor.position;
            ani.Skeleton.FlipX = m_DD.flipRelative ? m_DD.ani.Skeleton.FlipX : !m_DD.ani.Skeleton.FlipX;
            controller.Move(new Vector3(0,velocity.y,0) * Time.deltaTime);
        }
        else if(onTheLift && !canControl && specialState)
        {
            transform.position = new Vector3(LiftController.Get().abiPoint.position.x,transform.position.y,transform.position.z);
            controller.Move(new Vector3(0,velocity.y,0) * Time.deltaTime);
        }
    }
}
