/*
 * Wind particle effect: it records each child particle system's base start speed and scales it by
 * the force when wind starts. It sets the scene WindZone's windMain to 5 on start and 0 on stop,
 * and while blowing it oscillates the Dirt_land system's gravity every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class windcomes : windcontrol
{
    protected ParticleSystem windland;
    protected bool blow;
    protected List<float> speedList = new List<float>();
    private float theForce;

    protected override void Start()
    {
        base.Start();
        // Calls stopwind right after subscribing, so the scene begins calm with base speeds in
        // place.
        stopwind();
    }

    protected override void getchilds()
    {
        for (int i = 0, j = transform.childCount; i < j; i++)
        {
            liziList.Add(transform.GetChild(i).GetComponent<ParticleSystem>());
            // speedList[i] pairs with liziList[i]; stopwind restores each base speed from it.
            speedList.Add(transform.GetChild(i).GetComponent<ParticleSystem>().main.startSpeedMultiplier);
        }
    }

    protected override void stopwind()
    {
        WindZone wind = GameObject.Find("WindZone").GetComponent<WindZone>();
        wind.windMain = 0;
        for (int i = 0, j = liziList.Count; i < j; i++)
        {
            liziList[i].Stop();
            liziList[i].startSpeed = speedList[i];
            blow = false;
        }
    }

    protected override void startwind(float force)
    {
        theForce = force;
        WindZone wind = GameObject.Find("WindZone").GetComponent<WindZone>();
        wind.windMain = 5;
        for (int i = 0, j = liziList.Count; i < j; i++)
        {
            liziList[i].Play();
            // Speed scales from the recorded base, so base 4 with force 0.5 gives 2, and stopping
            // restores 4.
            liziList[i].startSpeed = speedList[i] * force;
            if (liziList[i].name == "Dirt_land")
            {
                windland = liziList[i];
            }
            blow = true;
        }
    }

    protected override void blowwind(float force)
    {
        if (blow)
        {
            // windforce = sin(phase) - 0.4 ranges from -1.4 to 0.6, with phase advancing 0.15 per
            // frame rather than per second; with force 1 the gravity modifier swings from -0.7 to
            // 0.3.
            windforce = Mathf.Sin(phase) - 0.4f;
            phase += 0.15f;
            if (windland)
            {
                windland.gravityModifier = windforce /2* force;
            }
        }
    }

    void Update()
    {
        blowwind(theForce);
    }
}
