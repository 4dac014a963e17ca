/*
 * Evaluates Bezier curves of degree one to three, or of any degree from a list, at parameter t,
 * and gives their tangents. The tangent methods chain: a local-space derivative is turned into a
 * world vector by a transform, normalized, then measured against the down axis. All methods are
 * static and share no state.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BezierUtil
{
    // Linear Bezier
    // 2 control points
    public static Vector3 BezierCurve( Vector3 P0, Vector3 P1, float t)
    {
        Vector3 curve = Vector3.zero;

        // Weights (1 - t) and t blend the endpoints; with P0 (0,0,0), P1 (10,0,0) and t 0.25 the
        // result is (2.5,0,0).
        float tt = 1 - t;
        curve = tt * P0 + P1 * t;

        return curve;
    }

    // Quadratic Bezier
    // 3 control points
    public static Vector3 BezierCurve( Vector3 P0, Vector3 P1, Vector3 P2, float t)
    {
        Vector3 curve = Vector3.zero;

        // Weights (1-t)^2, 2t(1-t) and t^2 sum to one, so t 0 gives P0 and t 1 gives P2.
        float tt = (( 1 - t) * ( 1 - t));
        float _tt = t * (1 - t);
        float _t = t * t;

        curve = P0 * tt + 2f * _tt * P1 + _t * P2;

        return curve;
    }

    // Cubic Bezier
    // 4 control points
    public static Vector3 BezierCurve( Vector3 P0, Vector3 P1, Vector3 P2, Vector3 P3, float t)
    {
        Vector3 curve = Vector3.zero;

        // Cubic weights (1-t)^3, t(1-t)^2, t^2(1-t) and t^3; the middle two get their factor 3
        // below.
        float d = (1 - t) * (1 - t) * (1 - t);
        float tt = (1 - t) * (1 - t) * t;
        float _t = t * t * (1-t);
        float __t = t * t * t;

        curve = P0 * d + 3f * tt * P1 + 3f * _t * P2 + P3 * __t;

        return curve;
    }

    // Bezier of any number of control points
    public static Vector3 BezierCurve( List<Vector3> p, float t)
    {
        // A single remaining point is the curve value at t, ending the recursion.
        if(p.Count < 2)
            return p[0];

        List<Vector3> newPoints = new List<Vector3>();
        // Each pass lerps neighbouring points, so four points become three, then two, then one.
        for(int i = 0; i < p.Count - 1; i ++)
        {
            // Lerp
            Vector3 p0 = ( (1 - t) * p[i] + t * p[i + 1]);

            // Add to List
            newPoints.Add(p0);
        }

        return BezierCurve(newPoints, t);
    }

    // Quadratic Bezier
    public static Vector3 GetDerivative( Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // Quadratic derivative; t is not clamped here.
        return 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
    }

    // Cubic Bezier
    public static Vector3 GetDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // Clamping makes t outside 0..1 give the tangent at the nearest endpoint.
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return
            3f * oneMinusT * oneMinusT * (p1 - p0) +
            6f * oneMinusT * t * (p2 - p1) +
            3f * t * t * (p3 - p2);
    }

    public static Vector3 GetVelocity(Vector3 p0, Vector3 p1, Vector3 p2, float t, Transform transform)
    {
        // TransformPoint applies position, rotation and scale; subtracting the position leaves the
        // derivative rotated and scaled into world space.
        return transform.TransformPoint(GetDerivative(p0, p1, p2, t)) - transform.position;
    }

    public static Vector3 GetVelocity(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t, Transform transform)
    {
        return transform.TransformPoint(GetDerivative(p0, p1, p2, p3, t)) - transform.position;
    }

    public static Vector3 GetDirection(Vector3 p0, Vector3 p1, Vector3 p2, float t, Transform transform) {
        // Normalizing keeps only the heading; a zero derivative gives a zero vector.
        return GetVelocity(p0, p1, p2, t, transform).normalized;
    }

    public static Vector3 GetDirection(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t, Transform transform)
    {
        return GetVelocity(p0, p1, p2, p3, t, transform).normalized;
    }

    // Signed angle between the down vector and the curve direction
    public static float GetAngle(Vector3 p0, Vector3 p1, Vector3 p2, float t, Transform transform)
    {
        Vector3 v = Vector3.down;
        Vector3 d = GetDirection(p0, p1, p2, t, transform);

        // Vector3.Angle gives the unsigned angle in degrees, 0 to 180, between down and the
        // tangent.
        float angle = Vector3.Angle(v, d);
        Vector3 cross = Vector3.Cross(v, d);
        angle *= Mathf.Sign(Vector3.Dot(cross, Vector3.up));

        return angle;
    }

    public static float GetAngle(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t, Transform transform)
    {
        Vector3 v = Vector3.down;
        Vector3 d = GetDirection(p0, p1, p2, p3, t, transform);

        float angle = Vector3.Angle(v, d);
        Vector3 cross = Vector3.Cross(v, d);
        angle *= Mathf.Sign(Vector3.Dot(cross, Vector3.up));

        return angle;
    }
}
