/*
 * While the controlled ABI stays in this trigger, character 2 is cast to DD_Character02 and set to
 * follow ABI's animation.
 */
using UnityEngine;

public class DD_FollowTrigger : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        ABI_Character02 abi = other.GetComponentInParent<ABI_Character02>();
        if (abi != null && other.name == "Collider" && abi == SceneController.Get().curCharacter)
        {
            DD_Character02 dd = SceneController.Get().GetCharacterByID(2) as DD_Character02;
            dd.follow.SetTarget(abi.ani);
        }
    }
}
