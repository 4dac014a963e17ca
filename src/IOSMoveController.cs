/*
 * Turns taps into horizontal walking for the current character. OnClick shows a pooled circle at
 * the touch and, if the character is controllable and grounded, either passes the world point to
 * MoveToPoint (globalID 20 or 30) or stores it and sets the walk flag; SetTarget starts the same
 * walk from code. Update then writes -1, 0 or 1 into InputController.x each frame until the
 * character is close enough, blocked or barred from that side, and fires a one-shot callback with
 * the outcome. Interaction hints are hidden while walking and re-judged when the walk ends. Update
 * also registers a hard-pressed PressureTouchTrigger once.
 */
using UnityEngine;

public class IOSMoveController : MonoBehaviour
{
    /// <summary>
    /// Spawned from the "Circle" pool on each click that UIController's maskStart does not block,
    /// as touch feedback; the spawned instance must carry a UI_Circle component.
    /// </summary>
    public Transform circlePrefab;

    /// <summary>
    /// Whichever instance ran Awake last; Get returns it to every caller.
    /// </summary>
    private static IOSMoveController m_Instance;
    /// <summary>
    /// World-space walk destination. Update compares only its x, so y and z never affect when a
    /// walk stops.
    /// </summary>
    private Vector3 m_Target;
    /// <summary>
    /// True while Update is steering toward m_Target; cleared on arrival, on a block, on a barred
    /// direction, or by SetMoving(false) and ResetMoveParam.
    /// </summary>
    private bool m_Walk;
    /// <summary>
    /// Seconds since the current walk began, reset to 0 by OnClick and SetTarget; a block inside
    /// the first 0.1 s is treated as the character being unable to move at all.
    /// </summary>
    private float m_WalkTime;
    /// <summary>
    /// When true, OnClick still shows the circle but starts no walk, and SetTarget reports false at
    /// once. Set by a blocked first step of character 1 or by CanMove(false).
    /// </summary>
    private bool m_DontMove;

    private PathologicalGames.SpawnPool m_Pool;

    public delegate void OnCallbackWhenFinish(bool success);

    /// <summary>
    /// One-shot: every path that invokes it nulls it right after, so it fires at most once per
    /// assignment. true means the target was reached; false means the walk was replaced, blocked or
    /// refused.
    /// </summary>
    public OnCallbackWhenFinish callbackWhenFinish;

	/// <summary>
	/// While true, Update skips the pressure check entirely; it is set on the first PressureTouch
	/// hit.
	/// </summary>
	public bool hasTriggerThirdTouch = false;

    /// <summary>
    /// Read only while the current character's globalID is 1: Update ends the walk instead of
    /// stepping in a direction whose flag is false.
    /// </summary>
    public bool abiCanMoveLeft = true;

    public bool abiCanMoveRight = true;

    private void Awake()
    {
        m_Instance = this;
    }

    private void Start()
    {
        // A pool named "Circle" must be registered with PoolManager by the time Start runs.
        m_Pool = PathologicalGames.PoolManager.Pools["Circle"];
    }

    public static IOSMoveController Get()
    {
        return m_Instance;
    }



    /// <summary>
    /// A click is ignored entirely while maskStart is set; otherwise the feedback circle appears
    /// even when the character then refuses to move.
    /// </summary>
    void OnClick()
    {
        if (!UIController.Instance.maskStart)
        {
            Vector3 screen = Input.mousePosition;

            Transform spawnTrans = m_Pool.Spawn(circlePrefab);

            // Positioned with the UI camera's conversion of the raw screen point, so the circle
            // sits under the finger in UI space, not in the game world.
            spawnTrans.position = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI")).ScreenToWorldPoint(screen);
            spawnTrans.GetComponent<UI_Circle>().Play();
        }
        else
        {
            return;
        }

        // This gate comes after the feedback, so a locked controller still shows the tap.
        if (m_DontMove)
        {
            return;
        }

        Character cha = SceneController.Get().curCharacter;
        if (!cha)
        {
            return;
        }

        if (!cha.canControl)
        {
            return;
        }

        if (!cha.isGrounded)
        {
            return;
        }

        Vector3 touchPos;
        touchPos = Input.mousePosition;
        // ScreenToWorldPoint treats z as distance from the camera, so the character's depth offset
        // puts the target on the character's plane; e.g. camera at z -10 and character at 0 gives
        // 10.
        touchPos.z = cha.transform.position.z - Camera.main.transform.position.z;
        m_Target = Camera.main.ScreenToWorldPoint(touchPos);

        // IDs 20 and 30 move themselves via MoveToPoint, and this branch leaves callbackWhenFinish
        // and the hints untouched; every other ID is walked frame by frame in Update.
        if (cha.ani.globalID == 20 || cha.ani.globalID == 30)
        {
            cha.MoveToPoint(m_Target);
        }
        else
        {
            m_Walk = true;
            m_WalkTime = 0;

            // A walk still pending from earlier is reported as failed before the new one replaces
            // it.
            if (null != callbackWhenFinish)
            {
                callbackWhenFinish(false);
                callbackWhenFinish = null;
            }

            // Hints stay hidden for the duration of the walk and are re-judged when Update ends
            // it.
            if (InteractiveEachOtherField.Get())
            {
                InteractiveEachOtherField.Get().DisableHint(false);
            }
            if (cha.jumpCtrl)
            {
                cha.jumpCtrl.DisableHint(false);
            }
        }
    }

    /// <summary>
    /// Steering and the pressure-touch check both run every frame; the steering part does nothing
    /// unless m_Walk is set.
    /// </summary>
    private void Update()
    {
        if (m_Walk)
        {
            m_WalkTime += Time.deltaTime;

            Character cha = SceneController.Get().curCharacter;
            if (cha)
            {
                // Signed offset: positive when the target lies to the right of the character.
                float judge = m_Target.x - cha.transform.position.x;
                // Arrival within 0.05 units: stop, then either fire the callback with true or,
                // when no callback is waiting, re-judge both hints; with a callback the hints are
                // left to its owner.
                if (Mathf.Abs(judge) <= 0.05f)
                {
                    InputController.Get().x = 0;
                    m_Walk = false;
                    
                    if (null != callbackWhenFinish)
                    {
                        callbackWhenFinish(true);
                        callbackWhenFinish = null;
                    }
                    else
                    {
                        if (InteractiveEachOtherField.Get())
                        {
                            InteractiveEachOtherField.Get().JudgeVisible();
                        }
                        if (cha.jumpCtrl)
                        {
                            cha.jumpCtrl.JudgeVisible(cha.ani.globalID);
                        }
                    }
                }
                else
                {
                    // Inside 0.2 units the walk also ends when FlipX equals judge > 0; e.g. judge
                    // 0.15 with FlipX true stops here, while FlipX false keeps stepping until
                    // within 0.05.
                    if (Mathf.Abs(judge) <= 0.2f && cha.ani.Skeleton.FlipX == (judge > 0))
                    {
                        InputController.Get().x = 0;
                        m_Walk = false;
                        if (null != callbackWhenFinish)
                        {
                            callbackWhenFinish(true);
                            callbackWhenFinish = null;
                        }
                        else
                        {
                            if (InteractiveEachOtherField.Get())
                            {
                                InteractiveEachOtherField.Get().JudgeVisible();
                            }
                            if (cha.jumpCtrl)
                            {
                                cha.jumpCtrl.JudgeVisible(cha.ani.globalID);
                            }
                        }
                    }
                    else
                    {
                        // Only character 1 obeys abiCanMoveLeft and abiCanMoveRight; a barred
                        // direction ends the walk without firing the callback.
                        if (cha.ani.globalID == 1)
                        {
                            if ((judge > 0 && !abiCanMoveRight) || (judge < 0 && !abiCanMoveLeft))
                            {
                                InputController.Get().x = 0;
                                m_Walk = false;
                            }
                            else
                            {
                                InputController.Get().x = judge > 0 ? 1 : -1;
                            }
                        }
                        else
                        {
                            InputController.Get().x = judge > 0 ? 1 : -1;
                        }

                        // The jump hint is re-judged on every steering frame, not only when the
                        // walk ends.
                        if (cha.jumpCtrl)
                        {
                            cha.jumpCtrl.JudgeVisible(cha.ani.globalID);
                        }
                    }
                }

                // The character wants to move along x but its controller reports zero x velocity,
                // so the walk ends and the callback gets false. This runs after the branches
                // above, so it can follow an arrival in the same frame, when the callback has
                // already been cleared.
                if (cha.controller.velocity.x == 0 && cha.velocity.x != 0)
                {
                    //阻碍
                    InputController.Get().x = 0;
                    m_Walk = false;
                    if (InteractiveEachOtherField.Get())
                    {
                        InteractiveEachOtherField.Get().JudgeVisible();
                    }
                    if (cha.jumpCtrl)
                    {
                        cha.jumpCtrl.JudgeVisible(cha.ani.globalID);
                    }
                    if (null != callbackWhenFinish)
                    {
                        callbackWhenFinish(false);
                        callbackWhenFinish = null;
                    }

                    // A block while the controller's y velocity is below 0.001 and within the
                    // first 0.1 s means character 1 could not take a single step: a refusal line
                    // plays and m_DontMove latches, so later taps do nothing until CanMove(true)
                    // or ResetMoveParam.
                    if (cha.controller.velocity.y < 0.001f && m_WalkTime < 0.1f)
                    {
                        if (cha.ani.globalID == 1)
                        {
                            cha.dontChangeState = true;
                            // Which line plays depends on whether trigger 101 has a connected
                            // object named TooHigh.
                            if (SceneController.Get().GetTriggerByID(101).GetConnetObjectByName("TooHigh"))
                            {
                                SceneController.Get().PlayAnimation(1, "ABI_toohighwontjump", false, true, 1);
                            }
                            else
                                SceneController.Get().PlayAnimation(1, "ABI_unabletomove", false, true, 1);

                            m_DontMove = true;
                        }
                    }
                }
            }
        }

        // Only the first touch is read, and only until a trigger has been registered.
        if (Input.touchPressureSupported && !hasTriggerThirdTouch && Input.touchCount > 0)
        {
            Touch touchTemp = Input.GetTouch(0);

            if (touchTemp.pressure > 5 && !UIController.Instance.maskStart)
            {
                Character cha = SceneController.Get().curCharacter;
                if (!cha)
                {
                    return;
                }

                if (!cha.canControl)
                {
                    return;
                }

                if (!cha.isGrounded)
                {
                    return;
                }

                Vector3 touchPos;

                touchPos = Input.mousePosition;
                touchPos.z = cha.transform.position.z - Camera.main.transform.position.z;
                touchPos = Camera.main.ScreenToWorldPoint(touchPos);

                RaycastHit hit;
                Vector3 dir = Vector3.forward;
                // The ray starts at z -10 under the touch point and runs 20 units along +z, so it
                // reaches PressureTouch-layer colliders between z -10 and 10.
                if (Physics.Raycast(new Vector3(touchPos.x, touchPos.y, -10), dir, out hit, 20, LayerMask.GetMask(new string[] { "PressureTouch" })))
                {
                    PressureTouchTrigger pressureTouch = hit.transform.GetComponent<PressureTouchTrigger>();
                    if (pressureTouch)
                    {
						// Latched before AddIntro, so only the first trigger hit is ever
						// registered.
						hasTriggerThirdTouch = true;
					    ThirdTouchMgr.Get().AddIntro(pressureTouch.id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does not stop a walk in progress; m_DontMove is read only by OnClick and SetTarget.
    /// </summary>
    public void CanMove(bool enable)
    {
        m_DontMove = !enable;
    }


    public bool WhetherMove()
    {
        return !m_DontMove;
    }

    public bool IsMoving()
    {
        return m_Walk;
    }

    /// <summary>
    /// Clearing also zeroes InputController.x so no steering input is left behind; a pending
    /// callback is neither fired nor cleared.
    /// </summary>
    public void SetMoving(bool move)
    {
        m_Walk = move;
        if (!move)
        {
            InputController.Get().x = 0;
        }
    }

    /// <summary>
    /// Starts a walk from code. The callback is stored before the m_DontMove check so a refusal
    /// reports false at once; unlike OnClick, a callback already waiting is overwritten without
    /// being called. With no current character nothing starts and the callback stays pending.
    /// dontChangeFlip goes to the character's lockFlip, and hints are hidden in every case.
    /// </summary>
    public void SetTarget(Vector3 target, bool dontChangeFlip, OnCallbackWhenFinish callback)
    {
        callbackWhenFinish = callback;

        if (m_DontMove)
        {
            if (null != callbackWhenFinish)
            {
                callbackWhenFinish(false);
                callbackWhenFinish = null;
            }
        }
        else
        {
            Character cha = SceneController.Get().curCharacter;

            if (cha)
            {
                m_Target = target;
                m_Walk = true;
                m_WalkTime = 0;

                cha.lockFlip = dontChangeFlip;
            }
        }

        if (InteractiveEachOtherField.Get())
        {
            InteractiveEachOtherField.Get().DisableHint(false);
        }
        if (SceneController.Get().curCharacter.jumpCtrl)
        {
            SceneController.Get().curCharacter.jumpCtrl.DisableHint(false);
        }
    }



    /// <summary>
    /// 重置走动参数
    /// </summary>
    public void ResetMoveParam()
    {
        // Unlocks movement as well as stopping it, and clears lockFlip on characters 1 and 2
        // regardless of which one SetTarget set; the callback is left as it is.
        m_Walk = false;
        m_DontMove = false;
        InputController.Get().x = 0;
        Character cha1 = SceneController.Get().GetCharacterByID(1);
        Character cha2 = SceneController.Get().GetCharacterByID(2);
        cha1.lockFlip = false;
        cha2.lockFlip = false;
    }
}
