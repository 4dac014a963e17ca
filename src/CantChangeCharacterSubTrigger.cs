/*
 * One zone of a CantChangeCharacter group. When the object whose globalID matches objectID enters,
 * it blocks character changes at once. On exit it clears its flag and lets the group recompute, so
 * the block holds while the object is still inside another zone.
 */
using UnityEngine;

public class CantChangeCharacterSubTrigger : MonoBehaviour
{
    public CantChangeCharacter mainTrigger;
    public int objectID;
    public bool enter;
    void Start()
    {
        // mainTrigger must be assigned before Start runs.
        mainTrigger.triggerList.Add(this);
    }

    public void OnTriggerEnter(Collider other)
    {
        // The SkeletonAnimation must sit on the collider's own object, not on a parent.
        var skeleton = other.GetComponent<SkeletonAnimation>();
        if (skeleton)
        {
            if (skeleton.globalID == objectID)
            {
                enter = true;
                SceneController.Get().canChangeCharacter = false;
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        var skeleton = other.GetComponent<SkeletonAnimation>();
        if (skeleton)
        {
            if (skeleton.globalID == objectID)
            {
                enter = false;
                mainTrigger.canChangeCharater();
            }
        }
    }
}
