/*
 * Moves the little girl between listening, talking, idling and playing the console. The one-shot
 * talk falls back to the idle loop, and the idle loop hands over to the console after the count
 * set by SetIdleLoopCount.
 */
using Spine;

public sealed class LittleGirlConsoleAnimationStateListener : AnimationStateListener
{
    private int m_IdleLoopCount;

    public void RoleTalkToGirl()
    {
        ChangeToState("littlegirl_listen", 0, true);
    }

    public void GirlTalkToRole()
    {
        ChangeToState("littlegirl_talk", 0, false);
    }

    // she looks up from the console for this many idle loops, then plays on
    public void SetIdleLoopCount(int count)
    {
        m_IdleLoopCount = count;
        ChangeToState("littlegirl_stay", 0, true);
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "littlegirl_talk":
                ChangeToState("littlegirl_stay", trackIndex, true);
                break;
            case "littlegirl_stay":
                // With a count of 3, the console animation is requested at the first stay
                // completion whose loopCount is 3 or more.
                if (loopCount >= m_IdleLoopCount)
                {
                    ChangeToState("littlegirl_playconsole", trackIndex, true);
                }
                break;
        }
    }
}
