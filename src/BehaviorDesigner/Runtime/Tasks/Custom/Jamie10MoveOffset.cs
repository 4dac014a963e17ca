/*
 * Issues a Jamie_Character10 move by an offset on the first tick, then reports Running until that
 * component's state reads Stop. m_Execute marks the move as issued and is cleared on Success, so a
 * later activation issues a fresh move.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Jamie Move To Position during Time")]
    public class Jamie10MoveOffset : Action
    {
        public Vector3 offset;
        public bool toABI;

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

                // The component is taken from the skeleton animation of the Jamie1_0 ID; if it is
                // missing, no move is issued and the task keeps returning Running, since the Stop
                // check also needs jamie.
                jamie = SceneController.Get().GetSkeletonAnimationByID((int)CharacterID.Jamie1_0).GetComponent<Jamie_Character10>();

                if (jamie)
                {
                    if (toABI)
                    {
                        Character abi = SceneController.Get().GetCharacterByID((int)CharacterID.ABI);
                        // With toABI, the offset is mirrored toward ABI: it is added as given when
                        // ABI is to the right and negated otherwise. For example, offset (2,0,0)
                        // with ABI on the left aims at jamie's x minus 2.
                        jamie.MoveToPoint(jamie.transform.position + offset * (abi.transform.position.x > jamie.transform.position.x ? 1 : -1));
                    }
                    else
                    {
                        jamie.MoveToPoint(jamie.transform.position + offset);
                    }
                }
            }

            if (jamie && jamie.curState == Jamie_Character10.State.Stop)
            {
                m_Execute = false;
                return TaskStatus.Success;
            }

            return TaskStatus.Running;
        }
    }
}
