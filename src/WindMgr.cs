/*
 * Lazily created singleton holding two delegates. Each windcontrol subscribes in Start and
 * unsubscribes in OnDestroy, and DoStartWind and DoStopWind broadcast a force or a stop, doing
 * nothing when nobody is subscribed.
 */
using UnityEngine;

public class WindMgr
{
    public delegate void OnStartWind(float force);
    public delegate void OnStopwind();
    public OnStartWind StartWind;
    public OnStopwind StopWind;

    private static WindMgr m_Instance;

    public static WindMgr Get()
    {
        if (m_Instance == null)
            m_Instance = new WindMgr();

        return m_Instance;
    }

    public static void DoStartWind(float force)
    {
        if (WindMgr.Get().StartWind != null)
        {
            Get().StartWind.Invoke(force);
        }
    }

    public static void DoStopWind()
    {
        if (WindMgr.Get().StopWind != null)
        {
            Get().StopWind.Invoke();
        }
    }
}
