/*
 * Drives a wheeled vehicle from steer, power and brake values set through the public methods. Each
 * frame Update applies them to four WheelColliders and copies each collider's pose onto its visual
 * wheel.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

  public Transform[] wheelTransforms;
  public Transform[] wheelColliders;
  public float power;
   public float brake;
  public float steer;
  private float simVertical;
  public float enginePower = 150;
  public float maxSteer = 25;
  // Use this for initialization
  void Start () {
   // Lowers the center of mass by half a unit and shifts it 0.3 units forward, in local space.
   GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -0.5f, 0.3f);
  }
 
  // Update is called once per frame
  void Update()
  {
   // wheel turning
   GetWheelCollider(0).steerAngle = steer;
   GetWheelCollider(1).steerAngle = steer;
 
   // wheel brakes
   if (brake > 0)
   {
    // apply brake; deceleration
     GetWheelCollider(0).brakeTorque = brake;
     GetWheelCollider(1).brakeTorque = brake;
     GetWheelCollider(2).brakeTorque = brake;
     GetWheelCollider(3).brakeTorque = brake;
 
     // While braking, motor torque is cleared on colliders 0 and 1, the same two that steer.
     GetWheelCollider(0).motorTorque = 0;
     GetWheelCollider(1).motorTorque = 0;
   }
   else
   {
    // set zero brake so wheels can rotate once again
     GetWheelCollider(0).brakeTorque = 0;
     GetWheelCollider(1).brakeTorque = 0;
     GetWheelCollider(2).brakeTorque = 0;
     GetWheelCollider(3).brakeTorque = 0;
 
    // apply motor torque; acceleration
     GetWheelCollider(0).motorTorque = power;
     GetWheelCollider(1).motorTorque = power;
     GetWheelCollider(2).motorTorque = power;
     GetWheelCollider(3).motorTorque = power;
    }
 
   // update visual wheels if any
   ApplyLocalPositionToVisuals ();
   }
 
  /// <summary>
  /// Fetches the component anew on each call. Update expects at least four colliders.
  /// </summary>
  private WheelCollider GetWheelCollider(int n)
  {
   return wheelColliders[n].gameObject.GetComponent<WheelCollider>();
   }
 
  void ApplyLocalPositionToVisuals()
  {
   // Iterates by collider count, so wheelTransforms needs at least as many entries, matched by
   // index.
   for (int i = 0; i < wheelColliders.Length; i++)
   {
    ApplyLocalPositionToVisual( GetWheelCollider(i), wheelTransforms[i]);
    }
   }
  
   public void ApplyLocalPositionToVisual(WheelCollider collider, Transform wheelTransform)
   {
    Vector3 position;
    Quaternion quaternion;
    collider.GetWorldPose(out position, out quaternion);
 
    wheelTransform.position = position;
    wheelTransform.rotation = quaternion;
    }

	public void Steer(float angle)
	{
		// Example: an angle of 40 with maxSteer 25 becomes 25, and -40 becomes -25.
		steer = Mathf.Clamp(angle, -maxSteer, maxSteer);
	}

	public void ApplyThrottle(float val)
	{
		power = val;
	}

	public void ApplyThrottle()
	{
		power = 1000;
	}

	public void Brake()
	{
		power = 0;
		// Brake torque scales with the rigidbody's mass, so a 1500 kg body gets 750.
		brake = GetComponent<Rigidbody>().mass * 0.5f;
	}

	public void PointBrake()
	{
		power = 0;
		brake = 900;
	}

	public void NoBrake()
	{
		// Only clears the brake. Power stays 0 after Brake or PointBrake until a throttle call
		// sets it.
		brake = 0;
	}
}
