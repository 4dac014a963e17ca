/*
 * Walks a Spine character along x towards a target Transform. It starts walking when the target is
 * more than FollowDistance away and stops only once it is closer than StopDistance. Update does
 * nothing until canFollow is set and SetTarget has supplied a target.
 */
using UnityEngine;

public class HumanFollow : MonoBehaviour
{
    public bool canFollow;

    private Transform m_Target;
    private SkeletonAnimation m_Ani;

    private const float WalkSpeed = 2.5f;
    private const float FollowDistance = 2f;
    private const float StopDistance = 1f;
    private bool m_Walking;

    void Awake()
    {
        m_Ani = GetComponent<SkeletonAnimation>();
    }

    public void SetTarget(Transform target)
    {
        m_Target = target;
    }

    void Update()
    {
        if (!canFollow || m_Target == null)
        {
            return;
        }
        float dis = m_Target.position.x - transform.position.x;
        // Between 1 and 2 units apart, m_Walking keeps its last value. At a gap of 1.5, for
        // example, a walking character keeps walking, which stops the animation from flickering.
        if (Mathf.Abs(dis) > FollowDistance)
        {
            m_Walking = true;
        }
        else if (Mathf.Abs(dis) < StopDistance)
        {
            m_Walking = false;
        }
        if (m_Walking)
        {
            transform.position += new Vector3(Mathf.Sign(dis) * WalkSpeed * Time.deltaTime, 0, 0);
            m_Ani.Skeleton.FlipX = dis < 0;
        }
        Play(m_Walking ? "walk" : "stay");
    }

    void Play(string name)
    {
        Spine.TrackEntry cur = m_Ani.state.GetCurrent(0);
        // Restarting only on a name change keeps the loop from being reset every frame.
        if (cur == null || cur.Animation.Name != name)
        {
            m_Ani.state.SetAnimation(0, name, true);
        }
    }
}
