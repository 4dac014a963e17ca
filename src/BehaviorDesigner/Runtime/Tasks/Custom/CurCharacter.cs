/*
 * Succeeds when the current character's animation globalID is 1 and fails for any other ID.
 */
namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Return true if curCharacter is ABI, false is DD")]
    public class CurCharacter : Action
    {
        public override TaskStatus OnUpdate()
        {
            return SceneController.Get().curCharacter.ani.globalID == 1 ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
