/*
 * Hands a move request to the JamieFollowController on the Jamie1_0 skeleton, aiming at a named
 * scene object, and passes the flip, follow, speed and forcing options straight through. Whether
 * the task waits depends on two flags. With dontNeedWait, or without useSpeed, it finishes in the
 * same tick. With useSpeed, it stays Running until the controller's CompleteMove returns true.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Jamie Move To Position during Time")]
    public class JamieMoveToPosition : Action
    {
        public string positionName;
        public bool checkFinalFlip;
        public bool finalFlip;
        public bool followWhenComplete = true;
        public float speedMult = 1.0f;
        public bool useSpeed;
        public bool dontNeedWait;
        public bool forceJamiePos;
        public bool forceFollow;

        /// <summary>
        /// Marks that the move was issued; every Success path clears it, so the next activation
        /// issues a new move.
        /// </summary>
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

                SkeletonAnimation curSkeleton = SceneController.Get().GetSkeletonAnimationByID((int)CharacterID.Jamie1_0);
                if (curSkeleton)
                {
                    GameObject point = GameObject.Find(positionName);
                    // If no object has that name, no move is issued, yet the waiting logic below
                    // still runs.
                    if (point)
                    {
                        JamieFollowController jamie = curSkeleton.GetComponent<JamieFollowController>();
                        jamie.MoveToPosition(point.transform.position, useSpeed, checkFinalFlip, finalFlip, followWhenComplete, speedMult, forceJamiePos, forceFollow);
                    }
                }
            }

            // dontNeedWait takes precedence over useSpeed, so the task succeeds at once even while
            // a speed-based move is under way.
            if (dontNeedWait)
            {
                m_Execute = false;
                return TaskStatus.Success;
            }

            if (useSpeed)
            {
                // The controller is looked up again on every tick rather than kept from the
                // issuing tick.
                if (SceneController.Get().GetSkeletonAnimationByID((int)CharacterID.Jamie1_0).GetComponent<JamieFollowController>().CompleteMove())
                {
                    m_Execute = false;

                    return TaskStatus.Success;
                }
                else
                {
                    return TaskStatus.Running;
                }
            }

            // Without useSpeed, the move is treated as complete on the tick it was issued.
            m_Execute = false;
            return TaskStatus.Success;
        }
    }
}
