/*
 * Each frame, turns this body about the vertical axis so it gradually faces the head's horizontal
 * look direction, ignoring head pitch.
 */
using UnityEngine;

public class Body : MonoBehaviour {

	private const float rotateSpeed = 5;
	public GameObject head;

	Vector3 direction;

	// Use this for initialization
	void Start () {
		direction = head.transform.forward;
	}
	
	// Update is called once per frame
	void Update () {
		direction = this.transform.forward;

		Vector3 v = ProjectVectorOnPlane(new Vector3(0,1,0), head.transform.forward);
		float angle = Vector3.Angle(direction, v);

		Vector3 cross = Vector3.Cross(direction, v);
		float sign = angle;
		if (cross.y < 0) {
			sign = -angle;
		}

		// LerpAngle from 0 gives a fraction of the signed gap. At 60 fps t is about 0.083, so a 90
		// degree gap turns roughly 7.5 degrees this frame.
		float inter = Mathf.LerpAngle(0, sign, rotateSpeed * Time.deltaTime);

		transform.Rotate(new Vector3(0, inter, 0));
	}

	private Vector3 ProjectVectorOnPlane(Vector3 planeNormal, Vector3 v) {
		planeNormal.Normalize();
		float distance = -Vector3.Dot(planeNormal.normalized, v);
		return v + planeNormal * distance;
	}
}
