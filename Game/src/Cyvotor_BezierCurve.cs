using UnityEngine;

/// <summary>
/// Bezier curve through 2 to 4 control points (first, second or third order) in world space.
/// </summary>
public class Cyvotor_BezierCurve : MonoBehaviour
{
    private const int LengthSteps = 50;

    public Transform[] points = new Transform[0];

    /// <summary>
    /// Arc length, summed over LengthSteps straight pieces.
    /// </summary>
    public float curveLenght
    {
        get
        {
            float length = 0f;
            Vector3 last = GetPointInCurve(0f);
            for (int i = 1; i <= LengthSteps; i++)
            {
                Vector3 point = GetPointInCurve(i * 1.0f / LengthSteps);
                length += Vector3.Distance(last, point);
                last = point;
            }

            return length;
        }
    }

    /// <summary>
    /// Point at t in 0..1; with fewer than two points the curve is the object's own position.
    /// </summary>
    public Vector3 GetPointInCurve(float t)
    {
        switch (points.Length)
        {
            case 2:
                return Cyvotor_BezierCurveTools.GetBezierCurvePoint(points[0].position, points[1].position, t);
            case 3:
                return Cyvotor_BezierCurveTools.GetBezierCurvePoint(points[0].position, points[1].position, points[2].position, t);
            case 4:
                return Cyvotor_BezierCurveTools.GetBezierCurvePoint(points[0].position, points[1].position, points[2].position, points[3].position, t);
        }

        return transform.position;
    }
}
