/*
 * Keeps the instance that last ran Start as a static singleton and spawns introPrefab from the
 * named PoolManager pool, passing the id to its UI_ThirdTouchController. Get returns null before
 * any Start has run.
 */
using UnityEngine;
using PathologicalGames;

public class ThirdTouchMgr : MonoBehaviour
{
    static ThirdTouchMgr m_Instance;
    SpawnPool m_Pool;
    public string poolName = "ThirdTouch";
    public Transform introPrefab;

    void Start()
    {
        m_Instance = this;
        m_Pool = PoolManager.Pools[poolName];
    }

    public static ThirdTouchMgr Get()
    {
        return m_Instance;
    }

    public void AddIntro(int id)
    {
        Transform trans = m_Pool.Spawn(introPrefab);
        trans.localPosition = Vector3.zero;
        trans.GetComponent<UI_ThirdTouchController>().SetData(id);
    }
}
