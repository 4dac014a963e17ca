/*
 * Reads this tick's input from InputController for the one key or direction chosen in condition.
 * It maps that input to Success when it is active and Failure otherwise, so a branch of the tree
 * can be gated on player input.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Test which button press")]

    public class InputTest : Action
    {
        /// <summary>
        /// Up and Down test the sign of the vertical value, Space maps to the jump flag, and the
        /// letter entries map to their button flags.
        /// </summary>
        public enum Condition
        {
            Up,
            Down,
            E,
            Q,
            Space,
            C
        }

        public Condition condition;

        public override TaskStatus OnUpdate()
        {
            bool b = false;

            switch (condition)
            {
                case Condition.Up:
                    // Any positive y counts, with no threshold: 0.2 gives Success, while 0 gives
                    // Failure for both Up and Down.
                    b = InputController.Get().y > 0;
                    break;

                case Condition.Down:
                    b = InputController.Get().y < 0;
                    break;

                case Condition.E:
                    b = InputController.Get().Ebutton;
                    break;

                case Condition.Q:
                    b = InputController.Get().Qbutton;
                    break;

                case Condition.Space:
                    b = InputController.Get().jump;
                    break;

                case Condition.C:
                    b = InputController.Get().Cbutton;
                    break;
            }

            return b ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
