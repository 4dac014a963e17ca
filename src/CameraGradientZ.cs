/*
 * Sets the main camera's field of view from the current character's x, rising linearly from minFOV
 * at leftPos to maxFOV at rightPos; outside that span the last value stays.
 */
using UnityEngine;

public class CameraGradientZ : MonoBehaviour
{

    public Transform leftPos;
    public Transform rightPos;
    public float minFOV;
    public float maxFOV;
    Character cha;
    float distance;
    float fovDistance;

    void Start()
    {
        // The widths are cached here, so markers moved later keep the old width.
        distance = rightPos.position.x - leftPos.position.x;
        fovDistance = maxFOV - minFOV;
    }

    void Update()
    {

    }

    void LateUpdate()
    {
        cha = SceneController.Get().curCharacter;
        if (!cha)
        {
            return;
        }
        var pos = cha.transform.position;
        if (pos.x > leftPos.position.x)
        {
            if (pos.x < rightPos.position.x)
            {
                // For leftPos 0, rightPos 10, minFOV 40 and maxFOV 60, x 5 gives 40 + 0.5 * 20 =
                // 50.
                Camera.main.fieldOfView = minFOV + (pos.x - leftPos.position.x) / distance * fovDistance;
            }
        }

    }
}
