/*
 * Records which interactive SceneTrigger this target overlaps. Once SetTarget has been called, it
 * also pulls the target toward another transform plus an offset on each LateUpdate.
 * JamieFollowController reads curOverlayTrigger to keep drifting while an overlap lasts.
 */
using UnityEngine;

public class JamieTargetTrigger : MonoBehaviour
{
    public SceneTrigger curOverlayTrigger;
    private Transform m_Target;

    private float smoothing = 0.5f;
    private Vector3 m_Offset = Vector3.zero;
    void OnTriggerEnter(Collider other)
    {
        SceneTrigger trigger = other.GetComponent<SceneTrigger>();
        // Only triggers with canInteractive count, and entering one replaces any trigger already
        // recorded.
        if (trigger && trigger.canInteractive)
        {
            curOverlayTrigger = trigger;
        }
    }
    void OnTriggerExit(Collider other)
    {
        SceneTrigger trigger = other.GetComponent<SceneTrigger>();
        if (trigger && trigger.canInteractive)
        {
            // Exit clears only the recorded trigger, and Stay adopts another overlapping one when
            // none is recorded.
            if (curOverlayTrigger == trigger)
            {
                curOverlayTrigger = null;
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        SceneTrigger trigger = other.GetComponent<SceneTrigger>();
        if (trigger && trigger.canInteractive)
        {
            if (curOverlayTrigger == null)
            {
                curOverlayTrigger = trigger;
            }
        }
    }

    public void SetTarget(Transform tf, Vector3 offset, float smooth = 0.5f)
    {
        m_Target = tf;
        smoothing = smooth;
        m_Offset = offset;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (!m_Target)
        {
            return;
        }
        // Lerps by a fixed fraction each frame; with 0.5 the remaining gap halves every frame.
        transform.position = Vector3.Lerp(transform.position, m_Target.position + m_Offset, smoothing);
    }
}
