using UnityEngine;

/// <summary>
/// 贝塞尔曲线工具类
/// </summary>
public  class Cyvotor_BezierCurveTools
{

		/// <summary>
		/// 获得一阶贝赛尔曲线上的点
		/// </summary>
		/// <returns>The bezier curve point.</returns>
		/// <param name="P0">P0.</param>
		/// <param name="P1">P1.</param>
		/// <param name="t">T.</param>
		public static Vector3 GetBezierCurvePoint (Vector3 P0, Vector3 P1,float t)
		{
				Vector3 point =Vector3.zero;
				//B(t) = (1-t) P0 + t P1 , 0 <= t <= 1
				float tTemp=1-t;
				// t outside 0..1 extrapolates along the line instead of clamping.
				point = tTemp * P0 + P1 * t;
				return point;

		}

		/// <summary>
		/// 获得二阶贝赛尔曲线上的点
		/// </summary>
		/// <returns>The bezier curve point.</returns>
		/// <param name="P0">P0.</param>
		/// <param name="P1">P1.</param>
		/// <param name="t">T.</param>
		public static Vector3 GetBezierCurvePoint( Vector3 P0, Vector3 P1,  Vector3 P2, float t)
		{
				Vector3 point=Vector3.zero;
				//B(t) = (1-t)^2 P0 + 2t(1-t) P1 + t ^ 2 * P2 
				float tTemp1=(1-t)*(1-t);
				// The factor 2 is applied in the sum below. At t = 0.5 the weights are 0.25, 0.5
				// and 0.25.
				float tTemp2=t*(1-t);
				float tTemp3=t*t;
				point=P0 * tTemp1 + 2 * tTemp2 * P1 + tTemp3 * P2;
				return point;

		}

		/// <summary>
		/// 获得三阶贝赛尔曲线上的点
		/// </summary>
		/// <returns>The bezier curve point.</returns>
		/// <param name="P0">P0.</param>
		/// <param name="P1">P1.</param>
		/// <param name="t">T.</param>
		public static Vector3 GetBezierCurvePoint ( Vector3 P0, Vector3 P1,  Vector3 P2,  Vector3 P3,float t)
		{
				Vector3 point = Vector3.zero;
				//B(t) = (1-t)^3 P0 + 3t(1-t)^2 * P1 + 3t^2*(1-t) * P2 + t ^ 3 * P3 
				float tTemp1=(1-t)*(1-t)*(1-t);
				// Both factors of 3 are applied in the sum below. At t = 0.5 the weights are
				// 0.125, 0.375, 0.375 and 0.125, which sum to 1.
				float tTemp2=(1-t)*(1-t)*t;
				float tTemp3=t*t*(1-t);
				float tTemp4=t*t*t;
				point = P0 * tTemp1 + 3f * tTemp2 * P1 + 3f * tTemp3 * P2 + P3 * tTemp4;
				return point;

		}
}
