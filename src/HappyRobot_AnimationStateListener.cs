/*
 * Moves a robot in a straight line to destination once its stand-up animation finishes, then sits
 * it down. Awake fixes the per-second step from the start position and moveTime. Update then
 * spends moveTime as a countdown while move is set.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public sealed class HappyRobot_AnimationStateListener : AnimationStateListener
{
    public bool canMove;
    public float moveTime = 1f;
    public bool move;
    public Vector3 destination;
    
    private Vector3 m_Speed;

    private void Awake()
    {
        canMove = false;
        move = false;
        // For example, start x 10, destination x 4 and moveTime 2 give an m_Speed.x of 3. That
        // amount is subtracted per second, so x reaches 4 after 2 seconds.
        m_Speed = (transform.position - destination) / moveTime;
    }

    private void Update()
    {
        if (move)
        {
            // moveTime is used up here, so once it reaches zero, a later move snaps straight to
            // destination.
            if(moveTime > 0){
                transform.position -= m_Speed * Time.deltaTime;
                moveTime -= Time.deltaTime;
            }
            else{
                // Snapping onto destination removes any overshoot left by the last frame's step.
                transform.position = destination;
                ChangeToState("Happyrobot_sit", 0, false);
                AudioController.Stop("boxrobot_walk");
                move = false;
            }
        }
    }

    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "Happyrobot_standup":
                // Setting move here means the travel starts only after the stand-up animation has
                // fully played.
                move = true;
                ChangeToState("Happyrobot_walk", trackIndex, true);
                AudioController.Play("boxrobot_walk", transform);
                break;
        }
    }

    protected override void HandleStart(AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "Happyrobot_standup":
                AudioController.Play("boxrobot_start", transform.position);
                break;
        }
    }
}
