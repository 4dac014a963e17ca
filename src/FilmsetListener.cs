/*
 * While startShake is set, shakes the main camera and plays the debris sound every 10 seconds.
 * Because m_CurTime starts at 10, the first shake comes on the first frame.
 */
using UnityEngine;
using Spine;

public sealed class FilmsetListener : AnimationStateListener
{
    public bool startShake;

    private float m_CurTime = 10f;

    void Update()
    {
        if (startShake)
        {
            m_CurTime += Time.deltaTime;
            if (m_CurTime > 10f)
            {
                Camera.main.GetComponent<CameraController>().StartShake(1f, 1f);
                AudioController.Play("cave_rock_debris", transform.position);
                m_CurTime = 0f;
            }
        }
    }
}
