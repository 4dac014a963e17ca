/*
 * Marks hints complete on every interactive field from SceneController. It also marks the one on
 * InteractiveEachOtherField and those on the jump controllers of characters 1 and 2, each only if
 * it exists, and succeeds on the same tick.
 */
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Complete Interactive on IOS")]

    public class IOSInteractiveComplete : Action
    {
        public override TaskStatus OnUpdate()
        {
            Dictionary<int, InteractiveFieldTest> allFieldDic = SceneController.Get().GetInteractiveFieldDic();

            foreach (InteractiveFieldTest field in allFieldDic.Values)
            {
                field.CompleteHint();
            }

            if (InteractiveEachOtherField.Get())
            {
                InteractiveEachOtherField.Get().CompleteHint();
            }

            // Each character is checked for presence and for a jumpCtrl before its hint is
            // completed with its own ID.
            if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
            {
                SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
            }

            if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
            {
                SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
            }

            return TaskStatus.Success;
        }
    }
}
