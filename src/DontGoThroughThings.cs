using UnityEngine;

/// <summary>
/// Keeps the fast ball from passing through the ground in one physics step: when a step takes it
/// from above the ground to below it, the ball is put back where it crossed, so its collider meets
/// the ground and the landing is seen. BallState switches it off while the ball is carried or has no
/// collision, and calls reset after moving the ball by hand.
/// </summary>
public class DontGoThroughThings : MonoBehaviour {

	/// <summary>
	/// The ground is the plane y = 0 (BallState counts the ball as landed below it).
	/// </summary>
	private const float GROUND_Y = 0f;

	private Vector3 previousPosition;

	void OnEnable() {
		reset();
	}

	void FixedUpdate() {
		Vector3 position = rigidbody.position;
		if (previousPosition.y > GROUND_Y && position.y < GROUND_Y) {
			// Point on the step's segment at ground height.
			float t = (previousPosition.y - GROUND_Y) / (previousPosition.y - position.y);
			position = Vector3.Lerp(previousPosition, position, t);
			rigidbody.position = position;
		}
		previousPosition = position;
	}

	/// <summary>
	/// Forgets the previous position, so a teleport is not taken for a step.
	/// </summary>
	public void reset() {
		previousPosition = rigidbody.position;
	}
}
