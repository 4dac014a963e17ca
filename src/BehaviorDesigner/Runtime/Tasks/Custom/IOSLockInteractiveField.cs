/*
 * Sets lockTrigger to Lock on every interactive field from SceneController. It does the same on
 * InteractiveEachOtherField and on the jump controllers of characters 1 and 2 where they exist. It
 * succeeds on the same tick.
 */
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Lock Interactive Trigger on IOS")]

    public class IOSLockInteractiveField : Action
    {
        public bool Lock;

        public override TaskStatus OnUpdate()
        {
            Dictionary<int, InteractiveFieldTest> allFieldDic = SceneController.Get().GetInteractiveFieldDic();

            foreach (InteractiveFieldTest field in allFieldDic.Values)
            {
                field.lockTrigger = Lock;
            }

            if (InteractiveEachOtherField.Get())
            {
                InteractiveEachOtherField.Get().lockTrigger = Lock;
            }

            // Characters or jump controllers that are absent are skipped, so only existing ones
            // are locked or unlocked.
            if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
            {
                SceneController.Get().GetCharacterByID(1).jumpCtrl.lockTrigger = Lock;
            }

            if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
            {
                SceneController.Get().GetCharacterByID(2).jumpCtrl.lockTrigger = Lock;
            }

            return TaskStatus.Success;
        }
    }
}
