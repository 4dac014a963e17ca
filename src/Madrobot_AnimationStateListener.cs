/*
 * Switches a robot between standing and walking on a two-second timer, and during walk slides it
 * horizontally between two borders. NextAnimation forces stay or walk at random on each tick,
 * Update moves the transform only while the state is walk and chat is false, and interact
 * animations return to a looping stay. HandleStart and HandleEnd start and stop the walking sound
 * together with the walk animation.
 */
using System;
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public sealed class Madrobot_AnimationStateListener : AnimationStateListener
{
    public float speed;
    public float leftBorder;
    public float rightBorder;
    public bool chat;
    SkeletonAnimation m_Ani;

    private void Awake()
    {
        m_Ani = GetComponent<SkeletonAnimation>();
    }

    void OnEnable()
    {
        // The first tick runs at once and then repeats every 2 seconds. OnDisable cancels it, so
        // re-enabling does not stack repeats.
        InvokeRepeating("NextAnimation", 0f, 2f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    private void Update()
    {
        if (!chat && curState == "mad_walk")
        {
            transform.position += new Vector3(speed, 0f, 0f) * Time.deltaTime;
            // The sign of speed sets the facing each frame, so a reversal is reflected in the next
            // frame.
            m_Ani.Skeleton.FlipX = speed < 0;
            if (transform.position.x < leftBorder)
            {
                // Clamping resets y and z to fixed constants as well as x, and negating speed
                // sends the robot back inward.
                transform.position = new Vector3(leftBorder, 93.24f, -0.03f);
                speed = -speed;
            }
            else if (transform.position.x > rightBorder)
            {
                transform.position = new Vector3(rightBorder, 93.24f, -0.03f);
                speed = -speed;
            }
        }
    }

    private void NextAnimation()
    {
        if (!chat)
        {
            int i = UnityEngine.Random.Range(0, 100);
            // Each tick gives a 70% chance of stay and a 30% chance of walk, forced even when that
            // state is already playing.
            if (i < 70)
            {
                ForceChangeToState("mad_stay", 0, true);
            }
            else
            {
                ForceChangeToState("mad_walk", 0, true);
            }
        }
    }

    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "mad_interact":
            case "mad_interact2":
            case "mad_interact3":
                ChangeToState("mad_stay", trackIndex, true);
                break;
        }
    }


    protected override void HandleStart(AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "mad_interact":
            case "mad_interact2":
            case "mad_interact3":
                AudioController.Play("madrobot_move01", transform.position);
                break;
            case "mad_walk":
                AudioController.Play("madrobot_walk", transform);
                break;
        }
    }

    protected override void HandleEnd(AnimationState state, int trackIndex)
    {
        base.HandleEnd(state, trackIndex);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "mad_walk":
                // This stops the walk sound started in HandleStart so it does not outlast the walk
                // animation.
                AudioController.Stop("madrobot_walk");
                break;
        }
    }
}
