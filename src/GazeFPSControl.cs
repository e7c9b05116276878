using UnityEngine;

public enum FPSState {
	Stand,
	Walk,
	Run
}

/// <summary>
/// Gaze walking: each frame the motor is driven along the head's forward, flattened to the ground,
/// at none, half or full speed for Stand, Walk and Run. Looking down past autoStopAngle, towards
/// the menu at the player's feet, stops the player until the head comes up.
/// </summary>
[RequireComponent(typeof(CharacterMotor))]
public class GazeFPSControl : MonoBehaviour {

	public GameObject head;
	public float autoStopAngle = 30.0f;

	FPSState state = FPSState.Stand;
	bool jump = false;
	CharacterMotor motor;

	private static GazeFPSControl instance;

	public static GazeFPSControl Instance {
		get {
			if (instance == null){
				instance = FindObjectOfType(typeof(GazeFPSControl)) as GazeFPSControl;
			}
			return instance;
		}
	}

	public bool AutoStopped { get; private set; }

	void Awake () {
		motor = GetComponent<CharacterMotor>();
	}

	public FPSState GetState() {
		return state;
	}

	public void Stand() {
		state = FPSState.Stand;
	}

	public void Walk() {
		state = FPSState.Walk;
	}

	public void Run() {
		state = FPSState.Run;
	}

	public void Jump() {
		jump = true;
	}

	// Update is called once per frame
	void Update () {
		// Unity gives the pitch as 0 to 360; above 180 the head looks up.
		float pitch = head.transform.rotation.eulerAngles.x;
		if (pitch > 180) pitch -= 360;
		AutoStopped = pitch > autoStopAngle;

		float speed = 0.0f;
		if (state == FPSState.Walk) speed = 0.5f;
		if (state == FPSState.Run) speed = 1.0f;
		if (AutoStopped) speed = 0.0f;

		Vector3 forward = head.transform.forward;
		forward.y = 0;
		motor.inputMoveDirection = forward.normalized * speed;
		// The jump is handed on for one frame only, so the motor jumps once.
		motor.inputJump = jump;
		jump = false;
	}
}
