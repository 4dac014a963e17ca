/*
 * Moves a Spine-animated robot back and forth between two points and lets it idle, choosing the
 * next animation at random each time one completes. Update moves the transform only while the
 * current state is the walk animation and chat is false, and it flips the skeleton at each end
 * point. HandleComplete decides whether the next cycle is walk or stay, and HandleStart starts or
 * stops the robot's sounds to match.
 */
using System;
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public sealed class Hopefulrobot_AnimationStateListener : AnimationStateListener
{
    public bool chat;
    public Vector3 LeftPoint;
    public Vector3 RightPoint;
    public bool dirction;
    Vector3 velocity;
    SkeletonAnimation m_Ani;

    private void Awake()
    {
        m_Ani = GetComponent<SkeletonAnimation>();
        // The step vector is fixed once here, so moving the points later changes only the clamping
        // and not the path. For example, Left (0,0,0) and Right (10,0,0) give (10,0,0), which at
        // the 0.2 factor is 2 units per second, or 5 seconds per crossing.
        velocity = RightPoint - LeftPoint;
        chat = false;
    }

    private void Update()
    {
        if (!chat && curState == "hopeful_walk")
        {
            // When dirction is true the robot moves back toward LeftPoint. Only x is tested for
            // turning, and the snap sets the whole end point, y and z included.
            transform.position += velocity * Time.deltaTime * 0.2f * (dirction ? -1f : 1f);
            if (transform.position.x > RightPoint.x)
            {
                transform.position = RightPoint;
                dirction = true;
                m_Ani.Skeleton.FlipX = true;
            }
            else if (transform.position.x < LeftPoint.x)
            {
                transform.position = LeftPoint;
                dirction = false;
                m_Ani.Skeleton.FlipX = false;
            }
        }
    }

    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "hopeful_walk":
                if (!chat)
                {
                    // After a walk cycle, there is a 20% chance of another walk and an 80% chance
                    // of switching to stay. Repeating the same state uses ForceChangeToState,
                    // while switching uses ChangeToState.
                    if (UnityEngine.Random.Range(0, 100) < 20)
                    {
                        ForceChangeToState("hopeful_walk", 0, false);
                    }
                    else
                    {
                        ChangeToState("hopeful_stay", 0, false);
                    }
                }
                break;
            case "hopeful_stay":
                if (!chat)
                {
                    // The odds are reversed after a stay cycle: a 20% chance of switching to walk
                    // and an 80% chance of repeating stay.
                    if (UnityEngine.Random.Range(0, 100) < 20)
                    {
                        ChangeToState("hopeful_walk", 0, false);
                    }
                    else
                    {
                        ForceChangeToState("hopeful_stay", 0, false);
                    }
                }
                break;
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "hopeful_walk":
                // The check keeps consecutive walk cycles from starting overlapping copies of the
                // same sound.
                if (!AudioController.IsPlaying("hopefulrobot_jump"))
                {
                    AudioController.Play("hopefulrobot_jump", transform);
                }
                break;
            case "hopeful_stay":
                AudioController.Stop("hopefulrobot_jump");
                break;
            case "hopeful_interact":
            case "hopeful_interact2":
            case "hopeful_interact3":
                AudioController.Play("hopefulrobot_talk", transform);
                break;
        }
    }
}
