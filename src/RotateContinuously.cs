using UnityEngine;

public class RotateContinuously : MonoBehaviour {

    public Vector3 RotationPerSecond;

    // Update is called once per frame
    void Update () {
	    // Scaling by deltaTime makes RotationPerSecond degrees per second whatever the frame rate.
	    transform.Rotate(RotationPerSecond * Time.deltaTime);
	}
}
