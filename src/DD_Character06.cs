/*
 * A Character subclass that, each frame, picks an animation state from grounding, jump input,
 * horizontal velocity and whether a small object is held, using pickUpItemTriggerID to choose the
 * carrying animations. Update runs base.Update first. While startMove is set it forces a walk
 * animation. Otherwise it runs the grounded jump, idle and walk logic, then records lastGrounded
 * and lastVelocityY so the next frame can detect a landing. The other methods are helpers that
 * toggle the head collider, query scene objects by ID or hierarchy path, and test a world height
 * against bands above the character.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public sealed class DD_Character06 : Character
{	
	/// <summary>
	/// Enabled or disabled through SetHeadPlatform.
	/// </summary>
	public Collider headPlatform;
	public Transform headAnchor;
	public bool flipRelative = false;
    public Transform tinyObject;
	/// <summary>
	/// Compared with fixed ID sets in Update and CheckPutDownSteelBridge to choose a carrying
	/// animation or allow a put-down; 0 matches none of them.
	/// </summary>
	public int pickUpItemTriggerID = 0;
	
	/// <summary>
	/// Horizontal velocity saved when a grounded jump starts, just before velocity.x is zeroed;
	/// read back through GetPrepareJumpSpeed.
	/// </summary>
	public float m_PrepareJumpSpeed;

	public bool ifChangeCameraY = false;
	public float cameraTargetY;

	public bool hasBuildBridge = false;

	public bool beginRescuingABI = false;

	public bool hasInteractInspector = false;

	[HideInInspector]
	public bool checkShipLunched = false;

	protected override void Awake()
	{
		base.Awake();
		// Replaces whatever mask base.Awake set with the Floor and Platform2 layers only.
		this.mask = LayerMask.GetMask(new string[]{"Floor", "Platform2"});
        this.hasInteractInspector =false;
    }

    protected override void Update()
	{
		base.Update();

		// fix bug
		if(startFollow && !specialState && holdObject)
		{
			// While following outside a special state, the held-object flag is cleared every
			// frame.
			holdObject = false;
		}

        // Forces a walk animation and returns, skipping the rest of Update, including the
        // lastGrounded bookkeeping. For example, holding an object with ID 6302 plays
        // DD_walk_withobject2.
        if (startMove)
        {
            if (holdTinyObject && 6302 == pickUpItemTriggerID)
            {
                this.aniStateListener.ChangeToState("DD_walk_withobject2", 0, true);
                return;
            }
            else if (holdTinyObject && (6401 == pickUpItemTriggerID || 6402 == pickUpItemTriggerID || 6403 == pickUpItemTriggerID || 6404 == pickUpItemTriggerID || 6405 == pickUpItemTriggerID || 6407 == pickUpItemTriggerID || 6408 == pickUpItemTriggerID || 6409 == pickUpItemTriggerID || 6411 == pickUpItemTriggerID || 6413 == pickUpItemTriggerID))
            {
                this.aniStateListener.ChangeToState("DD_walk_withobject", 0, true);
                return;
            }
            else
            {
                this.aniStateListener.ChangeToState(this.walkState, 0, true);
                return;
            }
        }

        // Neither following nor controllable: the state logic is skipped and lastGrounded is left
        // unchanged.
        if (!this.startFollow && !this.canControl)
			return;
		
		// Landing frame, airborne last frame and grounded now: clears jump, stops horizontal
		// motion and plays jumpState3.
		if(!lastGrounded && isGrounded)
		{
			jump = false;
			velocity.x = 0f;
			this.aniStateListener.ChangeToState(jumpState3);
		}
		else if(isGrounded)
		{
			// fall, cant control
			if(aniStateListener.curState == jumpState3 || aniStateListener.curState == "DD_jump1_3_body")
			{
				// While a landing state plays, only a jump press is handled, and Update returns
				// early otherwise. A press starts a new jump in the stick's direction. For
				// example, input -0.3 gives velocity.x = -walkSpeed and sets FlipX true.
				if(jumpButtonDown && !lockBody)
				{
					prepareJump = true;
					finishJumpState1 = false;

                    float tempF = InputController.Get().x;
					velocity.x = tempF != 0.0f ? walkSpeed * Mathf.Sign(tempF) : 0.0f;

                    if (tempF > 0.0f)
                    {
                        this.ani.Skeleton.FlipX = false;
                    }
                    else if (tempF < 0.0f)
                    {
                        this.ani.Skeleton.FlipX = true;
                    }

                    this.aniStateListener.ChangeToState(jumpState1);
                }
				else
				{
	                return;
                }
			}

			if(isGrounded && !dontChangeState)
			{
                // If the prepare animation has left jumpState1 before finishJumpState1 is set, the
                // jump is cancelled and movement is allowed again.
                if (aniStateListener.curState != jumpState1 && aniStateListener.curState != "DD_jump1_1_body" &&
                        !finishJumpState1 && prepareJump)
                {
                    prepareJump = false;
                    canMoveWhenPrepareJump = true;
                }
                if (!prepareJump)
				{
                    // A jump from standing or walking saves the current speed in
                    // m_PrepareJumpSpeed and stops horizontal movement. With splitBody the feet
                    // change on layer 1, and body layer 0 is left alone when lockBody is set.
                    if (jumpButtonDown && !lockBody && !holdObject)
					{
						if(idleDontChangeState)
						{
							idleDontChangeState = false;
						}

                        prepareJump = true;
						finishJumpState1 = false;

                        m_PrepareJumpSpeed = velocity.x;
                        velocity.x = 0.0f;

                        if (splitBody)
						{
							// body
							if(!lockBody)
								this.aniStateListener.ChangeToState("DD_jump1_1_body");
							// feet
							this.aniStateListener.ChangeToState("DD_jump1_1_feet", 1);
                        }
                        else
						{
							this.aniStateListener.ChangeToState(jumpState1);
                        }
                    }
                    else if (velocity.x == 0.0f)
                    {
						// idleDontChangeState keeps the current animation.
						if(idleDontChangeState)
						{
							return;
						}
						//stay

						if (this.holdTinyObject && (6302 == pickUpItemTriggerID || 6303 == pickUpItemTriggerID))
						{
							this.aniStateListener.ChangeToState("DD_stay_withobject3", 0, true);
						}
						else if (this.holdTinyObject && (6401 == pickUpItemTriggerID || 6402 == pickUpItemTriggerID || 6403 == pickUpItemTriggerID || 6404 == pickUpItemTriggerID || 6405 == pickUpItemTriggerID || 6407 == pickUpItemTriggerID || 6408 == pickUpItemTriggerID || 6409 == pickUpItemTriggerID || 6413 == pickUpItemTriggerID || 6411 == pickUpItemTriggerID))
						{
							this.aniStateListener.ChangeToState("DD_stay_withobject", 0, true);
						}
						else if (splitBody)
						{
							if(!lockBody)
								this.aniStateListener.ChangeToState("DD_stay_body", 0, true);
							// feet
							this.aniStateListener.ChangeToState("DD_stay_feet", 1, true);
                        }
                        else
						{
							// A random idle is chosen only when the current state is not already
							// in idleState, so a running idle is not restarted each frame.
							if(!idleState.Contains(aniStateListener.curState))
								this.aniStateListener.ChangeToState(RandomIdleState());
                        }
                    }
                    else
					{
						// specialState blocks walk animation changes.
						if(specialState)
							return;
						//walk
						if(idleDontChangeState)
						{
							idleDontChangeState = false;
						}

						if (this.holdTinyObject && (6302 == pickUpItemTriggerID || 6303 == pickUpItemTriggerID))
						{
							this.aniStateListener.ChangeToState("DD_walk_withobject2", 0, true);
						}
						else if (this.holdTinyObject && (6401 == pickUpItemTriggerID || 6402 == pickUpItemTriggerID || 6403 == pickUpItemTriggerID || 6404 == pickUpItemTriggerID || 6405 == pickUpItemTriggerID || 6407 == pickUpItemTriggerID || 6408 == pickUpItemTriggerID || 6409 == pickUpItemTriggerID || 6413 == pickUpItemTriggerID || 6411 == pickUpItemTriggerID))
						{
							this.aniStateListener.ChangeToState("DD_walk_withobject", 0, true);
						}
						else if (splitBody)
						{
							if(!lockBody)
								this.aniStateListener.ChangeToState("DD_walk_body", 0, true);
							// feet
							this.aniStateListener.ChangeToState("DD_walk_feet", 1, true);
                        }
                        else
						{
							this.aniStateListener.ChangeToState(this.walkState, 0, true);
						}
                    }
                }
				
            }
        }
		
		// Reached only on frames that pass the early returns; the next frame uses it for landing
		// detection.
		lastGrounded = isGrounded;
		lastVelocityY = this.controller.velocity.y;
	}

    public void SetHeadPlatform(bool isEnable)
	{
		this.headPlatform.enabled  = isEnable;
	}

	public bool CheckDoorknobOnWindow()
	{
		// True when the parent of interactive field 6102 has a kinematic Rigidbody.
		var item = SceneController.Get().GetInteractiveFieldByID (6102).transform.parent;
		if (item && item.GetComponent<Rigidbody> ().isKinematic)
			return true;
		return false;
	}

	public void PreRescueAbi()
	{
		// Objects are found by absolute hierarchy path on each call, so renaming or moving them in
		// the scene breaks these lookups.
		GameObject.Find ("Scene/Puzzles/Puzzle-3/Interactions/MagnetBot/magnetbot").transform.GetComponent<MagnetBot> ().PreRescueABI ();
		GameObject.Find ("Scene/Puzzles/Puzzle-3/Interactions/MagnetBot/Left").SetActive (false);
		GameObject.Find ("Scene/Puzzles/Puzzle-3/Interactions/MagnetBot/Right").SetActive (false);
	}

	public void RescueAbi()
	{
		// Ends the rescue by clearing the flag, hiding the Rescuing object and disabling the
		// CharacterController of character 1.
		beginRescuingABI = false;
		GameObject.Find ("Scene/Puzzles/Puzzle-3/Interactions/MagnetBot/Rescuing").SetActive (false);
		SceneController.Get ().GetCharacterByID (1).transform.GetComponent<CharacterController> ().enabled = false;
	}

	public float GetPrepareJumpSpeed()
	{
		return m_PrepareJumpSpeed;
	}

	public bool CheckPutDownSteelBridge()
	{
		// Requires carrying the 6302 object while controllable and grounded. The trigger on the
		// facing side must also have connected object 2: 6311 when facing right (flipX false) and
		// 6312 when facing left.
		return this.holdTinyObject && 6302 == pickUpItemTriggerID && this.canControl && isGrounded
			&& ((SceneController.Get().GetTriggerByID(6311) && SceneController.Get().GetTriggerByID(6311).GetConnetObjectByID(2) && !this.ani.skeleton.flipX) 
			|| (SceneController.Get().GetTriggerByID(6312) && SceneController.Get().GetTriggerByID(6312).GetConnetObjectByID(2) && this.ani.skeleton.flipX));
	}

	public bool CheckHeightLevel1(Vector3 worldPos)
	{
		// Height bands above the character's feet: level 1 is [y, y+0.8), level 2 is [y+0.8,
		// y+1.7), level 3 is above y+1.7. For a character at y=2, a point at 3.0 is level 2.
		// Points below y match no band.
		return this.transform.position.y <= worldPos.y && worldPos.y < this.transform.position.y + 0.8f;
	}

	public bool CheckHeightLevel2(Vector3 worldPos)
	{
		return this.transform.position.y + 0.8f <= worldPos.y && worldPos.y < this.transform.position.y + 1.7f;
	}

	public bool CheckHeightLevel3(Vector3 worldPos)
	{
		return worldPos.y > this.transform.position.y + 1.7f;
	}


}
