/*
 * Succeeds when Random.Range(0,1) falls below probability: 0.25 succeeds on roughly one run in
 * four, 0 never succeeds, and any value above 1 always does.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Execute task randomly")]

    public class RandomExecute : Action
    {
        public float probability;

        public override TaskStatus OnUpdate()
        {
            return Random.Range(0.0f, 1.0f) < probability ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
