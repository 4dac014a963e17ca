/*
 * Counts colliders named "Collider" under a Character inside the trigger. The state is On while at
 * least one is inside, and locked freezes it.
 */
using UnityEngine;

public class BatteryTrigger : MonoBehaviour
{
    public enum BatteryState
    {
        Off,
        On
    }

    public BatteryState state;
    public bool locked;

    private int m_Count;

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Collider" && other.GetComponentInParent<Character>())
        {
            m_Count++;
            Refresh();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Collider" && other.GetComponentInParent<Character>())
        {
            m_Count--;
            Refresh();
        }
    }

    void Refresh()
    {
        if (!locked)
        {
            // While locked, the count keeps changing but the state does not. The first enter or
            // exit after unlocking applies the current count, so two inside gives On.
            state = m_Count > 0 ? BatteryState.On : BatteryState.Off;
        }
    }
}
