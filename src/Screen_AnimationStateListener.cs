/*
 * Deactivates its GameObject right after base setup so it starts hidden; when "on" completes, it
 * loops "stay".
 */
using UnityEngine;
using Spine;
public sealed class Screen_AnimationStateListener : AnimationStateListener
{
    protected override void Start()
    {
        base.Start();

        // Runs after base.Start, so the base setup still happens before the object is hidden.
        gameObject.SetActive(false);
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "on":
                ChangeToState("stay", trackIndex, true);
                break;
        }
    }
}
