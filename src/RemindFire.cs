/*
 * Remind plays the default clip of the attached legacy Animation component.
 */
using UnityEngine;

public class RemindFire : MonoBehaviour
{
    private Animation m_Ani;

    void Awake()
    {
        m_Ani = GetComponent<Animation>();
    }

    public void Remind()
    {
        m_Ani.Play();
    }
}
