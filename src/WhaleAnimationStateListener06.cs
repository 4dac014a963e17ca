/*
 * Listens to a whale's Spine animation states. When Whale_start2 starts, it records the world
 * position of bone "bone". When Whale_start2 completes, it switches to looping Whale_fly and turns
 * on movement. When Whale_fly starts, it shifts the transform by the bone's offset from that
 * recorded origin. Update then moves the object every frame, and a dust event activates a
 * rock-fall object.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public sealed class WhaleAnimationStateListener06 : AnimationStateListener
{
    public SkeletonAnimation ani;

    private Vector3 originPos;

    private bool checkMove;

    // Use this for initialization
    void Awake()
    {
        ani = GetComponent<SkeletonAnimation>();
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "Whale_start2":
                ChangeToState("Whale_fly", 0, true);
                // Never cleared here, so the whale keeps moving every frame from now on.
                checkMove = true;
                break;
            default:
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);
        switch (e.Data.Name)
        {
            case "A_Whaleship_dust":
                GameObject.Find("Scene/Puzzles/Puzzle-6/Environments/Particle").transform.Find("RockFall ").gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "Whale_start2":
                Bone bonest2 = ani.skeleton.FindBone("bone");
                originPos = new Vector3(bonest2.WorldX, bonest2.WorldY, 0);
                break;
            case "Whale_fly":
                Bone bonefly = ani.skeleton.FindBone("bone");
                // Y is lowered by 2.8 and the offset is scaled by 2.5; e.g. origin (0,0) and bone
                // at (1,3.8) move the transform by (2.5,2.5,0).
                transform.position += (new Vector3(bonefly.WorldX, bonefly.WorldY - 2.8f, 0) - originPos) * 2.5f;
                break;
            default:
                break;
        }
    }

    void Update()
    {
        if (checkMove)
        {
            // Speed is (10.5, 2.1, 0) units per second, applied in local space, which is
            // Translate's default.
            transform.Translate(new Vector3(1.5f, 0.3f, 0) * 7 * Time.deltaTime);
        }
    }
}
