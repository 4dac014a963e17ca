/*
 * Runs the base FollowObject update only when judgeHeight is off or the target is within one unit
 * vertically; otherwise the follower's velocity is set to zero. With judgeHeight on and no target,
 * this frame does nothing.
 */
using UnityEngine;

public class Scene06FollowObject : FollowObject
{
    public bool judgeHeight;

    public override void Update()
    {
        if (judgeHeight)
        {
            //对角色进行高度判断。
            SkeletonAnimation target = GetTarget();
            if (target)
            {
                if (Mathf.Abs(target.transform.position.y - transform.position.y) < 1.0f)
                    base.Update();
                else
                    //没有在同一高度，那么就取消速度
                    m_Cha.velocity = Vector3.zero;
            }
        }
        else
            base.Update();
    }
}
