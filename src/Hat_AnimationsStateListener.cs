/*
 * Handles a hat skeleton. When "puton" finishes, a BoneFollower attaches the hat to bone "bonehat"
 * of skeleton 1 and fixes z at -1.26. onABI is marked, "stay2" loops, and a sound plays. Starting
 * "shake_righttoleft" plays the pickup sound.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
public sealed class Hat_AnimationsStateListener : AnimationStateListener {
    public bool onABI;
    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount) {
        base.HandleComplete(state, trackIndex, loopCount);
        switch(state.GetCurrent(trackIndex).animation.Name) {
            case "puton":
                BoneFollower temp = gameObject.AddComponent<BoneFollower>();
                temp.boneName = "bonehat";
                temp.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(1);
                temp.followBoneRotation = true;
                // Z following is off, so the hat keeps the fixed z set just below.
                temp.followZPosition = false;
                temp.followFlip = true;
                transform.position = new Vector3(transform.position.x, transform.position.y, -1.26f);
                onABI = true;
                ChangeToState("stay2", trackIndex, true);
                // Whether the turtle on skeleton 22 may fly away depends on character 2 holding an
                // object at the moment the hat is put on.
                if(SceneController.Get().GetCharacterByID(2).holdTinyObject)
                    SceneController.Get().GetSkeletonAnimationByID(22).GetComponent<Turtle_AnimationStateListener>().canFlyAway = true;
                AudioController.Play("abi_putdown_hat_1", transform.position);
                break;
        }
    }
    protected override void HandleStart(AnimationState state, int trackIndex) {
        base.HandleStart(state, trackIndex);
        switch(state.GetCurrent(trackIndex).animation.Name) {
            case "shake_righttoleft":
                AudioController.Play("abi_pickup_hat", transform.position);
                break;
        }
    }
}
