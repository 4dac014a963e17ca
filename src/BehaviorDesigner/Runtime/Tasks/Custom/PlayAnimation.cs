/*
 * Starts every listed spine animation on the first tick, then polls each tick until every entry
 * with waitComplete reports done through SceneController.CompleteAnimation. m_Execute keeps the
 * animations from restarting while the task waits and is cleared on Success.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Plays spine animation.")]

    public class PlayAnimation : Action
    {
        /// <summary>
        /// timeScale is an int, and zero stands for the default of 1; the negation of
        /// dontChangeIfPlaying is what goes to PlayAnimation.
        /// </summary>
        public struct AnimationData
        {
            public int objectID;
            public string animationName;
            public bool loop;
            public bool waitComplete;
            public bool dontChangeIfPlaying;
            public int trackIndex;
            public int timeScale;
        }
        /// <summary>
        /// m_Complete is recomputed from scratch on every tick, so it carries nothing between
        /// ticks.
        /// </summary>
        private bool m_Complete;
        private bool m_Execute;
        public System.Collections.Generic.List<AnimationData> animationDataList;

        public override void OnAwake()
        {
            m_Execute = false;
        }

        public override TaskStatus OnUpdate()
        {
            if (!m_Execute)
            {
                for (int i = 0, count = animationDataList.Count; i < count; ++i)
                {
                    AnimationData data = animationDataList[i];
                    // An unset timeScale of 0 is replaced with 1f, while any other value is passed
                    // as is; 2, for example, is passed as 2f.
                    if (data.timeScale != 0)
                    {
                        SceneController.Get().PlayAnimation(data.objectID, data.animationName, data.loop, !data.dontChangeIfPlaying, data.timeScale, data.trackIndex);
                    }
                    else
                    {
                        SceneController.Get().PlayAnimation(data.objectID, data.animationName, data.loop, !data.dontChangeIfPlaying, 1f, data.trackIndex);
                    }
                }
                m_Execute = true;
            }
            
            m_Complete = true;
            // The loop stops at the first unfinished waitComplete entry; entries without
            // waitComplete never hold the task, so a list with none of them succeeds on the first
            // tick.
            for (int i = 0, count = animationDataList.Count; i < count; ++i)
            {
                AnimationData data = animationDataList[i];
                if (data.waitComplete)
                {
                    if (SceneController.Get().CompleteAnimation(data.objectID, data.animationName) == false)
                    {
                        m_Complete = false;
                        break;
                    }
                }
            }

            if (m_Complete == true)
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
