/*
 * Loops garbagegirl_stay until its completed-loop count reaches m_IdleLoopCount, then switches to
 * looping garbagegirl_work.
 */
using Spine;

public sealed class GarbageGirlListener : AnimationStateListener
{
    private int m_IdleLoopCount;

    // restart: begin the idle again now rather than go on with the one playing
    public void SetIdleLoopCount(int count, bool restart)
    {
        // With restart, the stay begins anew and its loop count restarts. Without it, a stay
        // already playing continues, and the loops it has done count toward the new limit.
        m_IdleLoopCount = count;
        if (restart)
        {
            ForceChangeToState("garbagegirl_stay", 0, true);
        }
        else
        {
            ChangeToState("garbagegirl_stay", 0, true);
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        // For example, with a count of 2, work starts at the second completion of stay.
        if (state.GetCurrent(trackIndex).animation.Name == "garbagegirl_stay" && loopCount >= m_IdleLoopCount)
        {
            ChangeToState("garbagegirl_work", trackIndex, true);
        }
    }
}
