/*
 * Plays the animationList entries in turn, one per call, and wraps round to the first entry after
 * the last.
 */
using System.Collections.Generic;

public sealed class NewsstandAnimationStateListener : AnimationStateListener
{
    [SpineAnimation]
    public List<string> animationList;

    private int m_Index;

    public void PlayNextAnimation()
    {
        ForceChangeToState(animationList[m_Index], 0, false);
        m_Index = (m_Index + 1) % animationList.Count;
    }
}
