/*
 * Eases the object's y and z toward targets set by ChangeY, following curve over a duration of
 * distance divided by speed. ChangeY records source, distance and target and starts the run.
 * Update evaluates curve at normalized time each frame and snaps to the targets when the time runs
 * out. CompleteMove reports when no run is pending, and Reset clears the remembered targets.
 */
using UnityEngine;

public class CameraOffsetYZController : MonoBehaviour
{

    private float m_TargetY;
    private float m_SourceY;
    private float m_DistanceY;

    private bool m_ChangeY;
    private bool m_ChangeZ;

    private float m_TargetZ;
    private float m_SourceZ;
    private float m_DistanceZ;

    private float m_Duration;
    private float m_CurTime;
    private bool m_StartChange;
    public AnimationCurve curve;
    private bool m_ChangeComplete;
    public void ChangeY(bool changeY, bool changeZ, float targetY, float targetZ = 0f, float speed = 1f)
    {
        m_ChangeComplete = false;
        m_ChangeY = changeY;
        m_ChangeZ = changeZ;

        if (changeY)
        {
            // A target equal to the one already recorded, or to the current y, does not restart a
            // running change.
            if (targetY != m_TargetY && targetY != transform.position.y)
            {
                m_TargetY = targetY;
                m_SourceY = transform.position.y;
                m_DistanceY = targetY - transform.position.y;
                // For y going from 2 to 5 at speed 1.5, the change takes 3 / 1.5 = 2 seconds.
                m_Duration = Mathf.Abs(m_DistanceY) / speed;
                m_CurTime = 0;
                m_StartChange = true;
            }
            else if (!m_StartChange)
            {
                // Source and target are equal, so if z still animates, y stays at targetY.
                m_TargetY = targetY;
                m_SourceY = targetY;
                m_DistanceY = 0;
            }
        }

        if (changeZ)
        {
            if (targetZ != m_TargetZ && targetZ != transform.position.z)
            {
                m_TargetZ = targetZ;
                m_SourceZ = transform.position.z;
                m_DistanceZ = targetZ - transform.position.z;
                // When y also moves, its duration is kept and z shares it.
                if (!changeY || m_DistanceY == 0)
                {
                    m_Duration = Mathf.Abs(m_DistanceZ) / speed;
                }
                m_CurTime = 0;
                m_StartChange = true;
            }
            else
            {
                m_TargetZ = targetZ;
                m_SourceZ = targetZ;
                m_DistanceZ = 0;
            }
        }

        // If nothing started, callers see completion at once.
        if (!m_StartChange)
        {
            m_ChangeComplete = true;
        }
    }

    void Update()
    {
        if (m_StartChange)
        {         
            // Curve time runs from 0 to 1; at 1 s into a 2 s run the curve is read at 0.5.
            var evaluteValue = curve.Evaluate(m_CurTime / m_Duration);
            var resultY = m_ChangeY ? evaluteValue * m_DistanceY + m_SourceY : transform.position.y;
            var resultZ = m_ChangeZ ? evaluteValue * m_DistanceZ + m_SourceZ : transform.position.z;
            m_CurTime += Time.deltaTime;
            if( m_CurTime > m_Duration)
            {
                if (m_ChangeY)
                {
                    // Snapping puts the object exactly on target even when the last frame
                    // overshoots the duration.
                    resultY = m_TargetY;
                }
                if (m_ChangeZ)
                {
                    resultZ = m_TargetZ;
                }
                 
                m_StartChange = false;
                m_ChangeComplete = true;
            }
            transform.position = new Vector3(transform.position.x,resultY, resultZ) ;
        }
    }

    public bool CompleteMove()
    {
        return m_ChangeComplete;
    }

    public void Reset()
    {
        // Zeroing the targets lets the next ChangeY with the same values start a new run.
        m_TargetY = 0;
        m_TargetZ = 0;
        m_StartChange = false;
    }
}
