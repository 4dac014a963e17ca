/*
 * Behavior tree action that, for its single condition, checks whether trigger 6315 exists and
 * reports connected object 1 or 2; if so it sets that trigger to false and succeeds, otherwise it
 * fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("whethe fit to condition in Scene06")]
    public class Scene06Condition2 : Action
    {
        public enum Condition
        {
            TriggerDialogElevator,
        }
        public Condition condition;

        public override TaskStatus OnUpdate()
        {
            // Stays false unless a case below matches, which makes the task return Failure.
            bool proceeded = false;
            switch (condition)
            {
                case Condition.TriggerDialogElevator:
                    // Each side checks for null before asking the trigger about a connected
                    // object, so a missing trigger counts as no match instead of throwing.
                    if (((SceneController.Get().GetTriggerByID(6315) != null)
                        && SceneController.Get().GetTriggerByID(6315).GetConnetObjectByID(1))
                        ||
                        ((SceneController.Get().GetTriggerByID(6315) != null)
                        && SceneController.Get().GetTriggerByID(6315).GetConnetObjectByID(2)))
                    {
                        SceneController.Get().SetTriggerByID(6315, false);
                        proceeded = true;
                    }
                    break;
            }
            return proceeded ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
