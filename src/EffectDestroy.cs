/*
 * Destroys its own GameObject once the accumulated frame time reaches duration.
 */
using UnityEngine;

public class EffectDestroy : MonoBehaviour {
    public float duration;

    private float m_CurTime;

    void Update() {
        m_CurTime += Time.deltaTime;

        if (m_CurTime >= duration) {
            Destroy(gameObject);
        }
    }
}
