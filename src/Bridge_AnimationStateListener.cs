/*
 * Hands the gear over when the bridge starts running and clears the obstacle when it ends.
 */
using UnityEngine;

public sealed class Bridge_AnimationStateListener : AnimationStateListener
    {
    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch(state.GetCurrent(trackIndex).animation.Name)
        {
            case "run":
                // Destroys the Gear(Clone) child of character 1's tinyObject and marks it as no
                // longer held; this assumes character 1 is an ABI_Character02 carrying that child.
                ABI_Character02 abiCharacter = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                var gear = abiCharacter.tinyObject.Find("Gear(Clone)");
                Destroy(gear.gameObject);
                abiCharacter.holdTinyObject = false;
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch(state.GetCurrent(trackIndex).animation.Name)
        {
            case "run_empty":
                ChangeToState("stay", trackIndex, false);
                break;
            case "run":
                // Deactivates the BridgeObstacle object once the run clip completes.
                GameObject.Find("BridgeObstacle").SetActive(false);
                break;
        }
    }
}
