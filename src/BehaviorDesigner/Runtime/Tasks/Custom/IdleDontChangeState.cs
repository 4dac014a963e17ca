/*
 * Copies dontChange onto the idleDontChangeState field of the character looked up by characterID
 * and succeeds immediately; the value remains on the character after the task ends.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("If Idle State Dont Change State")]

    public class IdleDontChangeState : Action
    {
        public int characterID;
        public bool dontChange;

        public override TaskStatus OnUpdate()
        {
            SceneController.Get().GetCharacterByID(characterID).idleDontChangeState = dontChange;
            return TaskStatus.Success;
        }
    }
}
