/*
 * Works like Scene06FollowObject's height check, but also requires ABI and DD to share the same
 * locationState. It does nothing until both characters are found as their scene-08 types.
 */
using UnityEngine;

public class Scene08FollowObject : FollowObject
{
    public bool judgeHeight;
    private ABI_Character08 abi;
    private DD_Character08 dd;

    public override void Update()
    {
        // The lookups run again each frame until their casts succeed.
        if (abi == null)
            abi = SceneController.Get().GetCharacterByID(1) as ABI_Character08;

        if (dd == null)
            dd = SceneController.Get().GetCharacterByID(2) as DD_Character08;

        if (abi && dd)
        {
            if (judgeHeight)
            {
                //对角色进行高度判断。
                SkeletonAnimation target = GetTarget();
                if (target)
                {
                    // For example, a target 0.5 units higher still stops the follower if ABI and
                    // DD have different locationState values.
                    if (Mathf.Abs(target.transform.position.y - transform.position.y) < 1.0f && abi.locationState == dd.locationState)
                        base.Update();
                    else
                        //抬升物体，没有抬升到和角色同意高度，那么就取消速度
                        m_Cha.velocity = Vector3.zero;
                }
            }
            else
                base.Update();
        }
    }
}
