/*
 * Wraps the Spine SkeletonAnimation on the same object. Hook finds it lazily, registers this
 * object as its stateListener and subscribes four virtual handlers for subclasses, and OnDestroy
 * removes those handlers again. ChangeToState, ForceChangeToState and StopState all go through
 * Hook first, so they work before Start and do nothing while no animation state exists. SetState
 * records the name (track 0 in curState and lastState, other tracks in a dictionary) and then
 * calls SetAnimation.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class AnimationStateListener : MonoBehaviour
{
    [HideInInspector]
    public string curState;
    [HideInInspector]
    public string lastState;
    [HideInInspector]
    public bool changeComplete;

    protected SkeletonAnimation m_Animation;

    /// <summary>
    /// Holds names for tracks other than 0, whose name lives in curState; a missing key reads as
    /// null.
    /// </summary>
    private Dictionary<int, string> m_OtherTrackState = new Dictionary<int, string>();
    private bool m_Hooked;
    private int m_SettingTrack = -1;

    protected virtual void Start()
    {
        Hook();
    }

    protected virtual void OnDestroy()
    {
        if (m_Hooked && m_Animation != null)
        {
            Spine.AnimationState state = m_Animation.state;
            state.Start -= HandleStart;
            state.End -= HandleEnd;
            state.Complete -= HandleComplete;
            state.Event -= HandleEvent;
        }
    }

    /// <summary>
    /// Returns false, and is retried on the next call, while the component or its state is missing.
    /// m_Hooked keeps the handlers from being subscribed twice.
    /// </summary>
    private bool Hook()
    {
        if (m_Hooked)
        {
            return true;
        }
        if (m_Animation == null)
        {
            m_Animation = GetComponent<SkeletonAnimation>();
        }
        if (m_Animation == null || m_Animation.state == null)
        {
            return false;
        }
        m_Animation.stateListener = this;
        Spine.AnimationState state = m_Animation.state;
        state.Start += HandleStart;
        state.End += HandleEnd;
        state.Complete += HandleComplete;
        state.Event += HandleEvent;
        m_Hooked = true;
        return true;
    }

    public SkeletonAnimation GetAnimation()
    {
        Hook();
        return m_Animation;
    }

    protected virtual void HandleStart(Spine.AnimationState state, int trackIndex)
    {
    }

    protected virtual void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
    }

    protected virtual void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
    }

    protected virtual void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
    }

    // does nothing while the track already plays that state
    public void ChangeToState(string stateName, int trackIndex = 0, bool loop = false, bool forceReset = false)
    {
        if (!Hook())
        {
            return;
        }
        TrackEntry current = m_Animation.state.GetCurrent(trackIndex);
        string cached = trackIndex == 0 ? curState : (m_OtherTrackState.ContainsKey(trackIndex) ? m_OtherTrackState[trackIndex] : null);
        // Without forceReset, the cached name decides. With forceReset, the animation actually on
        // the track decides. For example, with curState "walk" while the track plays "jump",
        // ChangeToState("walk") does nothing, but with forceReset it sets walk. An empty track
        // always gets the state.
        bool same = forceReset ? (current != null && current.Animation.Name == stateName) : (current != null && cached == stateName);
        if (!same)
        {
            SetState(stateName, trackIndex, loop);
        }
    }

    public void ForceChangeToState(string stateName, int trackIndex = 0, bool loop = false)
    {
        if (Hook())
        {
            SetState(stateName, trackIndex, loop);
        }
    }

    public void StopState(int trackIndex)
    {
        if (!Hook())
        {
            return;
        }
        m_Animation.state.ClearTrack(trackIndex);
        if (trackIndex == 0)
        {
            // Keeps curState in line with the now empty track, while lastState keeps the stopped
            // name.
            lastState = curState;
            curState = string.Empty;
        }
        else
        {
            m_OtherTrackState.Remove(trackIndex);
        }
    }

    private void SetState(string stateName, int trackIndex, bool loop)
    {
        // a change asked for from HandleEnd while this one replaces the track: the outer change wins
        if (m_SettingTrack == trackIndex)
        {
            return;
        }
        if (trackIndex == 0)
        {
            lastState = curState;
            curState = stateName;
        }
        else
        {
            m_OtherTrackState[trackIndex] = stateName;
        }
        m_SettingTrack = trackIndex;
        // The finally block clears the guard even if SetAnimation throws, so later changes on this
        // track are not blocked.
        try
        {
            m_Animation.state.SetAnimation(trackIndex, stateName, loop);
        }
        finally
        {
            m_SettingTrack = -1;
        }
    }
}
