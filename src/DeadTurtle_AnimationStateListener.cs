/*
 * Tracks damage stages of a breakable turtle shell through its Spine animations. ChangeStage
 * advances stage and plays the matching clip. Reaching stage 4 or 5 marks the shell broken: it is
 * reparented under DynamicObjects/Part3, loses its bone follower and box collider, and the
 * collector and character 2 are notified. ResetParam restores stage 1 and re-enables both
 * colliders. The animation callbacks add sounds and a one-off reposition.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public sealed class DeadTurtle_AnimationStateListener : AnimationStateListener
{
    public int stage;

    public bool broken;

    /// <summary>
    /// Cached in Awake before ResetParam, which uses it.
    /// </summary>
    BoxCollider m_Collider;

    private void Awake()
    {
        m_Collider = GetComponent<BoxCollider>();
        ResetParam();
    }

    public void ChangeStage(bool bad)
    {
        // Bad hits count double. From stage 1, a bad hit gives 3 and a normal hit gives 2. From 3,
        // either kind gives 4 or 5, and both play turtle_stage4. From 4, a normal hit reaches 5
        // and repeats the break steps. Values above 5 match no case.
        stage += bad ? 2 : 1;

        switch (stage)
        {
            case 2:
                ChangeToState("turtle_stage2", 0, false);
                break;

            case 3:
                ChangeToState("turtle_stage3", 0, false);
                break;

            case 4:
            case 5:
                ChangeToState("turtle_stage4", 0, false);
                SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().turtleBroken = true;
                transform.SetParent(GameObject.Find("DynamicObjects/Part3").transform);
                // Removing the BoneFollower keeps the reparented shell from tracking a bone.
                Destroy(GetComponent<BoneFollower>());
                GetComponent<BoxCollider>().enabled = false;
                SceneController.Get().GetCharacterByID(2).holdTinyObject = false;
                broken = true;
                break;
        }
    }

    public void ResetParam()
    {
        broken = false;
        stage = 1;
        m_Collider.enabled = true;
        // Re-enables the LazerObstacle child's sphere collider, which the A_turtleshellbreak event
        // turns off.
        transform.Find("LazerObstacle").GetComponent<SphereCollider>().enabled = true;
    }
    
    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch(state.GetCurrent(trackIndex).animation.Name)
        {
            case "turtle_stage7":
                ChangeToState("turtle_stage6", 0, false);
                // Applied on each completion of turtle_stage7, so the offset is relative to the
                // current position.
                transform.position += new Vector3(1.383f, -1.1987f, 0.07f);
                transform.rotation = Quaternion.identity;
                transform.Find("LazerObstacle").GetComponent<SphereCollider>().center = new Vector3(-0.12f, -0.84f, 0);
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch(e.Data.Name)
        {
            case "A_turtleshellbreak":
                transform.Find("LazerObstacle").GetComponent<SphereCollider>().enabled = false;
                AudioController.Play("shield_broken", transform.position, null);
                break;

            case "S_turtleshelldrop":
                AudioController.Play("shield_falldown", transform.position, null);
                break;
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "turtle_stage4":
            case "turtle_stage5":
                AudioController.Play("shield_broken", transform.position, null);
                break;
        }
    }
}
