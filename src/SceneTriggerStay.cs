/*
 * Added by interactive SceneTriggers. While a collider stays inside, the Character on its parent's
 * parent gets this trigger as its overlay, but only if it has none, so a character leaving one
 * trigger is picked up by another it still overlaps.
 */
using UnityEngine;

public class SceneTriggerStay : MonoBehaviour
{
    public SceneTrigger trigger;

    private void OnTriggerStay(Collider other)
    {
        if (other.transform.parent)
        {
            Character ch = other.transform.parent.parent.GetComponent<Character>();
            if (ch != null && ch.curOverlayTrigger == null)
            {
                ch.curOverlayTrigger = trigger;
            }
        }
    }
}
