/*
 * Checks whether character 1 (held as abi) and character 2 (held as dd) are lined up with each
 * other. Trigger 2 must report object 1 as connected, both must be at nearly the same height, and
 * neither may be rotated by more than a degree. On success, the current character's curInteractive
 * points at the other one and both get dontChangeState set.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("ABI Interactive With DD or DD InterActive With ABI")]

    public class InterActiveEachOther : Action
    {
        private bool m_Execute = false;

        public override TaskStatus OnUpdate()
        {
            if (SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1))
            {
                Character abi = SceneController.Get().GetCharacterByID(1);
                Character dd = SceneController.Get().GetCharacterByID(2);

                float angleABI = abi.transform.rotation.eulerAngles.z;
                float angleDD = dd.transform.rotation.eulerAngles.z;

                // Euler z comes back in the 0..360 range, so values above 180 are shifted into
                // -180..180; for example, 359 becomes -1, which then passes the one-degree test
                // below.
                if (angleABI > 180)
                {
                    angleABI -= 360;
                }

                if (angleDD > 180)
                {
                    angleDD -= 360;
                }

                // The heights must be within 0.1 units and each z angle within ±1 degree; a y gap
                // of 0.15, for instance, fails.
                if (Mathf.Abs(abi.transform.position.y - dd.transform.position.y) > 0.1f ||
                    Mathf.Abs(angleABI) > 1 || Mathf.Abs(angleDD) > 1)
                {
                    return TaskStatus.Failure;
                }

                // Only the current character gets curInteractive; any current character other than
                // abi sends control to the else branch, which sets dd's field.
                if (SceneController.Get().curCharacter == abi)
                {
                    abi.curInteractive = dd.gameObject;
                }
                else
                {
                    dd.curInteractive = abi.gameObject;
                }

                abi.dontChangeState = true;
                dd.dontChangeState = true;

                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }

}
