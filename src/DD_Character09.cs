/*
 * Drives the DD character: each frame Update picks the animation state on aniStateListener from
 * grounded changes, jump input, horizontal velocity and what is being carried. When cameraFollowed
 * is set, LateUpdate moves the main camera with the character, using an offset captured on the
 * first frame and clamped by a minimum y and a maximum x.
 */
using UnityEngine;
using Spine;

public sealed class DD_Character09 : Character
{
    public Collider headPlatform;
    public Transform headAnchor;
    public bool flipRelative;
    /// <summary>
    /// Parent for carried items; the animation listener reparents items and ABI under this
    /// transform.
    /// </summary>
    public Transform tinyObject;
    /// <summary>
    /// Horizontal speed saved when a jump is prepared, while velocity.x is zeroed; the listener
    /// restores it through GetPrepareJumpSpeed when DD_jump1_1 completes.
    /// </summary>
    public float m_PrepareJumpSpeed;
	
	// pickup item id field, notify the address which trigger to pickup
	//拿玩具id，令丹抬起玩具
	public int pickUpItemTriggerID;

    public bool ifChangeCameraY;
    public float cameraTargetY;

    public bool cameraFollowed;
    public float cameraFollowedMinY;
    public float cameraFollowedMaxX;
    /// <summary>
    /// A zero value means "not captured yet"; LateUpdate fills it on its first following frame.
    /// </summary>
    private Vector3 cameraFollowOffset = Vector3.zero;

    public bool isSitByFire;
    public bool isTakeAbi;

    protected override void Awake()
    {
        base.Awake();
		// Only the Floor and Platform2 layers count for the inherited mask.
		mask = LayerMask.GetMask("Floor", "Platform2");
	}

	void Start ()
	{
    }

	protected override void Update()
	{
		base.Update();

		if(startFollow && !specialState && holdObject) {
			holdObject = false;
		}

		// While startMove is set, the walk animation is forced every frame and the rest is
		// skipped, including the lastGrounded update at the end.
		if(startMove) {
			if(holdTinyObject) {
				if(pickUpItemTriggerID == 1) {
					aniStateListener.ChangeToState("DD_walk_tired_withabi", 0, true);
				} else {
					aniStateListener.ChangeToState("DD_walk_withobject3", 0, true);
				}
			} else {
				aniStateListener.ChangeToState(walkState, 0, true);
			}
			return;
		} 
		if(!startFollow) {
			if(!canControl || startMove) {
				if(!canControl && startMove) {
					aniStateListener.ChangeToState(walkState, 0, true);
				}
				return;
			}
		}

        // Landing edge: airborne last frame, grounded now. The jump ends, horizontal speed is
        // zeroed and the landing state plays once.
        if (!lastGrounded && isGrounded)
        {
            jump = false;
            velocity.x = 0;
            aniStateListener.ChangeToState(jumpState3, 0);
        }
        else if (isGrounded)
        {
            // During a landing animation, pressing jump starts a new jump at once with direction
            // from input: x -0.3 gives velocity.x = -walkSpeed and a flipped skeleton. Without the
            // press, the method waits for the landing to finish.
            if (aniStateListener.curState == jumpState3 || aniStateListener.curState == "DD_jump1_3_body")
            {
                if (jumpButtonDown && !lockBody)
                {
                    prepareJump = true;
                    finishJumpState1 = false;
                    float xInput = InputController.Get().x;
                    // 处理跳跃中途x轴改变方向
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
                // Cancels a prepared jump whose takeoff animation was left before finishing.
                if (aniStateListener.curState != jumpState1 && aniStateListener.curState != "DD_jump1_1_body" && !finishJumpState1 && prepareJump)
                {
                    prepareJump = false;
                    canMoveWhenPrepareJump = true;
                }
                if (!prepareJump)
                {
                    if (jumpButtonDown && !lockBody && !holdObject)
                    {
						if(idleDontChangeState) {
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
						if(idleDontChangeState) {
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
						else if (holdTinyObject) {
							if(pickUpItemTriggerID == 1) {
								aniStateListener.ChangeToState("DD_snowstorm_stay", 0, true);
							} else {
								aniStateListener.ChangeToState("DD_stay_withobject3", 0, true);
							}
						} else 
						if (!idleState.Contains(aniStateListener.curState))
                        {
							aniStateListener.ChangeToState(RandomIdleState(), 0);
                        }
						
                    }
                    else
                    {
						if(specialState) {
							return;
						}

						if(idleDontChangeState) {
							idleDontChangeState = false;
						}

						if(holdTinyObject) {
							if(pickUpItemTriggerID == 1) {
								aniStateListener.ChangeToState("DD_walk_tired_withabi", 0, true);
							} else {
								aniStateListener.ChangeToState("DD_walk_withobject3", 0, true);
							}
						} else {
							aniStateListener.ChangeToState(walkState, 0, true);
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
        if (cameraFollowed)
        {
            if (cameraFollowOffset == Vector3.zero)
            {
                Vector3 cameraPos = Camera.main.transform.position;
                cameraFollowOffset = new Vector3(cameraPos.x - transform.position.x, cameraPos.y - transform.position.y);
            }
            // The camera keeps its own z. The y is clamped up to at least cameraFollowedMinY (minY
            // 5, target 3 gives 5) and the x down to at most cameraFollowedMaxX.
            Vector3 targetPos = new Vector3(transform.position.x, transform.position.y, Camera.main.transform.position.z) + cameraFollowOffset;
            // 限制最低高度
            targetPos.y = Mathf.Max(cameraFollowedMinY, targetPos.y);
            // 限制最远处
            targetPos.x = Mathf.Min(cameraFollowedMaxX, targetPos.x);
            Camera.main.transform.position = targetPos;
        }
    }

    public Vector3 GetcameraFollowOffset()
    {
        return cameraFollowOffset;
    }

    #region 扩展的脚本
    public void SetHeadPlatform(bool isEnable)
    {
        headPlatform.enabled = isEnable;
    }

	public float GetPrepareJumpSpeed() {
		return m_PrepareJumpSpeed;
	}
	#endregion
}	
