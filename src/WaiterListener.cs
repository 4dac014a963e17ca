/*
 * Chooses the waiter's idle animations at random by weight: Awake turns Weight into running
 * totals, and each time an animation listed in idleState completes while locked is false, a
 * weighted pick is forced onto the same track.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public sealed class WaiterListener : AnimationStateListener
{
    [SpineAnimation]
    public List<string> idleState;

    public List<int> Weight;
    private List<int> m_Weight;

    [HideInInspector]
    public bool locked;

    void Awake()
    {
        int tempWeight = 0;
        m_Weight = new List<int>();
        for (int i = 0, imax = Weight.Count; i < imax; ++i)
        {
            tempWeight += Weight[i];
            m_Weight.Add(tempWeight);
        }
    }

    public string RandomIdleState()
    {
        // Weights 2, 3, 5 give totals 2, 5, 10; target is then 0 to 9, and a draw of 4 picks
        // idleState[1].
        int target = Random.Range(0, m_Weight[m_Weight.Count - 1]);
        for (int i = 0, imax = m_Weight.Count; i < imax; ++i)
        {
            if (target < m_Weight[i])
            {
                return idleState[i];
            }
        }
        return null;
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        if (!locked && idleState.Contains(state.GetCurrent(trackIndex).animation.Name))
        {
            ForceChangeToState(RandomIdleState(), trackIndex, false);
        }
    }
}
