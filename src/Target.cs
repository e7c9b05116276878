/*
 * Finds the player's left and right eye cameras by scene path once at start. Each frame it
 * projects this object's world position into both cameras' screen coordinates.
 */
using UnityEngine;

public class Target : MonoBehaviour {

    Camera camLeft, camRight;

	// Use this for initialization
	void Start () {
        camLeft = GameObject.Find("Player/Head/Main Camera/Main Camera Left").GetComponent<Camera>();
        camRight = GameObject.Find("Player/Head/Main Camera/Main Camera Right").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
	    Vector3 point = transform.position;
        Vector3 lpos = camLeft.WorldToScreenPoint(point);
        Vector3 rpos = camRight.WorldToScreenPoint(point);
        
        
	}
}
