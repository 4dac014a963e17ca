/*
 * Passes hintID to the settings control's CompleteHint and succeeds on the same tick.
 */
namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Complete HintID")]
    public class CompleteHint : Action
    {
        public int hintID;

        public override TaskStatus OnUpdate()
        {
            UIController.Instance.settingControl.CompleteHint(hintID);

            return TaskStatus.Success;
        }
    }
}
