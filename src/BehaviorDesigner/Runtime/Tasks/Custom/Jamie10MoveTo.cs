/*
 * Moves the Jamie_Character10 component to the world position of a named scene object and waits in
 * Running until its state is Stop, then optionally forces the skeleton's horizontal flip. The
 * first tick issues the move; m_Execute is cleared on arrival so the task can run again.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Jamie Move To Position during Time")]
    public class Jamie10MoveTo : Action
    {
        public string positionName;
        public bool checkFinalFlip;
        public bool finalFlip;

        private Jamie_Character10 jamie = null;
        private bool m_Execute = false;

        public override void OnAwake()
        {
            m_Execute = false;
        }

        public override TaskStatus OnUpdate()
        {
            if (!m_Execute)
            {
                m_Execute = true;

                jamie = SceneController.Get().GetSkeletonAnimationByID((int)CharacterID.Jamie1_0).GetComponent<Jamie_Character10>();

                // GameObject.Find runs only when a move is issued and returns only active objects,
                // so the named point must be active in the scene at that moment.
                GameObject point = GameObject.Find(positionName);

                if (jamie)
                {
                    jamie.MoveToPoint(point.transform.position);
                }

            }

            if (jamie && jamie.curState == Jamie_Character10.State.Stop)
            {
                m_Execute = false;

                // The flip is applied only after arrival, so it overrides whatever facing the move
                // left behind.
                if (checkFinalFlip)
                {
                    jamie.ani.skeleton.flipX = finalFlip;
                }

                return TaskStatus.Success;
            }

            return TaskStatus.Running;
        }
    }
}
