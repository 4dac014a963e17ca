/*
 * Combines Tommy's animation flags with a walk that follows a target along x. Update chases the
 * target set by SetTarget, starting beyond 2 units and stopping inside 1 unit. It only does so
 * while no state other than walk or stay is playing and preMoving is off. The completion handler
 * sets the dance, draw and hand-over-key flags and returns him to stay.
 */
using UnityEngine;
using Spine;

public sealed class TommyAnimationStateListener : AnimationStateListener
{
    [HideInInspector]
    public bool cupPlayed;
    [HideInInspector]
    public bool airplanePlayed;
    [HideInInspector]
    public bool gramophonePlayed;
    [HideInInspector]
    public bool drawingBoardPlayed;
    [HideInInspector]
    public bool handOverKey;
    // on his way to the airplane: he does not follow meanwhile
    [HideInInspector]
    public bool preMoving;

    private Transform m_Target;
    private bool m_Walking;

    private const float WalkSpeed = 2f;
    private const float FollowDistance = 2f;
    private const float StopDistance = 1f;

    public void SetTarget(Transform target)
    {
        m_Target = target;
        // Because m_Walking is reset, Tommy walks towards a new target only once it is more than 2
        // units away.
        m_Walking = false;
    }

    public Transform GetTarget()
    {
        return m_Target;
    }

    void Update()
    {
        if (m_Target == null || preMoving)
        {
            return;
        }
        // A non-empty state other than stay or walk, such as dance, pauses following until a
        // completion puts him back to stay.
        if (!string.IsNullOrEmpty(curState) && curState != "stay" && curState != "walk")
        {
            return;
        }
        float dis = m_Target.position.x - transform.position.x;
        if (Mathf.Abs(dis) > FollowDistance)
        {
            m_Walking = true;
        }
        else if (Mathf.Abs(dis) < StopDistance)
        {
            m_Walking = false;
        }
        if (m_Walking)
        {
            transform.position += new Vector3(Mathf.Sign(dis) * WalkSpeed * Time.deltaTime, 0, 0);
            m_Animation.Skeleton.FlipX = dis < 0;
        }
        ChangeToState(m_Walking ? "walk" : "stay", 0, true);
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "dance":
                gramophonePlayed = true;
                ChangeToState("stay", trackIndex, true);
                break;
            case "draw":
                drawingBoardPlayed = true;
                ChangeToState("stay", trackIndex, true);
                break;
            case "handoverkey":
                handOverKey = true;
                ChangeToState("stay", trackIndex, true);
                break;
        }
    }
}
