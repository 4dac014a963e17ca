/*
 * Each frame, walks horizontally toward a target at MoveSpeed until within ReachDistance. The
 * target is the follow target or, while suckItem is set, the parent of trigger 10214. On reaching
 * the item, it clears suckItem, turns off the matching interactive field, hides the item and plays
 * suck once, which returns to looping stay on completion. Reaching a follow target just loops
 * stay, and with no target nothing happens.
 */
using UnityEngine;
using Spine;

public sealed class GarbageListener : AnimationStateListener
{
    public bool suckItem;

    private Transform m_FollowTarget;

    private const float MoveSpeed = 2f;
    private const float ReachDistance = 1f;

    public void SetFollowTarget(Transform target)
    {
        m_FollowTarget = target;
    }

    void Update()
    {
        Transform target = m_FollowTarget;
        SceneTrigger item = null;
        if (suckItem)
        {
            item = SceneController.Get().GetTriggerByID(SceneCDField.TRIGGER_10214);
            // With suckItem set but the trigger missing, the target is null and this frame does
            // nothing, even if a follow target exists.
            target = item ? item.transform.parent : null;
        }
        if (target == null)
        {
            return;
        }
        float dis = target.position.x - transform.position.x;
        if (Mathf.Abs(dis) > ReachDistance)
        {
            // For example, with dis at -3, it moves left by 2 times deltaTime and faces left,
            // because FlipX is true when dis is negative.
            transform.position += new Vector3(Mathf.Sign(dis) * MoveSpeed * Time.deltaTime, 0, 0);
            m_Animation.Skeleton.FlipX = dis < 0;
            ChangeToState("garbage_walk", 0, true);
        }
        else if (item)
        {
            // Clearing suckItem makes the next frame go back to the follow target, and hiding the
            // parent keeps the item from being reached twice.
            suckItem = false;
            SceneController.Get().SetInteractiveFieldByID(SceneCDField.INTERACTIVE_10214, false);
            target.gameObject.SetActive(false);
            ChangeToState("garbage_suck", 0, false);
        }
        else
        {
            ChangeToState("garbage_stay", 0, true);
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        if (state.GetCurrent(trackIndex).animation.Name == "garbage_suck")
        {
            ChangeToState("garbage_stay", trackIndex, true);
        }
    }
}
