/*
 * Blocks one movement direction while a chosen actor is inside this trigger. The actor counts when
 * its collider is named "Collider" and its parent skeleton's globalID equals objectID. Entering
 * clears the left-move flag when flip is set, otherwise the right-move flag. Exiting the trigger
 * or disabling the component sets the flag back.
 */
using UnityEngine;

public class DontMove : MonoBehaviour {
    public bool flip;
    public int objectID;

    void OnDisable() {
        SetMove(true);
    }

    void OnTriggerEnter(Collider other) {
        SkeletonAnimation actor = other.GetComponentInParent<SkeletonAnimation>();
        if (actor != null && other.name == "Collider") {
            if (actor.globalID == objectID) {
                SetMove(false);
            }
        }
    }

    void OnTriggerExit(Collider other) {
        SkeletonAnimation actor = other.GetComponentInParent<SkeletonAnimation>();
        if (actor != null && other.name == "Collider") {
            if (actor.globalID == objectID) {
                SetMove(true);
            }
        }
    }

    void SetMove(bool enable) {
        if (flip) {
            IOSMoveController.Get().abiCanMoveLeft = enable;
        } else {
            IOSMoveController.Get().abiCanMoveRight = enable;
        }
    }
}
