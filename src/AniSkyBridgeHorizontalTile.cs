/*
 * Plays the tile's PreMove or Move clip on the Animation cached in Awake.
 */
using UnityEngine;

public class AniSkyBridgeHorizontalTile : MonoBehaviour
{
    private Animation m_Ani;

    void Awake()
    {
        m_Ani = GetComponent<Animation>();
    }

    public void PreMove()
    {
        m_Ani.Play("PreMove");
    }

    public void Move()
    {
        m_Ani.Play("Move");
    }
}
