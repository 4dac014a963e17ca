/*
 * Sets the pick-up flag for the current character on the throw control and then shows that
 * control. This happens only when a throw control exists and the current character holds a tiny
 * object. The task returns Success whether or not anything changed, so it never holds the tree.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Complete Pick Up Item on IOS")]
    public class IOSPickUp : Action
    {
        public override TaskStatus OnUpdate()
        {
            if (UIController.Instance.throwCtrl != null && SceneController.Get().curCharacter.holdTinyObject)
            {
                // Only ABI, DD and Jamie1_0 have a flag here; any other globalID sets no flag, yet
                // the control is still made visible below.
                switch (SceneController.Get().curCharacter.ani.globalID)
                {
                    case (int)CharacterID.ABI:
                        UIController.Instance.throwCtrl.ABIPickUp = true;
                        break;
                    case (int)CharacterID.DD:
                        UIController.Instance.throwCtrl.DDPickUp = true;
                        break;
                    case (int)CharacterID.Jamie1_0:
                        UIController.Instance.throwCtrl.JamiePickUp = true;
                        break;
                }

                UIController.Instance.throwCtrl.Visible(true);
            }
            return TaskStatus.Success;
        }
    }
}
