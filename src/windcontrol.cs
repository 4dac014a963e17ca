/*
 * Base component for wind reactions: Start gathers children through getchilds and subscribes
 * startwind and stopwind to WindMgr's delegates, and OnDestroy removes them. Subclasses override
 * the empty hooks; blowwind runs only where a subclass calls it.
 */
using UnityEngine;
using System.Collections.Generic;

public class windcontrol : MonoBehaviour {
    protected float windforce;
    protected float phase;
    protected List<ParticleSystem> liziList = new List<ParticleSystem>();
    protected List<float> timeList = new List<float>();

    protected virtual void stopwind()
    {

    }

    protected virtual void startwind(float force)
    {
        
    }

    protected virtual void getchilds()
    {
        
    }

    protected virtual void blowwind(float force)
    {

    }

    protected virtual void Start()
    {
        getchilds();
        WindMgr.Get().StartWind += startwind;
        WindMgr.Get().StopWind += stopwind;
    }

    void OnDestroy()
    {
        WindMgr.Get().StartWind -= startwind;
        WindMgr.Get().StopWind -= stopwind;
    }
}
