/*
 * Draws the assigned Bezier curve through the attached LineRenderer, in edit mode as well as in
 * play. The curve is sampled at evenly spaced parameter values, and the number of segments is the
 * curve length divided by pointDistance. It is redrawn when the component is enabled, when
 * inspector values change, and when the object's position differs from the cached pos.
 */
using UnityEngine;

/// <summary>
/// 使用LineRender画出贝赛尔曲线
/// </summary>
[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode()]
public class Cyvotor_BezierCurveLineRender : MonoBehaviour {


	/// <summary>
	/// 贝塞尔曲线
	/// </summary>
	public Cyvotor_BezierCurve bezierCurve;

	/// <summary>
	/// 线性渲染器
	/// </summary>
	private LineRenderer lineRender;

	/// <summary>
	/// 两个控制点之间的间距
	/// </summary>
	[Range(0.01f,2)]
	public float pointDistance = 0.1f;
	private Vector3 pos;


	void Awake ()
	{
		lineRender = GetComponent<LineRenderer> ();
		pos = transform.position;
	}

	void OnEnable ()
	{    
		DrawLine ();
	}

	void Update ()
	{
		if (transform.position != pos) {
			DrawLine ();
			pos = transform.position;
		}
	}

	void DrawLine ()
	{			
		if (bezierCurve == null) {
			return;
		}
		if (lineRender == null) {
			lineRender = GetComponent<LineRenderer> ();
		}
		if (lineRender == null) {
			return;
		}
		// For example, a length of 1.0 with a spacing of 0.1 gives 10 segments, so 11 points at t
		// = 0, 0.1, …, 1. A curve shorter than the spacing gives 0, and the line is left as it
		// was.
		int count = (int)(bezierCurve.curveLenght / pointDistance);
		if (count > 0) {
			lineRender.positionCount = count + 1;
			for (int i = 0; i < count + 1; i++) {
				float t = (i * 1.0f / count);
				t = t > 1 ? 1 : t;
				Vector3 point = bezierCurve.GetPointInCurve (t);
				lineRender.SetPosition (i, point);
			}
		}
	}


	void OnValidate () {
		DrawLine ();
	}
}
