/*
 * Reacts to wind in reverse: it collects the child particle systems, then stops and hides them
 * when wind starts and reactivates and plays them when wind stops, so they are visible only while
 * calm.
 */
using UnityEngine;

public sealed class nowind : windcontrol
{
    protected override void getchilds()
    {
        for (int i = 0, j = transform.childCount; i < j; i++)
        {
            liziList.Add(transform.GetChild(i).GetComponent<ParticleSystem>());
        }
    }

    protected override void stopwind()
    {
        for (int i = 0, j = liziList.Count; i < j; i++)
        {
            liziList[i].gameObject.SetActive(true);
            liziList[i].Play();
        }
    }

    protected override void startwind(float force)
    {
        for (int i = 0, j = liziList.Count; i < j; i++)
        {
            liziList[i].Stop();
            liziList[i].gameObject.SetActive(false);
        }
    }
}
