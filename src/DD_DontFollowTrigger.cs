/*
 * Stops DD at this trigger while another character is controlled, then walks DD to stopPos.
 */
using UnityEngine;

public class DD_DontFollowTrigger : MonoBehaviour
{
    public Vector3 stopPos = new Vector3(313.8033f, 112.981f, 0f);
    public bool needCloseBulb;
 

    public bool stopFlip;


    private void OnTriggerEnter(Collider other)
    {
        DD_Character02 dd = other.GetComponentInParent<DD_Character02>();
        if (dd != null && other.name == "Collider" && dd != SceneController.Get().curCharacter)
        {
            dd.follow.SetTarget(null);
            dd.follow.StopFollow();
            // startFollow stays true so that DD_Character02.Update keeps animating DD after
            // following stops.
            dd.startFollow = true;
            dd.ani.Skeleton.FlipX = stopFlip;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        DD_Character02 dd = other.GetComponentInParent<DD_Character02>();
        if (dd != null && other.name == "Collider" && dd != SceneController.Get().curCharacter)
        {
            // MoveTo is issued again on each frame where the previous move has finished and DD is
            // not at stopPos. Unity's Vector3 != is approximate, so tiny offsets do not trigger a
            // new move.
            if (dd.CompleteMove() && dd.transform.position != stopPos)
            {
                dd.follow.SetTarget(null);
                dd.startFollow = true;
                dd.MoveTo(stopPos, stopPos, new Vector3(2.5f, 0, 0), true, true, false);
            }
        }
    }
}
