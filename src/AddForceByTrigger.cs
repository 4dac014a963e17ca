/*
 * Applies a fixed force and torque to the nearest rigidbody on, or above, any collider that enters
 * this trigger; colliders with no rigidbody are ignored.
 */
using UnityEngine;

public class AddForceByTrigger : MonoBehaviour
{
    public Vector3 force;
    public Vector3 torque;

    public bool disableTriggered;
    
    void Start()
    {
        
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        Rigidbody rd = other.GetComponentInParent<Rigidbody>();
        if (!rd)
        {
            return;
        }
        rd.AddForce(force);
        rd.AddTorque(torque);
    }
}
