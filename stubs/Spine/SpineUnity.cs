// Stand-in for spine-unity 2.x (SkeletonRenderer, SkeletonAnimation, BoneFollower) with the game's own additions:
// SkeletonAnimation.globalID and .stateListener (it registers itself with SceneController on Awake and leaves on destroy),
// BoneFollower.offset, .initRotation, .flipX and .followFlip. Nothing is drawn; the animation state advances each frame.
using System;
using System.Collections.Generic;
using Spine;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
    [NonSerialized] SkeletonData m_Data;
    public SkeletonData GetSkeletonData(bool quiet)
    {
        // No JSON or atlas is read: the first call makes empty skeleton data named after the asset
        // and later calls return it, so this never gives null, as spine-unity does for a missing
        // file.
        if (m_Data == null) m_Data = new SkeletonData { Name = name };
        return m_Data;
    }
    public AnimationStateData GetAnimationStateData() { return new AnimationStateData(GetSkeletonData(true)); }
}

[AttributeUsage(AttributeTargets.Field)]
public class SpineAnimation : PropertyAttribute
{
    public SpineAnimation(string startsWith = "", string dataField = "") { }
}

public class SkeletonRenderer : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    public float zSpacing;
    [NonSerialized] protected Skeleton m_Skeleton;

    public Skeleton skeleton { get { Initialize(false); return m_Skeleton; } }
    public Skeleton Skeleton { get { return skeleton; } }

    public virtual void Initialize(bool overwrite)
    {
        if (m_Skeleton != null && !overwrite) return;
        if (skeletonDataAsset == null)
        {
            // A renderer without an asset gets a new one named after its GameObject here, whereas
            // spine-unity leaves such a renderer without a skeleton.
            skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            skeletonDataAsset.name = name;
        }
        m_Skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
    }

    public virtual void Awake() { Initialize(false); }
}

public class SkeletonAnimation : SkeletonRenderer
{
    public string AnimationName;
    public bool loop;
    public float timeScale = 1f;
    public int globalID;
    [HideInInspector] public AnimationStateListener stateListener;
    [NonSerialized] Spine.AnimationState m_State;

    public Spine.AnimationState state { get { Initialize(false); return m_State; } }
    public Spine.AnimationState AnimationState { get { return state; } }

    public override void Initialize(bool overwrite)
    {
        if (m_Skeleton != null && !overwrite) return;
        base.Initialize(overwrite);
        m_State = new Spine.AnimationState(skeletonDataAsset.GetAnimationStateData());
        if (!string.IsNullOrEmpty(AnimationName)) m_State.SetAnimation(0, AnimationName, loop);
    }

    public override void Awake()
    {
        base.Awake();
        SceneController.Get().AddAnimationDic(this);
    }

    void OnDestroy()
    {
        if (SceneController.Get().GetSkeletonAnimationByID(globalID) == this) SceneController.Get().RemoveAnimationDic(globalID);
    }

    public virtual void Update() { Update(Time.deltaTime); }

    public virtual void Update(float deltaTime)
    {
        Initialize(false);
        m_State.Update(deltaTime * timeScale);
        m_State.Apply(m_Skeleton);
    }
}

public class BoneFollower : MonoBehaviour
{
    [NonSerialized] public Bone bone;
    public string boneName;
    public bool followZPosition = true;
    public bool followBoneRotation = true;
    // the game's additions: a local offset (mirrored with the skeleton), a starting rotation, and flipping with the skeleton
    public Vector3 offset;
    public Vector3 initRotation;
    public bool flipX;
    public bool followFlip;
    [SerializeField] SkeletonRenderer m_SkeletonRenderer;

    public SkeletonRenderer SkeletonRenderer
    {
        get { return m_SkeletonRenderer; }
        set { m_SkeletonRenderer = value; bone = null; }
    }

    void LateUpdate() { DoUpdate(); }

    public void Reset()
    {
        bone = null;
        if (m_SkeletonRenderer != null && !string.IsNullOrEmpty(boneName)) bone = m_SkeletonRenderer.skeleton.FindBone(boneName);
    }

    public void DoUpdate()
    {
        if (m_SkeletonRenderer == null || string.IsNullOrEmpty(boneName)) return;
        Skeleton skeleton = m_SkeletonRenderer.skeleton;
        if (bone == null) bone = skeleton.FindBone(boneName);
        Transform skeletonTransform = m_SkeletonRenderer.transform;
        bool flipped = skeleton.flipX;
        Vector3 local = new Vector3(bone.worldX + (flipped ? -offset.x : offset.x), bone.worldY + offset.y, 0f);
        float rot = initRotation.z + (followBoneRotation ? bone.WorldRotationX * (skeleton.flipX ^ skeleton.flipY ? -1f : 1f) : 0f);
        if (transform.parent == skeletonTransform)
        {
            transform.localPosition = new Vector3(local.x, local.y, followZPosition ? 0f : transform.localPosition.z);
            if (followBoneRotation || initRotation != Vector3.zero) transform.localRotation = Quaternion.Euler(initRotation.x, initRotation.y, rot);
        }
        else
        {
            Vector3 world = skeletonTransform.TransformPoint(local);
            if (!followZPosition) world.z = transform.position.z;
            transform.position = world;
            if (followBoneRotation || initRotation != Vector3.zero)
            {
                transform.rotation = skeletonTransform.rotation * Quaternion.Euler(initRotation.x, initRotation.y, rot);
            }
        }
        if (followFlip)
        {
            Vector3 s = transform.localScale;
            s.x = Mathf.Abs(s.x) * (flipped == flipX ? 1f : -1f);
            transform.localScale = s;
        }
    }
}
