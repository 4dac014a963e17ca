/*
 * Once startMove is set, slides the object along its local right axis at mult units per second. On
 * passing x 795.14, it plays stay clips on IDs 1 and 2 and stops for good.
 */
using UnityEngine;
using DG.Tweening;

public class EndpointController : MonoBehaviour
{
    public bool startMove;
    public bool stopMove;
    public float mult = 1;

    private void Update()
    {
        if (startMove)
        {
            // Uses localRotation, so a parent's rotation does not change the direction.
            transform.position += transform.localRotation * Vector3.right * Time.deltaTime * mult;

            if (stopMove == false)
            {
                if (transform.position.x > 795.14f)
                {
                    SceneController.Get().PlayAnimation(1, "ABI_stay1", false, true, 1, 1);
                    SceneController.Get().PlayAnimation(2, "DD_stay", false, true, 1, 0);

                    stopMove = true;

                    startMove = false;
                }
            }
        }
    }
}
