// Stand-in for Unity's standard-asset CharacterMotor, written from its callers: it moves the
// CharacterController along inputMoveDirection at a fixed top speed and jumps. Not Unity's code.
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump = false;
	public float maxSpeed = 6.0f;
	public float jumpSpeed = 4.0f;
	public float gravity = 10.0f;

	float verticalSpeed;
	float groundHeight;
	bool jumping;

	/// <summary>A jump lifts the character and lets it fall back to the height it left.</summary>
	void Update()
	{
		if (inputJump && !jumping)
		{
			jumping = true;
			groundHeight = transform.position.y;
			verticalSpeed = jumpSpeed;
		}
		Vector3 motion = inputMoveDirection * maxSpeed * Time.deltaTime;
		if (jumping)
		{
			verticalSpeed -= gravity * Time.deltaTime;
			motion.y = verticalSpeed * Time.deltaTime;
			if (transform.position.y + motion.y <= groundHeight)
			{
				motion.y = groundHeight - transform.position.y;
				jumping = false;
			}
		}
		GetComponent<CharacterController>().Move(motion);
	}
}
