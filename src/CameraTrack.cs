/*
 * Drives the main camera's y from its x through curve while x lies within the curve's first and
 * last key times; outside that span y is left alone.
 */
using UnityEngine;

public class CameraTrack : MonoBehaviour
{

    public AnimationCurve curve;

    float m_LeftPoint;
    float m_RightPoint;
    // Use this for initialization
    void Start()
    {
        // AnimationCurve keeps its keys sorted by time, so the first and last keys give the span;
        // the curve needs at least one key.
        m_LeftPoint = curve.keys[0].time;
        m_RightPoint = curve.keys[curve.keys.Length - 1].time;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        var targetX = Camera.main.transform.position.x;
        if (targetX >= m_LeftPoint && targetX <= m_RightPoint)
            Camera.main.transform.position = new Vector3(targetX, curve.Evaluate(targetX), Camera.main.transform.position.z);
    }

    public void SetCurve(Vector2 left,Vector2 right)
    {
        // Replaces the curve with a straight two-key curve and updates the span to match.
        var curve = new AnimationCurve();
        curve.AddKey(left.x, left.y);
        curve.AddKey(right.x, right.y);
        this.curve = curve;
        m_LeftPoint = left.x;
        m_RightPoint = right.x;
    }
}
