/*
 * Plays the named clip on the main camera's Animation component and succeeds immediately, without
 * waiting for the clip to end.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Play Camera AnimationClip")]
    public class PlayCameraAnimation : Action
    {
        public string animationName;

        public override TaskStatus OnUpdate()
        {
            Camera.main.GetComponent<Animation>().Play(animationName);
            return TaskStatus.Success;
        }
    }
}
