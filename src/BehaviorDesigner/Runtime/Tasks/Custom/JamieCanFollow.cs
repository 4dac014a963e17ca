/*
 * Sets canFollow on the Jamie1_0 character, caching the lookup once it yields a Jamie_Character10,
 * and returns Failure while it does not.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Lock Control By objectID")]

    public class JamieCanFollow : Action
    {
        public bool canFollow;
        Jamie_Character10 m_Jamie = null;

        public override TaskStatus OnUpdate()
        {
            if (m_Jamie == null)
            {
                // The as cast yields null when the result is not a Jamie_Character10, so the
                // lookup is retried on the next run instead of being cached.
                m_Jamie = SceneController.Get().GetCharacterByID((int)CharacterID.Jamie1_0) as Jamie_Character10;
            }

            if (m_Jamie == null)
            {
                return TaskStatus.Failure;
            }

            m_Jamie.canFollow = canFollow;

            return TaskStatus.Success;
        }
    }
}
