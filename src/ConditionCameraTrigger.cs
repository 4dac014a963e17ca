/*
 * Camera trigger that runs its base behaviour only when the input at the moment of entry points
 * the configured way: up or down on y, left or right on x. Entering without matching input does
 * nothing, and later input while inside does not fire it.
 */
using UnityEngine;

public class ConditionCameraTrigger : CameraTrigger {

    public enum CameraTriggerCondition
    {
        ClimbUp,
        ClimbDown,
        Left,
        Right,
    }

    public CameraTriggerCondition condition;

    private bool checkCondition()
    {
        switch (condition)
        {
            case CameraTriggerCondition.ClimbUp:
                return InputController.Get().y > 0;
            case CameraTriggerCondition.ClimbDown:
                return InputController.Get().y < 0;
            case CameraTriggerCondition.Left:
                return InputController.Get().x < 0;
            case CameraTriggerCondition.Right:
                return InputController.Get().x > 0;
            default:
                return false;
        }
    }

    public override void OnTriggerEnter(Collider other)
    {
        if (checkCondition())
            base.OnTriggerEnter(other);
    }
}
