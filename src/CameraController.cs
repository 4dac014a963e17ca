/*
 * Moves the camera each LateUpdate in up to four stages that can overlap: smoothed following of a
 * target transform, a vertical shake, an animated shift along z, and a scripted move to a fixed
 * point. Following runs first, and the later stages overwrite parts of the position: a shake
 * replaces y, a z change replaces z, and a scripted move replaces all three. StartShake,
 * StartChangeZ and StartMovePosition only record start values and raise flags. LateUpdate then
 * advances each effect by Time.deltaTime and clears its flag when the curve's time runs out.
 * SetTarget and ResetLastTargetPosition keep the follow state consistent after the target or the
 * position jumps.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public partial class CameraController : MonoBehaviour
{
    /// <summary>
    /// Smooth time passed to Vector3.SmoothDamp; larger values make the camera lag further behind
    /// the target.
    /// </summary>
    public float damping = 0.8f;
    public float lookAheadFactor = 3;
    public float lookAheadReturnSpeed;
    public float lookAheadMoveThreshold = 0.1f;
    [HideInInspector]
    public float backgroundZ = 0f;
    private float m_OffsetY;

    private float m_OffsetZ;
    private float m_OffsetToBackground;

    private Vector3 m_LastTargetPosition;
    /// <summary>
    /// Velocity state that SmoothDamp carries between frames; ResetLastTargetPosition zeroes it so
    /// a new follow does not inherit the old speed.
    /// </summary>
    private Vector3 m_CurrentVelocity;
    private Vector3 m_LookAheadPos;
    private Transform target;
    public Transform leftBorder;
    public Transform rightBorder;

    //特殊情況 限制 行走時 y 軸位置
    public bool limitVerticalPos;
    //限制高度
    public Transform topPos;
    /// <summary>
    /// topPos and bottomPos must be assigned whenever limitVerticalPos is true, because LateUpdate
    /// reads their y without a null check.
    /// </summary>
    public Transform bottomPos;

    /// <summary>
    /// Camera y at StartShake; each shake frame rebuilds y from it so offsets never accumulate, and
    /// the end of the shake restores it.
    /// </summary>
    private float m_OriginPositionY;
    public AnimationCurve ShakeScreeenCurve;
    private float m_ShakeTime;
    private float m_CurTime;
    private bool m_StartShake;
    private float m_Amplitude;
    private float m_WaveLength;

    /// <summary>
    /// Camera z at StartChangeZ, the base that the curve offset is added to or subtracted from.
    /// </summary>
    private float m_OriginPositionZ;
    public AnimationCurve ChangeZCurve;
    private float m_ChangeDuration;
    private float m_CurChangeTime;
    private bool m_StartChangeZ;
    private bool m_Forward;

    private bool m_StartMove;
    private float m_MoveTime;
    private Vector3 m_Distance;
    private Vector3 m_OriginPosition;
    private Vector3 m_TargetPosition;
    private float m_MoveDuration;
    public AnimationCurve MoveCurve;
    private bool m_MoveComplete;

    /// <summary>
    /// Value that followEnable receives when a scripted move finishes.
    /// </summary>
    private bool m_followEnable;
    public bool followEnable;
    public bool followCharacter;

    public bool followY;
    public float offsetY;
    public float offsetX;

    public bool fixY;
    public float fixYnum;

    public bool fixX;
    public float fixXnum;
    

    public bool m_CameraDontGoLeft;
    public Transform cameraLeftCollider;
    void Start()
    {
        // Keeps the device screen from dimming while the camera runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        followEnable = true;
        followCharacter = true;

        // tan(fov/2) times the distance to the background gives half the visible height there; the
        // 16/9 factor turns that into half the width for a 16:9 view.
        m_OffsetToBackground = Mathf.Abs(
                                Mathf.Tan(
                                    Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad) * (transform.position.z - backgroundZ) * 16f / 9f);
    }

    public void LateUpdate()
    {
        if (target != null && followEnable)
        {
            // Recomputed each frame from the camera's current z, so the aim point keeps the
            // camera's z and z changes made by the other stages persist.
            m_OffsetZ = (transform.position - target.position).z;
            if (followY)
            {
                m_OffsetY = offsetY;
            }
            else
            {
                // Without followY the offset is the current vertical gap, so the aim point keeps
                // the camera's own y and the camera does not follow the target vertically.
                m_OffsetY = (transform.position - target.position).y;
            }
            var xMoveDelta = (target.position - m_LastTargetPosition).x;
            m_LookAheadPos = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold
                ? lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta)
                : Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);

            // x always tracks the target shifted by offsetX; for example, a target at x 10 with
            // offsetX 2 aims the camera at x 12.
            var aheadTargetPos = target.position + Vector3.forward * m_OffsetZ + Vector3.up * m_OffsetY +
                                 Vector3.right * offsetX;

            // The fixed values override the followed ones, and the vertical limit below is applied
            // after them, so it also clamps fixYnum.
            if (fixY)
            {
                aheadTargetPos = new Vector3(aheadTargetPos.x, fixYnum, aheadTargetPos.z);
            }
            if (fixX)
            {
                aheadTargetPos = new Vector3(fixXnum, aheadTargetPos.y, aheadTargetPos.z);
            }

            if (limitVerticalPos)
            {
                // Clamps y into the range between bottomPos and topPos, with bottom checked first.
                if (aheadTargetPos.y < bottomPos.position.y)
                {
                    aheadTargetPos = new Vector3(aheadTargetPos.x, bottomPos.position.y, aheadTargetPos.z);
                }
                else if (aheadTargetPos.y > topPos.position.y)
                {
                    aheadTargetPos = new Vector3(aheadTargetPos.x, topPos.position.y, aheadTargetPos.z);
                }
            }

            var newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);

            // A leftward step is discarded whole, so y and z also hold still on that frame.
            if (m_CameraDontGoLeft)
            {
                if (newPos.x < transform.position.x)
                {
                    newPos = transform.position;
                }
            }
            // Runs after the left check and can still adjust newPos, since it takes it by
            // reference.
            CheckBorder(ref newPos);
            transform.position = newPos;

            // Stored after moving so the next frame measures the target's movement since this one.
            m_LastTargetPosition = target.position;
            if (m_CameraDontGoLeft)
            {
                // Places the collider at the left-middle of the view, at a depth in front of the
                // camera equal to the camera's negated z.
                cameraLeftCollider.position = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.5f, -transform.position.z));
            }
        }

        if (m_StartShake)
        {
            // The base offset is a quarter unit upward, rotated into camera space and scaled by
            // the curve value and the amplitude; with curve value 1 and amplitude 2, the camera
            // sits 0.5 above m_OriginPositionY.
            var amplitudeVector = new Vector3(0, 1.0f, 0) / 4;
            amplitudeVector = transform.rotation * amplitudeVector * ShakeScreeenCurve.Evaluate(m_CurTime) * m_Amplitude;
            var tempPos = new Vector3(transform.position.x, m_OriginPositionY, transform.position.z);
            transform.position = tempPos + amplitudeVector;

            // waveLength scales playback speed; a curve ending at time 1 with waveLength 2
            // finishes after about half a second.
            m_CurTime += Time.deltaTime * m_WaveLength;
            if (m_CurTime > m_ShakeTime)
            {
                transform.position = new Vector3(transform.position.x, m_OriginPositionY, transform.position.z);
                m_StartShake = false;
            }
        }
        if (m_StartChangeZ)
        {
            var v0 = new Vector3(0, 0, 1);
            var v1 = new Vector3(transform.position.x, transform.position.y, m_OriginPositionZ);
            // Forward adds the curve value to the start z; backward plays the curve in reverse and
            // subtracts it. With keys (0,0) and (1,5), backward starts at 5 - 5 = 0 and ends at 5
            // - 0 = 5 below the start.
            if (m_Forward)
            {
                v0 *= ChangeZCurve.Evaluate(m_CurChangeTime);
                transform.position = v1 + v0;
            }
            else
            {
                v0 *= ChangeZCurve.keys[ChangeZCurve.length - 1].value - ChangeZCurve.Evaluate(m_ChangeDuration - m_CurChangeTime);
                transform.position = v1 - v0;
            }

            m_CurChangeTime += Time.deltaTime;
            if (m_CurChangeTime > m_ChangeDuration)
            {
                // Snaps to the exact end z, since the last animated frame can fall short of the
                // final key.
                var offset = 0f;
                if (m_Forward)
                {
                    offset = m_OriginPositionZ + ChangeZCurve.keys[ChangeZCurve.length - 1].value;
                }
                else
                {
                    offset = m_OriginPositionZ - ChangeZCurve.keys[ChangeZCurve.length - 1].value;
                }
                transform.position = new Vector3(transform.position.x, transform.position.y, offset);
                m_StartChangeZ = false;
            }
        }

        if (m_StartMove)
        {
            // Curve value 0 keeps the start position and 1 reaches the target; values outside that
            // range overshoot.
            transform.position = MoveCurve.Evaluate(m_MoveTime / m_MoveDuration) * m_Distance + m_OriginPosition;
            m_MoveTime += Time.deltaTime;
            if (m_MoveTime > m_MoveDuration)
            {
                transform.position = m_TargetPosition;
                m_StartMove = false;
                m_MoveComplete = true;
                // Clears the follow velocity and the last target point so following resumes from
                // the new spot without a jump.
                ResetLastTargetPosition();
                followEnable = m_followEnable;
            }
        }
    }

    public void StartShake(float amplitude = 1.0f, float waveLength = 1.0f)
    {
        m_OriginPositionY = this.transform.position.y;
        // The shake lasts until the time of the curve's last key, so the curve needs at least one
        // key.
        m_ShakeTime = ShakeScreeenCurve.keys[ShakeScreeenCurve.length - 1].time;
        m_StartShake = true;
        m_CurTime = 0;
        m_Amplitude = amplitude;
        m_WaveLength = waveLength;
    }

    public void StartChangeZ(bool forward)
    {
        m_Forward = forward;
        m_OriginPositionZ = transform.position.z;
        // The duration is the time of ChangeZCurve's last key, so that curve must have at least
        // one key.
        m_ChangeDuration = ChangeZCurve.keys[ChangeZCurve.length - 1].time;
        m_StartChangeZ = true;
        m_CurChangeTime = 0.0f;
    }

    public void StartMovePosition(Vector3 pos, float moveTime, bool followEnableWhenComplete)
    {
        // Following is paused during the move and set to followEnableWhenComplete when the move
        // ends.
        followEnable = false;
        m_StartMove = true;
        m_MoveComplete = false;
        m_MoveTime = 0;
        m_TargetPosition = pos;
        m_OriginPosition = transform.position;
        m_Distance = m_TargetPosition - m_OriginPosition;
        m_MoveDuration = moveTime;
        m_followEnable = followEnableWhenComplete;
    }

    public void SetTarget(Transform targetTran)
    {
        target = targetTran;
        if (target && target != null)
        {
            // Recording the position now stops the first follow frame from treating the switch of
            // target as movement.
            m_LastTargetPosition = target.position;
        }
    }

    public Transform GetTarget()
    {
        return target;
    }

    public void SetActive()
    {
        enabled = true;
    }

    /// <summary>
    /// Returns false from StartMovePosition until that move has finished, and also before any move
    /// has been started.
    /// </summary>
    public bool CompleteMove()
    {
        return m_MoveComplete;
    }


    /// <summary>
    /// With isFollow true the camera holds offset above the target; with false it keeps its current
    /// height.
    /// </summary>
    public void CameraFollowY(bool isFollow, float offset)
    {
        followY = isFollow;

        offsetY = offset;
    }
    public void ResetLastTargetPosition()
    {
        if (target != null)
        {
            m_LastTargetPosition = target.position;
        }
        m_CurrentVelocity = Vector3.zero;
    }

    /// <summary>
    /// cameraLeftCollider must be assigned; its object is shown or hidden along with the setting.
    /// </summary>
    public void SetCameraDontGoLeft(bool active)
    {
        m_CameraDontGoLeft = active;
        cameraLeftCollider.gameObject.SetActive(active);
    }

    public bool CheckShaking()
    {
        return m_StartShake;
    }
}
