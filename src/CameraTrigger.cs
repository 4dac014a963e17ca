/*
 * When the followed character's collider enters, switches the main camera's vertical behavior.
 * Either CameraController follows y with an offset, or y following is dropped and
 * CameraOffsetYZController animates y and z to set values.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour
{

    public float speed;

    public bool changeY;
    public float targetY;

    public bool changeZ;
    public float targetZ;

    //auto 拉往角色位置
    //fixed 固定在該點的位置
    public bool changeCameraMode;
    public bool followY;
    public float offsetY;

    public int SpecialObjectID = 0;

    virtual public void OnTriggerEnter(Collider other)
    {
        var target = Camera.main.GetComponent<CameraController>().GetTarget();
        // Only colliders named "Collider" count, and a target must already have been set.
        if (target != null && other.name == "Collider")
        {
            // With SpecialObjectID 0, the collider must belong to the same SkeletonAnimation as
            // the target; otherwise its SkeletonAnimation's globalID must match SpecialObjectID.
            if ((SpecialObjectID == 0 && other.GetComponentInParent<SkeletonAnimation>() == target.GetComponentInParent<SkeletonAnimation>()) || (SpecialObjectID != 0 && other.GetComponentInParent<SkeletonAnimation>() && other.GetComponentInParent<SkeletonAnimation>().globalID == SpecialObjectID))
            {
                if (changeCameraMode)
                {
                    Camera.main.GetComponent<CameraController>().CameraFollowY(followY, offsetY);
                    // Reset clears the YZ controller's remembered targets, so a later trigger with
                    // the same values starts again.
                    Camera.main.GetComponent<CameraOffsetYZController>().Reset();
                }
                else
                {
                    // Turning off y following makes the follow step keep the camera's current
                    // height, so the animated y change is not pulled back toward the target.
                    Camera.main.GetComponent<CameraController>().CameraFollowY(false, 0);
                    Camera.main.GetComponent<CameraOffsetYZController>().ChangeY(changeY, changeZ, targetY, targetZ, speed);
                }
            }
        }
    }

}
