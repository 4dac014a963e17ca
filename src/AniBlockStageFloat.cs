using UnityEngine;

// a floating block stage of chapter 08's maglev block; it floats by its legacy Animation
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
