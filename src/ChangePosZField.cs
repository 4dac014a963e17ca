/*
 * Sets the local z of ChangePosZTrigger objects that list this field's id: toZ while they stay
 * inside and their exclude condition passes, and fromZ while it fails.
 */
using UnityEngine;

public class ChangePosZField : MonoBehaviour
{
    public int id;
    void OnTriggerStay(Collider other)
    {
        var trigger = other.GetComponent<ChangePosZTrigger>();
        if (trigger && trigger.CheckId(id))
        {
            if (trigger.CheckExcludeStayCondition())
            {
                trigger.ChangeToZ();
            }
            else
            {
                trigger.ChangeFromZ();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        var trigger = other.GetComponent<ChangePosZTrigger>();
        // On leaving, fromZ is restored only when the object asks for it; otherwise its last z
        // stays.
        if (trigger && trigger.CheckId(id) && trigger.ifRestoreOnExit)
        {
            trigger.ChangeFromZ();
        }
    }
}
