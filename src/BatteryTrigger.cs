using UnityEngine;

// the battery's switch plate in the factory of chapter 10: on while a character stands on it; once locked it stays as it is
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
            state = m_Count > 0 ? BatteryState.On : BatteryState.Off;
        }
    }
}
