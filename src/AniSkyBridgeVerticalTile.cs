/*
 * Plays the tile's PreFall or Fall clip on the Animation cached in Awake.
 */
using UnityEngine;

public class AniSkyBridgeVerticalTile : MonoBehaviour
{
    private Animation m_Ani;

    void Awake()
    {
        m_Ani = GetComponent<Animation>();
    }

    public void PreFall()
    {
        m_Ani.Play("PreFall");
    }

    public void Fall()
    {
        m_Ani.Play("Fall");
    }
}
