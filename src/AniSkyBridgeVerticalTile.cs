using UnityEngine;

// a tile of chapter 08's sky bridge, moved by its legacy Animation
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
