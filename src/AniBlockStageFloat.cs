using UnityEngine;

public class AniBlockStageFloat : MonoBehaviour
{
    private Animation m_Ani;

    void Awake()
    {
        m_Ani = GetComponent<Animation>();
    }

    // the stage holds still so that DD can climb it
    public void PauseFloat()
    {
        m_Ani.Stop();
    }
}
