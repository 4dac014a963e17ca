/*
 * Drives a Spine-animated character through a CharacterController. Each Update first tilts the
 * character toward the slope below and mirrors the interaction point to the facing side. It then
 * either runs a scripted MoveTo glide or, when player control is allowed, reads InputController
 * for walking and jumping before applying gravity and re-testing ground contact. The MoveTo
 * overloads set shared fields (m_MoveSpeed, m_MoveDestination, m_Duration, startMove) that Update
 * consumes until the duration runs out. Idle animations are picked at random from cumulative
 * weights built in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterController))]
public class Character : MonoBehaviour
{
    #region Cache Object

    public SkeletonAnimation ani;
    public AnimationStateListener aniStateListener;
    public CharacterController controller;
    public FollowObject follow;
    public bool startFollow;

    public Transform cameraTargetTrans;

    public bool canControl;

    [SpineAnimation("", "")]
    public List<string> idleState;
    [SpineAnimation("", "")]
    public string walkState;

    [SpineAnimation("", "")]
    public string jumpState1;
    [SpineAnimation("", "")]
    public string jumpState2;
    [SpineAnimation("", "")]
    public string jumpState3;

    /// <summary>
    /// Relative weights for idleState, matched by index; Awake and CaculateIdleWight turn them into
    /// running totals in m_Weight.
    /// </summary>
    public List<int> Weight;

    /// <summary>
    /// Running totals of Weight; the last entry is the exclusive upper bound RandomIdleState draws
    /// below.
    /// </summary>
    private List<int> m_Weight;
    #endregion

    #region Physics parameter.
    public float walkSpeed = 2.5f;
    /// <summary>
    /// Downward acceleration in units per second squared, subtracted from velocity.y on each
    /// controlled or gravity-enabled frame.
    /// </summary>
    public float gravity = 65f;
    /// <summary>
    /// Vertical speed given when a jump starts; with gravity 65 the rise lasts about 12/65 ≈ 0.18
    /// s.
    /// </summary>
    public float jumpSpeed = 12f;
    public Vector3 velocity = Vector3.zero;
    protected float x;
    #endregion

    #region State parameter.
    /// <summary>
    /// Update treats this as the jump request; while it is true, horizontal input is ignored and
    /// velocity.x keeps its last value.
    /// </summary>
    [HideInInspector]
    public bool jump;
    protected bool jumpButtonDown;
    protected bool prepareJump;
    public bool canMoveWhenPrepareJump;
    protected bool finishJumpState1;
    /// <summary>
    /// Layer mask passed to every ground raycast in this class.
    /// </summary>
    protected int mask;
    public bool isGrounded;
    protected bool lastGrounded;
    protected float lastVelocityY;
    protected bool holdObject;
    [HideInInspector]
    public bool holdTinyObject;
    public bool enableTinyObject;
    public bool lockRotation;
    public bool splitBody;
    public bool lockBody;
    /// <summary>
    /// One-shot flag: after the next controlled move, Update places the character at fixVector and
    /// clears the flag.
    /// </summary>
    public bool fixCharacterBug;
    public Vector3 fixVector;
    protected bool climbLadder;
    public Transform interactivePoint;
    private float m_InitInteractiveX;
    #endregion

    #region Special Status
    protected Vector3 m_MoveSpeed;
    private Vector3 m_MoveDestination;
    protected bool startMove;
    /// <summary>
    /// Seconds left in the scripted move; Update counts it down and snaps to m_MoveDestination once
    /// it reaches zero or below.
    /// </summary>
    private float m_Duration;
    private bool m_CheckMoveFlip;
    private bool m_MoveFlip;
    private bool m_UseGravity;
    public GameObject curInteractive;
    public bool specialState;
    #endregion

    #region Show Dialogue

    [HideInInspector]
    public bool dontChangeState;
    [HideInInspector]
    public bool idleDontChangeState;

    #endregion

    #region MoveToDoor
    public SceneTrigger curOverlayTrigger;
    [HideInInspector]
    public bool lockFlip;
    #endregion

    public JumpController jumpCtrl;
    public GameObject jumpEffect;
    public bool isLocked;
    public Vector3 cameraPosRecord;

    public bool nearLeftBorder;
    public bool nearRightBorder;
    /// <summary>
    /// SmoothDamp's running rate for the slope tilt, so it must persist between frames.
    /// </summary>
    Vector3 vel;

    /// <summary>
    /// Caches components, resets the state flags and records interactivePoint's starting local x,
    /// so interactivePoint must be assigned. It then registers with SceneController under the
    /// skeleton's globalID and builds the cumulative idle weights.
    /// </summary>
    protected virtual void Awake ()
	{
        ani = GetComponent<SkeletonAnimation>();

        controller = GetComponent<CharacterController>();
        aniStateListener = GetComponent<AnimationStateListener>();
        follow = GetComponent<FollowObject>();
        holdObject = false;
        enableTinyObject = false;
        startMove = false;
        startFollow = false;
        specialState = false;
        finishJumpState1 = false;

        lastGrounded = true;
        isGrounded = true;
        lastVelocityY = 0f;
        prepareJump = false;
        canMoveWhenPrepareJump = true;

        lockRotation = false;

        m_InitInteractiveX = interactivePoint.transform.localPosition.x;

        if (ani != null)
        {
            SceneController.Get().AddCharacterDic(ani.globalID, this);
        }

        // Running totals: Weight [3, 1, 2] gives m_Weight [3, 4, 6].
        int total = 0;
        m_Weight = new List<int>();
        for (int i = 0, iMax = Weight.Count; i < iMax; i++)
        {
            total += Weight[i];
            m_Weight.Add(total);
        }
    }

    /// <summary>
    /// Rebuilds m_Weight after Weight changes at runtime, using the same running-total loop as
    /// Awake.
    /// </summary>
    public void CaculateIdleWight()
    {
        int total = 0;
        m_Weight = new List<int>();
        for (int i = 0, iMax = Weight.Count; i < iMax; i++)
        {
            total += Weight[i];
            m_Weight.Add(total);
        }       
    }

    protected virtual void Update ()
	{
        if (lockRotation == false)
        {
            // Casts 0.5 units down from the bounds centre lowered by controller.center.y. Only a
            // single hit drives the tilt, so no surface or several surfaces leave the rotation as
            // it is.
            RaycastHit[] hits = Physics.RaycastAll(controller.bounds.center - new Vector3(0, controller.center.y, 0), Vector3.down, 0.5f, mask);
            if (hits != null && hits.Length == 1)
            {
                Vector3 targetRotV = hits[0].transform.rotation.eulerAngles;
                // Euler z comes back in 0–360. Folding values above 180 to negative (350 becomes
                // -10) lets SmoothDamp ease across zero instead of swinging the long way round.
                if (targetRotV.z > 180)
                {
                    targetRotV = new Vector3(0, 0, targetRotV.z - 360);
                }

                Vector3 nowRotV = transform.rotation.eulerAngles;
                if (nowRotV.z > 180)
                {
                    nowRotV = new Vector3(0, 0, nowRotV.z - 360);
                }

                // Aims for 80% of the surface tilt over about 0.1 s: a 10° ramp settles the
                // character near 8°.
                Vector3 realRotV = Vector3.SmoothDamp(nowRotV, targetRotV * 0.8f, ref vel, 0.1f);
                transform.rotation = Quaternion.Euler(realRotV);
            }
        }

        // Mirrors the interaction point's local x to the facing side: a starting x of 0.6 becomes
        // -0.6 while FlipX is true.
        interactivePoint.localPosition = new Vector3(m_InitInteractiveX * (ani.Skeleton.FlipX?-1:1), interactivePoint.localPosition.y, interactivePoint.localPosition.z);

        // A scripted move takes priority over canControl, specialState and ladder state, and ends
        // the frame early.
        if (startMove)
        {
            velocity = m_MoveSpeed;
            if (m_UseGravity)
            {
                // m_MoveSpeed is copied fresh each frame, so gravity here adds only one frame's
                // pull rather than an accumulating fall.
                velocity.y -= gravity * Time.deltaTime;
            }
            else
            {
                velocity.y = 0;
            }
            controller.Move(velocity * Time.deltaTime);

            m_Duration -= Time.deltaTime;
            // Arrival is decided by time, not distance: once the duration is spent, the position
            // snaps to the destination and the optional final facing is applied.
            if (m_Duration <= 0)
            {
                transform.position = m_MoveDestination;
                startMove = false;
                velocity = Vector3.zero;

                if (m_CheckMoveFlip)
                {
                    ani.Skeleton.FlipX = m_MoveFlip;
                }
            }

            //下落相关的逻辑
            if (m_UseGravity)
            {
                isGrounded = RayCast(controller, mask);
                if (isGrounded)
                {
                    velocity.y = -gravity * Time.deltaTime;
                }
            }

            return;
        }
        else if (!canControl)
        {
            return;
        }
        else if (specialState == true)
            return;
        else if (climbLadder)
        {
            // On a ladder the tilt is cancelled, and no walking, jumping or gravity is applied
            // here.
            transform.rotation = Quaternion.identity;
            return;
        }
		
		jumpButtonDown = InputController.Get ().jump;

        //Processing jump.
        if (holdObject == false && jump && isGrounded)
        {
            // A jump starts only from the ground and never while holding an object; gravity below
            // already reduces this speed in the same frame.
            velocity.y = jumpSpeed;
        }

        if (jump == false && canMoveWhenPrepareJump == true)
        {
            // Any non-zero input gives full walkSpeed in its direction; the size of x only affects
            // the camera offset.
            x = InputController.Get().x;
            if (x != 0)
            {
                velocity.x = walkSpeed * Mathf.Sign(x);

                if (lockFlip == false)
                {
                    if (x > 0)
                    {
                        ani.Skeleton.FlipX = false;
                    }
                    else if (x < 0)
                    {
                        ani.Skeleton.FlipX = true;
                    }
                }

                // Slides the camera target 2·x units per second toward the walking side, clamped
                // to ±2; the clamp also resets its local y and z to 0.
                cameraTargetTrans.transform.localPosition += new Vector3(x * 2, 0, 0) * Time.deltaTime;
                if (cameraTargetTrans.transform.localPosition.x > 2)
                {
                    cameraTargetTrans.transform.localPosition = new Vector3(2, 0, 0);
                }
                else if (cameraTargetTrans.transform.localPosition.x < -2)
                {
                    cameraTargetTrans.transform.localPosition = new Vector3(-2, 0, 0);
                }
            }
            else
            {
                // With no input, horizontal motion stops at once, with no deceleration.
                velocity.x = 0;
            }
        }

        //Add gravity here.
        velocity.y -= gravity * Time.deltaTime;
        // Motion stays in the XY plane; any z velocity is dropped.
        controller.Move(new Vector3(velocity.x, velocity.y, 0) * Time.deltaTime);

        if (fixCharacterBug)
        {
            transform.position = fixVector;
            fixCharacterBug = false;
        }

        // Ground is re-tested after moving. When grounded, vertical speed becomes one frame of
        // gravity (about -1.08 at 60 fps), so falling speed never builds up while standing but the
        // next Move still presses down.
        isGrounded = RayCast(controller, mask);
        if (isGrounded)
        {
            velocity.y = -gravity * Time.deltaTime;
        }
    }

    /// <summary>
    /// Draws an integer in [0, total) and returns the state whose running total first exceeds it:
    /// with [3, 4, 6], draws 0–2 give idleState[0], 3 gives idleState[1] and 4–5 give idleState[2].
    /// If every weight is zero the draw is 0, nothing exceeds it, and null is returned.
    /// </summary>
    public string RandomIdleState()
    {
        int randomNum = UnityEngine.Random.Range(0, m_Weight[m_Weight.Count - 1]);
        for (int i = 0, iMax = m_Weight.Count; i < iMax; i++)
        {
            if (randomNum < m_Weight[i])
            {
                return idleState[i];
            }
        }

        return null;
    }

    //Character状态相关的方法
    public void HoldObject(bool hold)
    {
        holdObject = hold;
    }
    public bool WhetherHoldObject()
    {
        return holdObject;
    }
    /// <summary>
    /// Leaving a ladder also stops IOSMoveController's moving state; entering a ladder does not
    /// touch it.
    /// </summary>
    public void ClimbLadder(bool climb)
    {
        climbLadder = climb;

        if (climb == false)
        {
            IOSMoveController.Get().SetMoving(false);
        }
    }
    public bool WhetherClimbLadder()
    {
        return climbLadder;
    }

    //Character移动相关的方法
    public void MoveTo(Vector3 targetPos, Vector3 dirPos, float duration, bool checkMoveFlip, bool moveFlip, bool useGravity)
    {
        // Duration-based move: speed is the full displacement divided by duration, so 3 units in
        // 1.5 s gives 2 units/s. A non-positive duration leaves speed at zero, so the next Update
        // snaps straight to targetPos. Facing turns toward dirPos only when the horizontal gap
        // exceeds 1 unit and lockFlip is off.
        startMove = true;
        m_UseGravity = useGravity;
        m_MoveDestination = targetPos;

        if (duration > 0)
        {
            m_MoveSpeed = (targetPos - transform.position) / duration;
            if (lockFlip == false)
            {
                if (Mathf.Abs(targetPos.x - transform.position.x) > 1)
                {
                    ani.skeleton.FlipX = (dirPos.x - transform.position.x) < 0;
                }
            }
        }
        else
        {
            m_MoveSpeed = Vector3.zero;
        }

        m_Duration = duration;

        m_CheckMoveFlip = checkMoveFlip;
        m_MoveFlip = moveFlip;
    }    
    /// <summary>
    /// Speed-based move: speed is negated unless the target lies to the right, and duration is the
    /// horizontal gap over horizontal speed, so 5 units right at walkSpeed 2.5 takes 2 s. Any
    /// vertical gap is closed by the final snap. A target at the same x gives zero duration and an
    /// immediate snap.
    /// </summary>
    public void MoveTo(Vector3 targetPos, Vector3 dirPos, Vector3 speed, bool checkMoveFlip, bool moveFlip, bool useGravity)
    {
        startMove = true;
        m_UseGravity = useGravity;

        m_MoveDestination = targetPos;
        m_MoveSpeed = (targetPos.x - transform.position.x) > 0 ? speed : -speed;
        velocity = m_MoveSpeed;
        if (lockFlip == false)
        {
            if (Mathf.Abs(targetPos.x - transform.position.x) > 1)
            {
                ani.skeleton.FlipX = (dirPos.x - transform.position.x) < 0;
            }
        }
        m_Duration = (targetPos - transform.position).x / m_MoveSpeed.x;

        m_CheckMoveFlip = checkMoveFlip;
        m_MoveFlip = moveFlip;
    }

    /// <summary>
    /// Defaults to walking at walkSpeed; pass useSpeed false to make the move use duration instead.
    /// </summary>
    public void MoveTo(Vector3 targetPos, Vector3 dirPos, float duration = 0f, bool checkMoveFlip = false, bool moveFlip = false, bool useSpeed = true, bool useGravity = true)
    {
        IOSMoveController.Get().SetMoving(false);

        if (useSpeed)
        {
            MoveTo(targetPos, dirPos, new Vector3(walkSpeed, 0, 0), checkMoveFlip, moveFlip, useGravity);
        }
        else
        {
            MoveTo(targetPos, dirPos, duration, checkMoveFlip, moveFlip, useGravity);
        }
    }

    public bool CompleteMove()
    {
        return startMove == false;
    }
    /// <summary>
    /// Setting true restarts Update's scripted branch with the speed, destination and remaining
    /// duration left by the last MoveTo; setting false stops it without snapping.
    /// </summary>
    public void SetMove(bool move)
    {
        startMove = move;
    }
    //只判断垂直方向下的斜面
    public static bool RayCast(CharacterController chaContrl, int mask)
    {
        // Three parallel downward rays, at the centre and ±radius sideways, start radius above the
        // lowered bounds centre and reach 0.005 below it; radius 0.5 gives rays 0.505 long. Any
        // single hit counts as grounded, so standing half off a ledge still does.
        Vector3 start = chaContrl.bounds.center + new Vector3(0, chaContrl.radius - chaContrl.center.y, 0);
        bool isGrounded = Physics.Raycast(start, Vector3.down, chaContrl.radius + 0.005f, mask);
        bool leftGrounded = Physics.Raycast(start + new Vector3(-chaContrl.radius, 0, 0), Vector3.down, 0.005f + chaContrl.radius, mask);
        bool rightGrounded = Physics.Raycast(start + new Vector3(chaContrl.radius, 0, 0), Vector3.down, 0.005f + chaContrl.radius, mask);

        return isGrounded || leftGrounded || rightGrounded;
    }

    /// <summary>
    /// Jump相关的Getter和Setter.
    /// </summary>
    public void SetPrepareJump(bool state)
    {
        prepareJump = state;
    }
    public bool GetPrepareJump()
    {
        return prepareJump;
    }
    public void SetFinishJumpState1(bool state)
    {
        finishJumpState1 = state;
    }

    /// <summary>
    /// Uses the same ground test as Update, but overwrites isGrounded only when assignment is true,
    /// so callers can probe without changing state.
    /// </summary>
    public bool CheckIsGround(bool assignment = false)
    {
        bool ret = RayCast(controller, mask);
        if (assignment)
        {
            isGrounded = ret;
        }
        return ret;
    }

    public virtual void MoveToPoint(Vector3 pos)
    {
    }

    /// <summary>
    /// Turns the skeleton to face point; an equal x counts as facing left.
    /// </summary>
    public void CheckFlipX(Vector3 point)
    {
        if (transform.position.x < point.x)
        {
            ani.skeleton.flipX = false;
        }
        else
        {
            ani.skeleton.flipX = true;
        }
    }
}
