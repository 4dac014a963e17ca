/*
 * Object whose local z a ChangeZIndexTrigger sets, with the setting chosen by its id.
 */
using UnityEngine;

public class ChangeZIndexItem : MonoBehaviour
{
    public int id;
    public float originalZ;
    public void ChangeToZ(float zIndex)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, zIndex);
    }
}
