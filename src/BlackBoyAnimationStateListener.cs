/*
 * ChangeIdle, BoyTalkToRole and RoleTalkToBoy switch between looping stay, one-shot talk and
 * looping listen.
 */
using Spine;

public sealed class BlackBoyAnimationStateListener : AnimationStateListener
{
    public void ChangeIdle()
    {
        ChangeToState("blackboy_stay", 0, true);
    }

    public void BoyTalkToRole()
    {
        ChangeToState("blackboy_talk", 0, false);
    }

    public void RoleTalkToBoy()
    {
        ChangeToState("blackboy_listen", 0, true);
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        // Complete also fires at the end of each loop of looping clips; only the talk clip reacts
        // here, going back to looping stay on the same track.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "blackboy_talk":
                ChangeToState("blackboy_stay", trackIndex, true);
                break;
        }
    }
}
