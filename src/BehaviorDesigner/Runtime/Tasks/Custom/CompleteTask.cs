/*
 * Sets startGame, then records taskID with the complete flag.
 */
namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Complete Task ID")]

    public class CompleteTask : Action
    {
        public int taskID;
        public bool complete = true;

        public override TaskStatus OnUpdate()
        {
            SceneController.Get().startGame = true;

            // A true result from SetTaskComplete maps to Failure and a false result to Success.
            return SceneController.Get().SetTaskComplete(taskID, complete) ? TaskStatus.Failure : TaskStatus.Success;
        }
    }
}
