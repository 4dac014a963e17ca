/*
 * Evaluates the one scene condition chosen by condition and returns Success when it holds and
 * Failure otherwise. Most cases combine an E press this frame with SceneController's interactive
 * check and a trigger that reports the named character as connected. They also require that
 * character to be controllable and grounded. The remaining cases compare horizontal positions or
 * check the language value.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("whethe fit to condition in Scene01")]

    public class Scene00Condition : Action
    {
        public enum Condition
        {
            ABIInteractWithTube,
            DDInteractWithTube,
            ABIDiaglogue9,       // abi and dd合适位置 dialogue教程
            ABIOpenDoor,
            DDOpenDoor,
            ABIInteractWithStove,
            NeedChooseLanguage
        }

        public Condition condition;

        public override TaskStatus OnUpdate()
        {
            // b starts false, so a value that matches no case yields Failure.
            bool b = false;

            switch (condition)
            {
                // The && chain is evaluated left to right and stops at the first false term; the
                // trigger is tested for existence before GetConnetObjectByID is called on it. Both
                // ABIOnTube and DDOnTube are passed to JudgeInteractiveByID.
                case Condition.ABIInteractWithTube:

                    // ABI和DD要在水龙头旁边
                    b = InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(new int[2] { (int)InteractiveType.ABIOnTube, (int)InteractiveType.DDOnTube })
                        && SceneController.Get().GetTriggerByID((int)TriggerID.DogBone) && SceneController.Get().GetTriggerByID((int)TriggerID.DogBone).GetConnetObjectByID((int)CharacterID.ABI)
                        && SceneController.Get().GetCharacterByID((int)CharacterID.ABI).canControl
                        && SceneController.Get().GetCharacterByID((int)CharacterID.ABI).isGrounded;
                    break;

                case Condition.DDInteractWithTube:
                    // This case has the same shape as the ABI case but tests CharacterID.DD; the
                    // interactive IDs here are literal numbers rather than InteractiveType values.
                    b = InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(new int[2] { 4, 5 })
                        && SceneController.Get().GetTriggerByID((int)TriggerID.DogBone) && SceneController.Get().GetTriggerByID((int)TriggerID.DogBone).GetConnetObjectByID((int)CharacterID.DD)
                        && SceneController.Get().GetCharacterByID((int)CharacterID.DD).canControl
                        && SceneController.Get().GetCharacterByID((int)CharacterID.DD).isGrounded;
                    break;

                case Condition.ABIDiaglogue9:
                    // The difference is signed, not absolute: ABI.x − DD.x must be under 6. ABI at
                    // 10 and DD at 5 gives 5 and passes, and ABI anywhere to the left of DD always
                    // passes.
                    b = (SceneController.Get().GetCharacterByID((int)CharacterID.ABI).transform.position.x - SceneController.Get().GetCharacterByID((int)CharacterID.DD).transform.position.x) < 6;
                    break;

                case Condition.ABIOpenDoor:
                    // Both door cases use the same interactive and trigger IDs and differ only in
                    // which character must be connected, controllable and grounded.
                    b = InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(new int[1] { (int)InteractiveType.DDInteractiveDoor })
                        && SceneController.Get().GetTriggerByID((int)TriggerID.DDInteractiveDoor) && SceneController.Get().GetTriggerByID((int)TriggerID.DDInteractiveDoor).GetConnetObjectByID((int)CharacterID.ABI)
                        && SceneController.Get().GetCharacterByID((int)CharacterID.ABI).canControl
                        && SceneController.Get().GetCharacterByID((int)CharacterID.ABI).isGrounded;
                    break;

                case Condition.DDOpenDoor:
                    b = InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(new int[1] { (int)InteractiveType.DDInteractiveDoor })
                        && SceneController.Get().GetTriggerByID((int)TriggerID.DDInteractiveDoor) && SceneController.Get().GetTriggerByID((int)TriggerID.DDInteractiveDoor).GetConnetObjectByID((int)CharacterID.DD)
                        && SceneController.Get().GetCharacterByID((int)CharacterID.DD).canControl
                        && SceneController.Get().GetCharacterByID((int)CharacterID.DD).isGrounded;
                    break;

                case Condition.ABIInteractWithStove:
                    // The stove case follows the same pattern with the ABIOnStove interactive and
                    // trigger IDs and requires ABI.
                    b = InputController.Get().Ebutton && SceneController.Get().JudgeInteractiveByID(new int[1] { (int)InteractiveType.ABIOnStove })
                        && SceneController.Get().GetTriggerByID((int)TriggerID.ABIOnStove) && SceneController.Get().GetTriggerByID((int)TriggerID.ABIOnStove).GetConnetObjectByID((int)CharacterID.ABI)
                        && SceneController.Get().GetCharacterByID((int)CharacterID.ABI).canControl
                        && SceneController.Get().GetCharacterByID((int)CharacterID.ABI).isGrounded;
                    break;

                case Condition.NeedChooseLanguage:
                    // Any value other than -1 passes: a language of 0 gives Success, while -1
                    // gives Failure.
                    b = (SceneController.Get().language != -1);
                    break;
            }

            return b ? TaskStatus.Success : TaskStatus.Failure;
        }
        
    }
}
