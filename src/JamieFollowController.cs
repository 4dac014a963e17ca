/*
 * Moves a flying companion by steering a separate target transform, JamieTarget, each frame and
 * letting the rigidbody chase it with SmoothDamp. While follow is on, a state machine decides how
 * the target moves. It can walk or run after the controlled character by horizontal gap, hovering
 * a random height above the floor. It can fly through two anchors onto character 2's head, or head
 * for a point set by MoveToPosition. After landing on the head the object is parented to that
 * character, and a ReFollow coroutine later detaches it and resumes following. JamieTargetTrigger
 * reports overlapped interactive triggers, which keep the target drifting in Idle and the stop
 * states, and StayOnDD and SleepOnDD queue a head stay of a chosen length.
 */
using UnityEngine;
using System.Collections;

public class JamieFollowController : MonoBehaviour
{
    /// <summary>
    /// Invoked once the body comes within 0.1 units of the target, then cleared, so each assignment
    /// fires at most once.
    /// </summary>
    public delegate void OnCallbackWhenJamieStop();
    public OnCallbackWhenJamieStop callbackWhenJamieStop;
    /// <summary>
    /// Idle through StopRun follow from the gap to the character, RunToHead1, RunToHead2 and
    /// IdleOnHead form the head-landing path, and Move is set by MoveToPosition; Animator and
    /// AnimatorWalk are not set in this class and suspend the gap-based switching.
    /// </summary>
    public enum State
    {
        Idle,
        Walk,
        Run,
        StopWalk,
        StopRun,
        RunToHead1,
        RunToHead2,
        IdleOnHead,
        Move,
        Animator,
        AnimatorWalk
    };
    public Transform JamieTarget;
    private JamieTargetTrigger m_TargetTrigger;
    public float velocity;
    /// <summary>
    /// Horizontal gap thresholds between the character's Offset child and the target; distance_2 is
    /// tested first, then distance_1.
    /// </summary>
    public float distance_1;
    public float distance_2;
    /// <summary>
    /// Each new hover height is height plus a uniform value in [-heightFloat, heightFloat]; height
    /// 2 with heightFloat 0.5 gives 1.5 to 2.5.
    /// </summary>
    public float height;
    public float heightFloat;
    public float m_CurHeight;
    public float smoothTime;
    private Vector3 m_Velocity = Vector3.zero;
    /// <summary>
    /// Compared against Random.Range(0, 100), which yields 0 to 99, so 30 means 30 of the 100
    /// outcomes start a head flight.
    /// </summary>
    public float flyToDDHeadPercent;
    /// <summary>
    /// Seconds range for a random head stay; the integer Random.Range excludes the maximum.
    /// </summary>
    public int reFollowMinTime, reFollowMaxTime;
    /// <summary>
    /// The idle wander scales a random offset in [-1, 1] per axis, so the target moves up to
    /// idleMoveRadius from its idle centre on x and y.
    /// </summary>
    public int idleMoveRadius;
    public int idleFlyToDDHeadPercent;
    public bool holdObject;
    public State m_CurState = State.Idle;
    public float zSpace = 0.0f;
    SkeletonAnimation m_Ani;
    Rigidbody m_rigid;
    Transform m_DDHeadAnchor1;
    Transform m_DDHeadAnchor2;
    float m_IdleCurTime;
    Vector3 m_IdleCenter;
    /// <summary>
    /// -1 means no idle timer is running; the Idle state starts a new 2 to 6 second timer when it
    /// sees this value.
    /// </summary>
    float m_IdleRandomTime = -1.0f;
    /// <summary>
    /// Sign of the direction toward the character, kept from the last Walk or Run frame so the stop
    /// states keep drifting the same way.
    /// </summary>
    public float m_Direction;
    /// <summary>
    /// When set, the position computed each frame is thrown away and the target is left where it
    /// is.
    /// </summary>
    public bool fixedTarget = false;
    public bool follow = false;
    public bool debug;
    public bool canChangeState = false;
    public bool onDDHead = false;
    private Vector3 m_Target;
    /// <summary>
    /// Parameters stored by MoveToPosition and applied when the Move state arrives.
    /// </summary>
    private bool m_CheckFinalFlip, m_FinalFlip, m_CompleteMove, m_FollowWhenComplete;
    private float m_SpeedMult;
    private string onHeadAnimation = "jamie_sit";
    /// <summary>
    /// Head-stay length requested before landing; used once when IdleOnHead settles, otherwise a
    /// random length is chosen.
    /// </summary>
    private int? m_PendingStayTime;

    void Awake()
    {
        // Falls back to a scene lookup, so the object at this path must exist when no target is
        // assigned in the inspector.
        if (JamieTarget == null)
            JamieTarget = GameObject.Find("DynamicObjects/Points/JamieTarget").transform;
        m_TargetTrigger = JamieTarget.GetComponent<JamieTargetTrigger>();
        m_Ani = GetComponent<SkeletonAnimation>();
        m_rigid = GetComponent<Rigidbody>();
        canChangeState = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (follow)
        {
            Character character = SceneController.Get().curCharacter;
            if (character)
            {
                // Gaps are measured from the character's "Offset" child rather than its root.
                Transform character_tf = character.transform.Find("Offset");
                float JamieTargetPosX = JamieTarget.position.x;
                float JamieTargetPosY = JamieTarget.position.y;
                // Gap-based switching is skipped during head flights, scripted moves and animator
                // states, so those are not interrupted.
                if (m_CurState != State.RunToHead1 &&
                    m_CurState != State.RunToHead2 &&
                    m_CurState != State.IdleOnHead &&
                    m_CurState != State.Move &&
                    m_CurState != State.Animator &&
                    m_CurState != State.AnimatorWalk)
                {
                    // With distance_1 = 2 and distance_2 = 5: a gap of 6 gives Run or RunToHead1;
                    // a gap of 3 turns Idle into Walk and leaves Run running; a gap of 1 turns
                    // Walk into StopWalk and Run into StopRun.
                    if (Mathf.Abs(character_tf.position.x - JamieTarget.position.x) > distance_2)
                    {
                        if (Random.Range(0, 100) < flyToDDHeadPercent)
                        {
                            m_CurState = State.RunToHead1;
                        }
                        else
                        {
                            m_CurState = State.Run;
                            m_CurHeight = height + Random.Range(-1.0f, 1.0f) * heightFloat;
                        }
                    }
                    else if (Mathf.Abs(character_tf.position.x - JamieTarget.position.x) > distance_1)
                    {
                        if (m_CurState == State.Idle)
                        {
                            m_CurState = State.Walk;
                            m_CurHeight = height + Random.Range(-1.0f, 1.0f) * heightFloat;
                        }
                    }
                    else
                    {
                        if (m_CurState == State.Walk)
                        {
                            m_CurState = State.StopWalk;
                        }
                        else if (m_CurState == State.Run)
                        {
                            m_CurState = State.StopRun;
                        }
                    }
                }
                // Each case writes JamieTargetPosX and JamieTargetPosY, which reach the target
                // after the floor raycast and only when fixedTarget is off.
                switch (m_CurState)
                {
                    case State.Idle:
                        m_Ani.Skeleton.FlipX = transform.position.x > JamieTarget.position.x;
                        if (m_TargetTrigger.curOverlayTrigger)
                        {
                            // Steps are velocity times deltaTime, scaled by 0.5 for walking and 2
                            // for running; with velocity 4 at 60 fps a walking step is about 0.033
                            // units.
                            JamieTargetPosX += m_Direction * velocity * Time.deltaTime * 0.5f;
                        }
                        break;
                    case State.Walk:
                        m_IdleRandomTime = -1.0f;
                        m_Direction = Mathf.Sign(character_tf.position.x - JamieTarget.position.x);
                        // The 0.2 unit dead zone keeps the sprite from flipping back and forth
                        // when body and target almost coincide.
                        if (Mathf.Abs(transform.position.x - JamieTarget.position.x) > 0.2f)
                        {
                            m_Ani.Skeleton.FlipX = transform.position.x > JamieTarget.position.x;
                        }
                        JamieTargetPosX += m_Direction * velocity * Time.deltaTime * 0.5f;
                        break;
                    case State.Run:
                        m_Direction = Mathf.Sign(character_tf.position.x - JamieTarget.position.x);
                        if (Mathf.Abs(transform.position.x - JamieTarget.position.x) > 0.2f)
                        {
                            m_Ani.Skeleton.FlipX = transform.position.x > JamieTarget.position.x;
                        }
                        JamieTargetPosX += m_Direction * velocity * Time.deltaTime * 2.0f;
                        break;
                    // Stop states keep drifting while the target overlaps an interactive trigger,
                    // so it does not come to rest on one; only after leaving it does the state
                    // become Idle with a new hover height.
                    case State.StopWalk:
                        if (m_TargetTrigger.curOverlayTrigger)
                        {
                            JamieTargetPosX += m_Direction * velocity * Time.deltaTime * 0.5f;
                        }
                        else
                        {
                            m_CurState = State.Idle;
                            m_CurHeight = height + Random.Range(-1.0f, 1.0f) * heightFloat;
                        }
                        break;
                    case State.StopRun:
                        if (m_TargetTrigger.curOverlayTrigger)
                        {
                            JamieTargetPosX += m_Direction * velocity * Time.deltaTime * 2.0f;
                        }
                        else
                        {
                            m_CurState = State.Idle;
                            m_CurHeight = height + Random.Range(-1.0f, 1.0f) * heightFloat;
                        }
                        break;
                    case State.RunToHead1:
                        // The anchor is looked up once on character 2 and cached; while it is
                        // missing the state stays and the target does not move.
                        if (m_DDHeadAnchor1 == null)
                        {
                            m_DDHeadAnchor1 = SceneController.Get().GetCharacterByID(2).transform.Find("Offset/JamieAnchor1");
                        }
                        if (m_DDHeadAnchor1)
                        {
                            // Moves a fixed step toward the anchor in x and y and switches to
                            // RunToHead2 within 0.1 units in the XY plane.
                            Vector2 v = (m_DDHeadAnchor1.position - JamieTarget.position).normalized * velocity * Time.deltaTime * 2.0f;
                            JamieTargetPosX = JamieTarget.position.x + v.x;
                            JamieTargetPosY = JamieTarget.position.y + v.y;
                            if (Mathf.Abs(transform.position.x - JamieTarget.position.x) > 0.2f)
                            {
                                m_Ani.Skeleton.FlipX = transform.position.x > JamieTarget.position.x;
                            }
                            if (((Vector2)(m_DDHeadAnchor1.position - JamieTarget.position)).magnitude < 0.1f)
                            {
                                m_CurState = State.RunToHead2;
                            }
                        }
                        break;
                    case State.RunToHead2:
                        if (m_DDHeadAnchor2 == null)
                        {
                            m_DDHeadAnchor2 = SceneController.Get().GetCharacterByID(2).transform.Find("Offset/JamieAnchor2");
                        }
                        if (m_DDHeadAnchor2)
                        {
                            Vector2 v = (m_DDHeadAnchor2.position - JamieTarget.position).normalized * velocity * Time.deltaTime * 2.0f;
                            JamieTargetPosX = JamieTarget.position.x + v.x;
                            JamieTargetPosY = JamieTarget.position.y + v.y;
                            // Facing copies character 2's flip, so Jamie faces the same way while
                            // landing.
                            m_Ani.Skeleton.FlipX = SceneController.Get().GetCharacterByID(2).ani.Skeleton.FlipX;
                            // Only the vertical gap is tested here; the target then snaps exactly
                            // onto the anchor.
                            if (Mathf.Abs(m_DDHeadAnchor2.position.y - JamieTarget.position.y) < 0.1f)
                            {
                                JamieTarget.position = new Vector3(m_DDHeadAnchor2.position.x, m_DDHeadAnchor2.position.y, JamieTarget.position.z);
                                m_CurState = State.IdleOnHead;
                            }
                        }
                        break;
                    case State.IdleOnHead:
                        m_Ani.Skeleton.FlipX = SceneController.Get().GetCharacterByID(2).ani.Skeleton.FlipX;
                        // IdleOnHead is entered only from RunToHead2, which has already cached
                        // this anchor; the target follows it every frame.
                        JamieTargetPosX = m_DDHeadAnchor2.position.x;
                        JamieTargetPosY = m_DDHeadAnchor2.position.y;
                        break;
                    case State.Move:
                        // Step speed scales with m_SpeedMult and so does the arrival radius,
                        // measured from the body rather than the target: with the default 5,
                        // arrival is within 0.5 units in XY.
                        Vector2 v2 = (m_Target - JamieTarget.position).normalized * velocity * m_SpeedMult * Time.deltaTime;
                        JamieTargetPosX = JamieTarget.position.x + v2.x;
                        JamieTargetPosY = JamieTarget.position.y + v2.y;
                        if (Mathf.Abs(transform.position.x - JamieTarget.position.x) > 0.2f)
                        {
                            m_Ani.Skeleton.FlipX = transform.position.x > JamieTarget.position.x;
                        }
                        if (((Vector2)(transform.position - m_Target)).magnitude < 0.1f * m_SpeedMult)
                        {
                            m_CompleteMove = true;
                            if (m_CheckFinalFlip)
                            {
                                m_Ani.Skeleton.FlipX = m_FinalFlip;
                            }
                            // Arrival sets follow to the requested value; when not following, the
                            // rigidbody is stopped because velocity is written only while follow
                            // is on.
                            follow = m_FollowWhenComplete;
                            if (!follow)
                            {
                                m_rigid.velocity = Vector3.zero;
                            }
                            m_CurState = State.Idle;
                            m_CurHeight = height + Random.Range(-1.0f, 1.0f) * heightFloat;
                        }
                        break;
                    case State.AnimatorWalk:
                        // AnimatorWalk rolls a new hover height every frame and moves at one times
                        // velocity toward the character.
                        m_CurHeight = height + Random.Range(-1.0f, 1.0f) * heightFloat;
                        m_IdleRandomTime = -1.0f;
                        m_Direction = Mathf.Sign(character_tf.position.x - JamieTarget.position.x);
                        if (Mathf.Abs(transform.position.x - JamieTarget.position.x) > 0.2f)
                        {
                            m_Ani.Skeleton.FlipX = transform.position.x > JamieTarget.position.x;
                        }
                        JamieTargetPosX += m_Direction * velocity * Time.deltaTime;
                        break;
                }
                RaycastHit hit;
                // Floor snap: in Walk, Run, the stop states and AnimatorWalk, target Y becomes the
                // hit point within 10 units below plus the hover height; without a hit, Y is
                // unchanged.
                if (m_CurState != State.RunToHead1 &&
                    m_CurState != State.RunToHead2 &&
                    m_CurState != State.IdleOnHead &&
                    m_CurState != State.Idle &&
                    m_CurState != State.Move &&
                    m_CurState != State.Animator &&
                    Physics.Raycast(JamieTarget.position, Vector3.down, out hit, 10f, LayerMask.GetMask("Floor", "Platform", "Platform2", "Ground")))
                {
                    if (m_CurHeight == 0.0f)
                    {
                        Debug.Log(m_CurState);
                    }
                    JamieTargetPosY = hit.point.y + m_CurHeight;
                }

                // Chooses the flying or hovering clip by whether this frame moved the target
                // horizontally, and the coat variant when holdObject is set.
                if (canChangeState && m_CurState != State.Animator && m_CurState != State.AnimatorWalk)
                {
                    if (holdObject)
                    {
                        if (JamieTargetPosX != JamieTarget.position.x)
                        {
                            SceneController.Get().PlayAnimation(20, "jamie_flywalk_withcoat");
                        }
                        else
                        {
                            SceneController.Get().PlayAnimation(20, "jamie_flystay_withcoat");
                        }
                    }
                    else
                    {
                        if (JamieTargetPosX != JamieTarget.position.x)
                        {
                            SceneController.Get().PlayAnimation(20, "jamie_flywalk");
                        }
                        else
                        {
                            SceneController.Get().PlayAnimation(20, "jamie_flystay");
                        }
                    }
                }

                if (!fixedTarget)
                {
                    JamieTarget.position = new Vector3(JamieTargetPosX, JamieTargetPosY, JamieTarget.position.z);
                }
                // The position SmoothDamp returns is ignored; only the updated m_Velocity is used,
                // and it drives the rigidbody so physics does the moving.
                Vector3.SmoothDamp(transform.position, JamieTarget.position, ref m_Velocity, smoothTime);
                if (follow)
                {
                    m_rigid.velocity = m_Velocity;
                }
                // The distance includes z, so a depth gap between body and target can keep this
                // from firing.
                if ((transform.position - JamieTarget.position).magnitude < 0.1f && callbackWhenJamieStop != null)
                {
                    callbackWhenJamieStop();
                    callbackWhenJamieStop = null;
                }
                // Landing finishes once the smoothed velocity falls below 0.1 in IdleOnHead: the
                // body is parented to character 2's Offset with local z and rotation zeroed, the
                // sit or sleep clip plays, following stops and ReFollow is scheduled.
                if (m_CurState == State.IdleOnHead && m_Velocity.magnitude < 0.1f)
                {
                    onDDHead = true;
                    transform.SetParent(SceneController.Get().GetCharacterByID(2).transform.Find("Offset"));
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0.0f);
                    transform.localRotation = Quaternion.identity;
                    SceneController.Get().PlayAnimation(20, onHeadAnimation, false, true);
                    if(onHeadAnimation == "jamie_gotosleep")
                    {
                        // The sleep clip clears track 1 through the listener component, which must
                        // be on this object.
                        GetComponent<Jamie_AnimationStateListener07>().GetAnimation().state.ClearTrack(1);
                    }
                    m_rigid.velocity = Vector3.zero;
                    follow = false;
                    // A length queued by StayOnDD takes priority; otherwise a random whole number
                    // of seconds from reFollowMinTime to reFollowMaxTime minus 1.
                    StartCoroutine(ReFollow(m_PendingStayTime ?? Random.Range(reFollowMinTime, reFollowMaxTime)));
                    m_PendingStayTime = null;
                }
            }
            // The idle wander runs whenever follow is on and the state is Idle, even when there is
            // no current character.
            if (m_CurState == State.Idle)
            {
                if (m_IdleRandomTime == -1.0f)
                {
                    m_IdleRandomTime = Random.Range(2.0f, 6.0f);
                    m_IdleCenter = JamieTarget.position;
                    m_IdleCurTime = 0.0f;
                }
                m_IdleCurTime += Time.deltaTime;
                if(m_IdleCurTime >= m_IdleRandomTime)
                {
                    if (Random.Range(0, 100) < idleFlyToDDHeadPercent)
                    {
                        m_CurState = State.RunToHead1;
                        m_IdleRandomTime = -1.0f;
                    }
                    else
                    {
                        m_IdleCurTime = 0.0f;
                        // Every 2 to 6 seconds it either takes off for the head, with chance
                        // idleFlyToDDHeadPercent, or moves the target to a random point around the
                        // centre saved when Idle began; a radius of 2 gives x and y offsets within
                        // ±2.
                        JamieTarget.position = m_IdleCenter + new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), 0.0f) * idleMoveRadius;
                        m_IdleRandomTime = Random.Range(2.0f, 6.0f);
                    }
                }
            }
            // With debug on, the body is kept at y 250 or above once character 1 is above 200, and
            // is put back at 3 when it drops below -0.5.
            if (debug)
            {
                if (SceneController.Get().GetCharacterByID(1).transform.position.y > 200.0f)
                {
                    if (transform.position.y < 250.0f)
                    {
                        transform.position = new Vector3(transform.position.x, 250.0f, transform.position.z);
                    }
                }
                if (transform.position.y < -0.5f)
                {
                    transform.position = new Vector3(transform.position.x, 3.0f, transform.position.z);
                }
            }
        }
        else
        {
            // With follow off, the target is pulled onto the body, keeping its own z, so following
            // resumes from the current spot.
            JamieTarget.position = new Vector3(transform.position.x, transform.position.y, JamieTarget.position.z);
        }
    }

    /// <summary>
    /// Waits the given seconds, then also waits out any Animator or AnimatorWalk state before
    /// leaving the head.
    /// </summary>
    IEnumerator ReFollow(int waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        while(m_CurState == State.Animator || m_CurState == State.AnimatorWalk)
        {
            yield return null;
        }
        onDDHead = false;
        // Detached under "Instances" with z scale -1 and local z set to zSpace, the same setup
        // MoveToPosition applies when it takes off.
        transform.SetParent(GameObject.Find("Instances").transform);
        SceneController.Get().PlayAnimation(20, "jamie_up", false, true);
        follow = true;
        m_CurState = State.Idle;
        m_CurHeight = height + Random.Range(-1.0f, 1.0f) * heightFloat;
        transform.localScale = new Vector3(1f, 1f, -1f);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, zSpace);
        transform.localRotation = Quaternion.identity;
        // With no floor within 10 units, target Y becomes 0.
        float JamieTargetPosY = 0.0f;
        RaycastHit hit;
        if (Physics.Raycast(JamieTarget.position, Vector3.down, out hit, 10f, LayerMask.GetMask("Floor", "Platform", "Platform2", "Ground")))
        {
            JamieTargetPosY = hit.point.y + m_CurHeight;
        }
        if (!fixedTarget)
        {
            // The target restarts within 0.5 units horizontally of the body.
            JamieTarget.position = new Vector3(0.5f * Random.Range(-1.0f, 1.0f) + transform.position.x, JamieTargetPosY, JamieTarget.position.z);
        }
    }

    /// <summary>
    /// With useSpeed, flies there in the Move state and sets CompleteMove on arrival; otherwise the
    /// target, and the body when following or forced, jump there directly, except while sitting on
    /// the head.
    /// </summary>
    public void MoveToPosition(Vector3 pos, bool useSpeed = true, bool checkFinalFlip = false, bool finalFlip = false, bool followWhenComplete = false, float speedMult = 5f, bool forceJamiePos = false, bool forceFollow = false)
    {
        m_IdleRandomTime = -1.0f;
        if (useSpeed)
        {
            m_CompleteMove = false;
            m_Target = pos;
            m_CheckFinalFlip = checkFinalFlip;
            m_FinalFlip = finalFlip;
            m_FollowWhenComplete = followWhenComplete;
            m_SpeedMult = speedMult;
            m_CurState = State.Move;
            // Taking off from the head stops all coroutines, which cancels a pending ReFollow.
            if (!follow)
            {
                onDDHead = false;
                transform.SetParent(GameObject.Find("Instances").transform);
                SceneController.Get().PlayAnimation(20, "jamie_up", false, true);
                follow = true;
                transform.localScale = new Vector3(1f, 1f, -1f);
                StopAllCoroutines();
            }
        }
        else
        {
            if(m_CurState != State.IdleOnHead)
            {
                m_CurState = State.Idle;
                JamieTarget.position = pos;
            }
            if (forceFollow)
            {
                follow = true;
            }
            if (follow || forceJamiePos)
            {
                if (m_CurState != State.IdleOnHead)
                {
                    transform.position = pos;
                }
                if (checkFinalFlip)
                {
                    m_Ani.Skeleton.FlipX = finalFlip;
                }
            }
        }
    }
    /// <summary>
    /// Stays false after a direct jump, since only the useSpeed path resets it.
    /// </summary>
    public bool CompleteMove()
    {
        return m_CompleteMove;
    }
    /// <summary>
    /// The default of int.MaxValue seconds makes the stay effectively indefinite. On the head,
    /// ReFollow restarts with the new time; on the way there, the time is stored for landing;
    /// otherwise the flight starts and the time is stored.
    /// </summary>
    public void StayOnDD(int time = int.MaxValue)
    {
        if (m_CurState == State.IdleOnHead)
        {
            // This also cancels any other coroutine on this component.
            StopAllCoroutines();
            StartCoroutine(ReFollow(time));
        }
        else if (m_CurState == State.RunToHead2 || m_CurState == State.RunToHead1)
        {
            m_PendingStayTime = time;
        }
        else
        {
            m_CurState = State.RunToHead1;
            m_PendingStayTime = time;
        }
    }
    /// <summary>
    /// The sleep clip replaces the sit clip for this and every later landing, since nothing here
    /// sets onHeadAnimation back.
    /// </summary>
    public void SleepOnDD(int time)
    {
        onHeadAnimation = "jamie_gotosleep";
        StayOnDD(time);
    }
    /// <summary>
    /// Stops the body but keeps the state; Update then only pulls the target onto the body.
    /// </summary>
    public void StopFollow()
    {
        follow = false;
        m_rigid.velocity = Vector3.zero;
    }
}
