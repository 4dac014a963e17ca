/*
 * Drives Jamie as a flying Character in one of three modes chosen by Update. A scripted flight to
 * a point (State.Move) comes first and overrides everything. Otherwise the player steers when
 * Jamie is current and controllable, or Jamie smoothly follows the current character through the
 * jamieTarget marker. Every mode reports motion through ChangeFlyState. MoveToPoint starts the
 * scripted flight, and FlyToPoint returns to Stop on arrival. StopFollow turns following off and
 * clears both velocities. CameraVerticalFollow copies the bounds and the flag onto the main
 * camera's CameraController.
 */
using UnityEngine;

public sealed class Jamie_Character10 : Character
{
    public enum State
    {
        Stop,
        Move
    }

    [HideInInspector]
    public State curState = State.Stop;

    public Transform jamieTarget;
    public bool canFollow;
    public bool fixedTarget;

    public int pickUpItemTriggerID;

    public bool cameraFollowY;
    public Transform cameraTopPos;
    public Transform cameraBottomPos;

    private const float FollowHeight = 2.5f;
    private const float FollowDistance = 1.5f;
    private const float SmoothTime = 0.3f;

    private Vector3 m_MoveTarget;
    private Vector3 m_FollowVelocity;

    protected override void Update()
    {
        // A scripted move runs even while specialState or isLocked is set, because it is checked
        // before them.
        if (curState == State.Move)
        {
            FlyToPoint();
            return;
        }
        if (specialState || isLocked)
        {
            return;
        }
        if (canControl && SceneController.Get().curCharacter == this)
        {
            FlyByInput();
        }
        else if (canFollow)
        {
            Follow();
        }
    }

    // the player steers Jamie in the air
    void FlyByInput()
    {
        float inputX = InputController.Get().x;
        float inputY = InputController.Get().y;
        // Each input axis is scaled directly by walkSpeed; this velocity is also what
        // ChangeFlyState uses to decide between moving and still.
        velocity = new Vector3(inputX, inputY, 0) * walkSpeed;
        if (inputX != 0 && !lockFlip)
        {
            ani.Skeleton.FlipX = inputX < 0;
        }
        controller.Move(velocity * Time.deltaTime);
        ChangeFlyState(velocity.x != 0 || velocity.y != 0);
    }

    // keeps jamieTarget above and behind the current character and flies after it
    void Follow()
    {
        Character cha = SceneController.Get().curCharacter;
        if (cha == null || cha == this)
        {
            return;
        }
        if (!fixedTarget)
        {
            // With the character flipped, Jamie takes its +x side, otherwise its -x side. For
            // example, a character at (4, 0) that is not flipped gives the target (2.5, 2.5).
            float side = cha.ani.Skeleton.FlipX ? 1 : -1;
            jamieTarget.position = new Vector3(cha.transform.position.x + side * FollowDistance, cha.transform.position.y + FollowHeight, jamieTarget.position.z);
        }
        Vector3 target = new Vector3(jamieTarget.position.x, jamieTarget.position.y, transform.position.z);
        Vector3 newPos = Vector3.SmoothDamp(transform.position, target, ref m_FollowVelocity, SmoothTime);
        // A step under 0.01 units counts as still. Facing only changes when the target is more
        // than 0.2 units away on x, so Jamie does not turn back and forth while hovering near it.
        bool moving = (newPos - transform.position).magnitude > 0.01f;
        if (moving && Mathf.Abs(target.x - transform.position.x) > 0.2f)
        {
            ani.Skeleton.FlipX = target.x < transform.position.x;
        }
        transform.position = newPos;
        ChangeFlyState(moving);
    }

    void FlyToPoint()
    {
        Vector3 offset = m_MoveTarget - transform.position;
        // Scripted flights go at twice walkSpeed; the last step lands exactly on the target
        // instead of passing it.
        float step = walkSpeed * 2 * Time.deltaTime;
        if (offset.magnitude <= step)
        {
            transform.position = m_MoveTarget;
            curState = State.Stop;
            ChangeFlyState(false);
        }
        else
        {
            transform.position += offset.normalized * step;
            ChangeFlyState(true);
        }
    }

    void ChangeFlyState(bool moving)
    {
        // Without a listener the position still changes, but no animation is requested.
        if (aniStateListener != null)
        {
            aniStateListener.ChangeToState(moving ? "jamie_flywalk" : "jamie_flystay", 0, true);
        }
    }

    public override void MoveToPoint(Vector3 pos)
    {
        m_MoveTarget = pos;
        curState = State.Move;
        // Uses the same 0.2-unit dead zone for facing as Follow.
        if (Mathf.Abs(pos.x - transform.position.x) > 0.2f)
        {
            ani.Skeleton.FlipX = pos.x < transform.position.x;
        }
    }

    public void StopFollow()
    {
        canFollow = false;
        velocity = Vector3.zero;
        m_FollowVelocity = Vector3.zero;
    }

    // the camera keeps Jamie in view vertically, between cameraTopPos and cameraBottomPos
    public void CameraVerticalFollow()
    {
        CameraController cameraCtrl = Camera.main.GetComponent<CameraController>();
        cameraCtrl.topPos = cameraTopPos;
        cameraCtrl.bottomPos = cameraBottomPos;
        cameraCtrl.limitVerticalPos = cameraFollowY;
        cameraCtrl.followY = cameraFollowY;
    }
}
