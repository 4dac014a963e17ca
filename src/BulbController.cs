/*
 * Each frame, turns this object and its two lights to match the horizontal flip of a skeleton that
 * is looked up once in Start.
 */
using UnityEngine;
using Spine.Unity;

public class BulbController : MonoBehaviour
{
    SkeletonAnimation m_DD;

    public Transform pointLight;
    public Transform spotLight;

    void Start()
    {
        m_DD = SceneController.Get().GetSkeletonAnimationByID(2);
    }

    void Update()
    {
        transform.localRotation = Quaternion.Euler(new Vector3(0,m_DD.Skeleton.FlipX ? 180 : 0,0));
        // Abs keeps the distance set in the scene and the sign picks the side, so a flipped
        // skeleton gives +z and an unflipped one gives −z.
        pointLight.localPosition = new Vector3(0,0,Mathf.Abs(pointLight.localPosition.z) * (m_DD.Skeleton.FlipX ? 1 : -1));
        spotLight.localPosition = new Vector3(0,0,Mathf.Abs(spotLight.localPosition.z) * (m_DD.Skeleton.FlipX ? 1 : -1));
    }
}
