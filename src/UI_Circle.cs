/*
 * Replays the scale and alpha tweens on this object from their start, whichever exist, then after
 * duration seconds returns the object to the pool named Circle; calling Play again restarts that
 * wait.
 */
using UnityEngine;
using System.Collections;

public class UI_Circle : MonoBehaviour
{
    public float duration = 0.5f;

    public void Play()
    {
        TweenScale ts = GetComponent<TweenScale>();
        TweenAlpha ta = GetComponent<TweenAlpha>();
        if (ts != null)
        {
            ts.ResetToBeginning();
            ts.PlayForward();
        }
        if (ta != null)
        {
            ta.ResetToBeginning();
            ta.PlayForward();
        }
        StopAllCoroutines();
        StartCoroutine(Despawn());
    }

    IEnumerator Despawn()
    {
        yield return new WaitForSeconds(duration);
        PathologicalGames.PoolManager.Pools["Circle"].Despawn(transform);
    }
}
