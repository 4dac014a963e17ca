/*
 * Resets the parent UIScrollView's position each time this object is enabled.
 */
using UnityEngine;

public class ResetScrollViewPosition : MonoBehaviour
{
    private void OnEnable()
    {
        transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
