using UnityEngine;

// the reminder at chapter 09's bonfire, played by its legacy Animation when a robot comes by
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
