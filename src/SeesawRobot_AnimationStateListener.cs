/*
 * Drives two seesaw robots' animation flow. Leave events detach a robot from its BoneFollower and
 * place it at a fixed spot. Robot 01 then idles, while robot 02, once its leaving animation
 * completes, is bound again to bone50 of skeleton 13 and clears LiftController.robotPlay, which
 * CanJumpToSeesaw needs. Robot 02's idles repeat with random variation, and talk, landing and
 * footstep sounds are tied to animations and events.
 */
using System;
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;

public sealed class SeesawRobot_AnimationStateListener : AnimationStateListener
{
    protected override void HandleEvent(AnimationState state, int trackIndex, Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "leave_seesawrobot01":
                // The follower is disabled before the move, otherwise it would keep placing the
                // robot on its bone.
                GetComponent<BoneFollower>().enabled = false;
                transform.position = new Vector3(301f, 3.81f, -0.03f);
                transform.rotation = Quaternion.identity;
                break;
            case "leave_seesawrobot02":
                GetComponent<BoneFollower>().enabled = false;
                // The two leave positions differ only in z, which keeps the robots at separate
                // depths.
                transform.position = new Vector3(301f, 3.81f, -0.056f);
                transform.rotation = Quaternion.identity;
                break;
            case "S_seesawrobot01_jumpdown":
                AudioController.Play("seesawrobot_down", transform.position);
                break;
            //走路时踩地
            case "S_seesawrobot01_walk":
                AudioController.Play("seesawrobot_footstep", transform.position);
                break;
        }
    }

    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "seesawrobot01_leaving":
            case "seesawrobot01_stay3":
                ChangeToState("seesawrobot01_stay", trackIndex, true);
                break;
            case "seesawrobot02_leaving":
                ChangeToState("seesawrobot02_stay", trackIndex, false);
                var follower = GetComponent<BoneFollower>();
                //绑定骨骼
                follower.boneName = "bone50";
                follower.SkeletonRenderer = SceneController.Get().GetSkeletonAnimationByID(13);
                //虽然骨骼有旋转的，但是我们希望这个marker是没有旋转的，所以关闭了这个功能。
                follower.followBoneRotation = false;
                //虽然骨骼上有旋转信息，但这个marker是有独特的自定义的坐标的，所以把Z也关闭。
                follower.followZPosition = false;
                //不随着动作翻转
                follower.followFlip = false;
                //设置偏置
                follower.offset = new Vector3(-0.83f, 0.42f, 0f);
                transform.rotation = Quaternion.identity;
                // The follower is enabled only after its bone, renderer and offset are all set.
                follower.enabled = true;
                // Until this runs, CanJumpToSeesaw returns false whatever the lift's position.
                LiftController.Get().robotPlay = false;
                break;
            case "seesawrobot02_stay":
            case "seesawrobot02_stay2":
            case "seesawrobot02_stay3":
                // There is a 30% chance of stay2 after any robot 02 idle, otherwise plain stay.
                // stay3 is handled here but never chosen.
                if (UnityEngine.Random.Range(0f, 1f) < 0.3f)
                {
                    ForceChangeToState("seesawrobot02_stay2", trackIndex, false);
                }
                else
                {
                    ForceChangeToState("seesawrobot02_stay", trackIndex, false);
                }
                break;
        }
    }

    protected override void HandleStart(AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "seesawrobot01_playing2":
            case "seesawrobot01_stay3":
                AudioController.Play("seesawrobot1_talk", transform.position);
                break;
            case "seesawrobot02_playing2":
                AudioController.Play("seesawrobot2_talk", transform.position);
                break;
        }
    }
}
