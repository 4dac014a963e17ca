/*
 * Any collider entering this trigger switches the main camera's following on or off, as set by
 * follow.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public bool follow;

    void OnTriggerEnter(Collider other)
    {
        var controller = Camera.main.transform.GetComponent<CameraController>();
        controller.followEnable = follow;
    }
}
