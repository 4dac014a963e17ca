/*
 * Calls InitDialogue when a DialogueMgr instance is available and succeeds in the same tick
 * whether or not one was.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Preload object to optimize")]

    public class Optimize : Action
    {
        public override TaskStatus OnUpdate()
        {
            if (DialogueMgr.Get())
            {
                DialogueMgr.Get().InitDialogue();
            }
            return TaskStatus.Success;
        }
    }
}
