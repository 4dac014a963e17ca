/*
 * Sets the local z of ChangeZIndexItem objects inside the trigger, using the triggerList entry
 * that matches the item's id: toZ while the item stays, and fromZ on exit when that entry asks to
 * restore. Items with no matching entry are left alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeZIndexTrigger : MonoBehaviour
{

    public List<TriggerItem> triggerList = new List<TriggerItem>();
    /// <summary>
    /// Serializable so the list can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public struct TriggerItem
    {
        public int id;
        public float fromZ;
        public float toZ;
        public bool ifRestoreOnExit;
    }

    /// <summary>
    /// Returns the first entry with the id, so later duplicates are ignored. It returns null when
    /// none match, which the nullable return keeps apart from a default entry.
    /// </summary>
    TriggerItem? GetTriggerById(int id)
    {
        foreach (var trigger in triggerList)
        {
            if (id == trigger.id)
            {
                return trigger;
            }
        }
        return null;
    }

    void OnTriggerStay(Collider other)
    {
        var item = other.GetComponent<ChangeZIndexItem>();
        if (item)
        {
            var trigger = GetTriggerById(item.id);
            if (trigger != null)
            {
                // Applied on every stay callback, so the z is reapplied for as long as the item
                // remains inside.
                item.ChangeToZ(trigger.Value.toZ);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        var item = other.GetComponent<ChangeZIndexItem>();
        if (item)
        {
            var trigger = GetTriggerById(item.id);
            if (trigger != null)
            {
                if (trigger.Value.ifRestoreOnExit)
                {
                    item.ChangeToZ(trigger.Value.fromZ);
                }
            }
        }
    }

}
