/*
 * Keeps a single shop power flag, open, reachable through a static instance set in Start, so Get
 * returns null until then.
 */
using UnityEngine;

public class ShopElectricController : MonoBehaviour
{
    public bool open;

    private static ShopElectricController m_Instance;

    void Start()
    {
        m_Instance = this;
    }

    public static ShopElectricController Get()
    {
        return m_Instance;
    }

    public void SetOpen(bool enable)
    {
        open = enable;
    }
}
