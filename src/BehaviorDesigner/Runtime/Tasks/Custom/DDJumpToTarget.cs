/*
 * Makes character 2 jump and waits until its animation listener reports the jump complete. The
 * listener type depends on scene. The first tick starts the jump and later ticks poll
 * CompleteJump, returning Running until it is true.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Only Use In Scene_02 && Scene_04")]

    public class DDJumpToTarget : Action
    {
        public Vector3 target;
        public string SeesawChangeState;
        /// <summary>
        /// 0 uses DD_AnimationStateListener02; any other value uses DD_AnimationStateListener04,
        /// which only supports a plain Jump.
        /// </summary>
        public int scene;

        /// <summary>
        /// Makes sure the jump is started once per run; it is cleared on Success so the next run
        /// jumps again.
        /// </summary>
        bool m_Execute;

        public override void OnAwake()
        {
            m_Execute = false;
        }

        public override TaskStatus OnUpdate()
        {
            /* Scene_02 */
            if (scene == 0)
            {
                DD_AnimationStateListener02 DDAniListener = SceneController.Get().GetCharacterByID(2).aniStateListener as DD_AnimationStateListener02;

                if (!m_Execute)
                {
                    // A target of Vector3.zero means a plain Jump; SeesawChangeState is passed
                    // only with a nonzero target.
                    if (target != Vector3.zero)
                    {
                        DDAniListener.JumpToTarget(target, SeesawChangeState);
                    }
                    else
                    {
                        DDAniListener.Jump();
                    }

                    m_Execute = true;
                }

                if (DDAniListener.CompleteJump())
                {
                    m_Execute = false;
                    return TaskStatus.Success;
                }
                else
                {
                    return TaskStatus.Running;
                }
            }
            /* Scene_04 */
            else
            {
                DD_AnimationStateListener04 DDAniListener = SceneController.Get().GetCharacterByID(2).aniStateListener as DD_AnimationStateListener04;

                if (!m_Execute)
                {
                    // target and SeesawChangeState are ignored on this path.
                    DDAniListener.Jump();

                    m_Execute = true;
                }

                if (DDAniListener.CompleteJump())
                {
                    m_Execute = false;
                    return TaskStatus.Success;
                }
                else
                {
                    return TaskStatus.Running;
                }
            }
        }
    }
}
