/*
 * Each frame, turns the horizontal and vertical input axes into a movement direction for the
 * attached CharacterMotor, rotated into this object's facing, and passes on the jump button state.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterMotor))]
[AddComponentMenu("Character/FPS Input Controller")]
public class FPSInputController : MonoBehaviour
{
    private CharacterMotor motor;

    void Awake()
    {
        motor = GetComponent<CharacterMotor>();
    }

    void Update()
    {
        Vector3 directionVector = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        if (directionVector != Vector3.zero)
        {
            float directionLength = directionVector.magnitude;
            directionVector = directionVector / directionLength;

            // Clamping the length to 1 and then squaring it gives finer control near rest: a
            // half-tilted stick gives length 0.25.
            directionLength = Mathf.Min(1, directionLength);

            directionLength = directionLength * directionLength;

            directionVector = directionVector * directionLength;
        }

        motor.inputMoveDirection = transform.rotation * directionVector;
        motor.inputJump = Input.GetButton("Jump");
    }
}
