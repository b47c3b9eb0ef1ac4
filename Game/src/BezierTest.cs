/*
 * Moves this object back and forth along the assigned curve. The curve parameter runs between 0
 * and 1 and takes about ten seconds each way.
 */
using UnityEngine;

public class BezierTest : MonoBehaviour {
	public Cyvotor_BezierCurve curve;

	private float t = 0;
	private float speed = 1;

	void Start () {
	}
	// Update is called once per frame
	void Update () {

		t += Time.deltaTime * 0.1f * speed;
		if (t >= 1) {
			speed = -1;
		}
		if (t <= 0) {
			speed = 1;
		}
		transform.position =  curve.GetPointInCurve (t);
	
	}
	

}
