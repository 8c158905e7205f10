using UnityEngine;

[AddComponentMenu("Nt/Cam/Cam Smooth Follow")]
public class Cam_Smooth_Follow : MonoBehaviour {

	// The target we are following
	public Transform target;
    /// <summary>
    /// Static, so every follow camera shares one distance and other scripts can change it without a
    /// reference.
    /// </summary>
    public static float distance = 22.0f;
	
	// The height we want the camera to be above the target
	public float height = 30.0f;

	/// <summary>
	/// Each frame closes damping × deltaTime of the remaining gap. For example, 2 at 60 fps closes
	/// about 3% per frame, and larger values catch up faster.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	void LateUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;

		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		

		// Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Offset uses the damped yaw rather than the target's, so the camera swings in behind the
		// car gradually.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
	}
}
