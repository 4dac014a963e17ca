/*
 * Adds a hint through HintMgr on the first tick. If needWait is set, the task stays Running until
 * HintMgr.CompleteHint returns true; otherwise it succeeds at once. m_Execute keeps the hint from
 * being added again while the task waits and is cleared on Success.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Play Hint By Name")]

    public class PlayHint : Action
    {
        public struct Data
        {
            public int objectID;
            public string hintName;
            public float time;
            public bool needWait;
        }
        public Data hint;

        bool m_Execute;

        public override void OnAwake()
        {
            m_Execute = false;
        }

        public override TaskStatus OnUpdate()
        {
            if (!m_Execute)
            {
                HintMgr.Get().AddHint(hint.objectID, hint.hintName, hint.time);
                m_Execute = true;
            }

            // CompleteHint is called without naming this hint, so the wait ends on whatever that
            // call reports.
            if (!hint.needWait || (hint.needWait && HintMgr.Get().CompleteHint()))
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
