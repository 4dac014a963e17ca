/*
 * Passes enable to IOSMoveController.CanMove and succeeds on the same tick.
 */
namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("CanMove on IOS")]

    public class IOSCanMove : Action
    {
        public bool enable;

        public override TaskStatus OnUpdate()
        {
            IOSMoveController.Get().CanMove(enable);

            return TaskStatus.Success;
        }
    }
}
