/*
 * Carries this object along with a moving plate. On each physics step, once the child SceneTrigger
 * is connected to trigger 21, x moves by plate speed times the fixed timestep, negated when
 * plate.direction is true. Trigger 21 and the plate are looked up lazily and cached.
 */
using UnityEngine;
public class FollowMovingPlate : MonoBehaviour {
    public SceneTrigger curTrigger;
    SceneTrigger trigger21;
    MovingPlateController plate;
    void Start() {
        curTrigger = GetComponentInChildren<SceneTrigger>();
    }
    void FixedUpdate() {
        if(!trigger21)
            trigger21 = SceneController.Get().GetTriggerByID(21);
        if(trigger21 && curTrigger.GetConnetObjectByName(trigger21.name)) {
            if(!plate)
                plate = trigger21.GetComponentInParent<MovingPlateController>();
            if(plate && plate.startUp)
                transform.position += new Vector3(plate.speed, 0.0f, 0.0f)*(plate.direction ? -1 : 1)*Time.fixedDeltaTime;
        }
    }
}
