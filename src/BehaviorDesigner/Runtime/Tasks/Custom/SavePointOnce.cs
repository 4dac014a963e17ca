/*
 * Succeeds only when the game is not in startGame mode and the stored SavePoint equals
 * savePointID. m_Execute is set on both paths, so after the first tick every later tick returns
 * Failure unless Awake clears it.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Execute Once When Start Game at this Point")]

    public class SavePointOnce : Action 
    {
        public int savePointID;
        private bool m_Execute = false;
        public void Awake()
        {
            m_Execute = false;
        }

        public override TaskStatus OnUpdate()
        {
            if (!m_Execute && !SceneController.Get().startGame && PlayerPrefs.HasKey("SavePoint") && PlayerPrefs.GetInt("SavePoint") == savePointID)
            {
                m_Execute = true;
                return TaskStatus.Success;
            }
            // The flag is also set on the failure path, so the save point is tested on the first
            // tick only.
            m_Execute = true;
            return TaskStatus.Failure;
        }
    }
}
