using System.Collections.Generic;

// the newsstand of chapter 08: each interaction shows its next animation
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
