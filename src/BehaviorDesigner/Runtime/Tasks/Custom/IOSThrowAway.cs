/*
 * Clears the current character's pick-up flag on the throw control and removes the control,
 * returning Success in one tick. Unlike the pick-up task, it does not check whether the character
 * holds anything.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Complete Throw Item on IOS")]
    public class IOSThrowAway : Action
    {
        public override TaskStatus OnUpdate()
        {
            if (UIController.Instance.throwCtrl != null)
            {
                // For a globalID other than ABI, DD or Jamie1_0, no flag is cleared but Remove
                // still runs.
                switch (SceneController.Get().curCharacter.ani.globalID)
                {
                    case (int)CharacterID.ABI:
                        UIController.Instance.throwCtrl.ABIPickUp = false;
                        break;
                    case (int)CharacterID.DD:
                        UIController.Instance.throwCtrl.DDPickUp = false;
                        break;
                    case (int)CharacterID.Jamie1_0:
                        UIController.Instance.throwCtrl.JamiePickUp = false;
                        break;
                }

                UIController.Instance.throwCtrl.Remove();
            }
            return TaskStatus.Success;
        }
    }
}
