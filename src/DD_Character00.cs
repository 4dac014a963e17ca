/*
 * Per-frame movement and animation-state selection for DD, layered on Character: landing, jump
 * windup from the landing pose or from idle and walk, idle cycling and walking. DD's jump keeps
 * horizontal motion by storing velocity.x in m_PrepareJumpSpeed during the windup, and a jump out
 * of the landing pose reads the input direction directly. DD also carries ABI: ABI_Character00
 * drives headPlatform and headAnchor. An idle DD within 6 units of character 1 also unlocks
 * character switching and shows an introduction or a hint once.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class DD_Character00 : Character
{
    /// <summary>
    /// The collider ABI stands on, switched through SetHeadPlatform.
    /// </summary>
    public Collider headPlatform;
    public Transform headAnchor;
    /// <summary>
    /// True makes ABI, riding on top, face the same way as DD; false makes it face the opposite
    /// way.
    /// </summary>
    public bool flipRelative;

    /// <summary>
    /// Horizontal speed captured when a jump is requested from idle or walk, and read back by the
    /// listener through GetPrepareJumpSpeed when the windup completes.
    /// </summary>
    public float m_PrepareJumpSpeed;

    protected override void Awake()
    {
        base.Awake();

        // No Head layer here, so DD does not land on ABI.
        mask = LayerMask.GetMask("Floor", "Platform2");
    }

    protected override void Update()
    {
        base.Update();

        // Following drops a held object unless a special state is active.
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
                    aniStateListener.ChangeToState(walkState);
                }
                return;
            }
        }

        if (!lastGrounded && isGrounded)
        {
            jump = false;
            // Landing zeroes horizontal speed, so the landing pose is stationary.
            velocity.x = 0;
            aniStateListener.ChangeToState(jumpState3);
        }
        else
        {
            if (isGrounded)
            {
                if (aniStateListener.curState == jumpState3)
                {
                    if (jumpButtonDown)
                    {
                        prepareJump = true;
                        finishJumpState1 = false;

                        // A jump straight out of landing takes direction from raw input: any
                        // nonzero x becomes ±walkSpeed and sets the facing, so x = -0.3 gives
                        // -walkSpeed with FlipX true, and x = 0 gives a vertical jump.
                        float x = InputController.Get().x;
                        velocity.x = x != 0 ? walkSpeed * Mathf.Sign(x) : 0;
                        if (x > 0)
                        {
                            ani.Skeleton.FlipX = false;
                        }
                        else if (x < 0)
                        {
                            ani.Skeleton.FlipX = true;
                        }

                        aniStateListener.ChangeToState(jumpState1);
                    }
                    else
                    {
                        return;
                    }
                }
                if (isGrounded && !dontChangeState)
                {
                    // A windup replaced before it completed is cancelled and movement is
                    // re-enabled.
                    if (aniStateListener.curState != jumpState1 && !finishJumpState1 && prepareJump)
                    {    
                        prepareJump = false;
                        canMoveWhenPrepareJump = true;
                    }
                    if (!prepareJump)
                    {
                        if (jumpButtonDown && !holdObject)
                        {
                            prepareJump = true;
                            finishJumpState1 = false;
                            // Stores the current speed, then stops for the windup; the listener
                            // restores the speed when DD_jump1_1 completes.
                            m_PrepareJumpSpeed = velocity.x;
                            velocity.x = 0;
                            aniStateListener.ChangeToState(jumpState1);
                        }
                        else if (velocity.x == 0)
                        {
                            if (!idleState.Contains(aniStateListener.curState))
                            {
                                aniStateListener.ChangeToState(RandomIdleState());
                            }

                            // One-time check: while switching is not yet allowed and DD idles
                            // within 6 units on x of character 1, switching is enabled. It then
                            // either sets introduction 7 at child Anchor7 when the PC introduction
                            // is active, or starts hint 1 and shows the change-character head UI.
                            if (!IntroductionController.Get().canChange)
                            {
                                if (Mathf.Abs(transform.position.x - SceneController.Get().GetCharacterByID(1).transform.position.x) < 6.0f)
                                {
                                    IntroductionController.Get().canChange = true;
                                    GameObject go_Canvas = GameObject.Find("Scene_00/InDoor/Introductions");
                                    Transform go_PC = go_Canvas.transform.Find("PC");
                                    if (go_PC.gameObject.activeSelf)
                                    {
                                        IntroductionController.Get().SetData(7, 1, transform.Find("Anchor7"));
                                    }
                                    else
                                    {
									UIController.Instance.settingControl.StartHint(new List<int>() { 1 });
									UIController.Instance.changeCha = GameObject.Find("UI Root/UI").transform.Find("Head").GetComponent<UI_ChangeCharacter>();
                                    UIController.Instance.changeCha.Visible(true);
                                    }
                                    SceneController.Get().canChangeCharacter = true;
                                }
                            }
                        }
                        else
                        {
                            if (specialState)
                            {
                                return;
                            }

                            aniStateListener.ChangeToState(walkState);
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

    public float GetPrepareJumpSpeed()
    {
        return m_PrepareJumpSpeed;
    }
}
