/*
 * Marks an object whose local z ChangePosZField switches between fromZ and toZ; ids lists the
 * fields it reacts to, and the exclude condition can block toZ.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChangePosZTrigger : MonoBehaviour
{
    public List<int> ids;
    public bool ifRestoreOnExit;
    public float fromZ;
    public float toZ;
    public enum ExcludeStayCondition
    {
        NONE,
        PICKUPED
    };
    public ExcludeStayCondition excludeStayCondition;
    public bool CheckExcludeStayCondition()
    {
        switch (excludeStayCondition)
        {
            case ExcludeStayCondition.NONE:
                return true;
            case ExcludeStayCondition.PICKUPED:
                // PICKUPED passes only when there is no BoneFollower or it is disabled, so an
                // object that is following a bone is kept at fromZ.
                var boneFollower = transform.GetComponent<BoneFollower>();
                return (!boneFollower || !boneFollower.enabled);
            default:
                break;
        }
        // Reached only for values outside the enum, which pass.
        return true;

    }
    public bool CheckId(int id)
    {
        // Linear search of the list; ids must be assigned.
        return ids.Contains(id);
    }

    public void ChangeToZ()
    {
        // Only z changes, in the parent's space; x and y stay as they are.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, toZ);
    }

    public void ChangeFromZ()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, fromZ);
    }
}
