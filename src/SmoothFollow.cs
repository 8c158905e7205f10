using UnityEngine;

//////////Description:    This camera script smoothfollows its target object
public class SmoothFollow : MonoBehaviour {

    // The target we are following
    public Transform target;
    // The distance in the x-z plane to the target
    public static float distance = 7.0f;
    // the height we want the camera to be above the target
    public float height = 5.5f;
    /// <summary>
    /// Damping values are per-second rates scaled by Time.deltaTime. For example, 2.0 at 60 fps
    /// closes about 3% of the remaining gap each frame. A rate times deltaTime of 1 or more snaps
    /// straight to the target.
    /// </summary>
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    // Place the script in the Camera-Control group in the component menu
    [AddComponentMenu("Camera-Control/Smooth Follow")]


    // Update is called by Unity on a per-frame basis after 
    // all the normal Update calls have been done. This allows the script 
    // to follow the target without jittering.
    void LateUpdate () {
        // Early out if we don't have a target
        if (!target)
            return;

        // Calculate the current rotation angles
        var wantedRotationAngle = target.eulerAngles.y;
        // The target is the camera height to ease towards. For example, a target at y = 1 gives
        // 6.5.
        var wantedHeight = target.position.y + height;
        
        // Reading the camera's own current values lets the easing build up across frames instead
        // of restarting each frame.
        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;
        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping*Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
        
        
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // The rotation is only about y, so the offset stays in the x-z plane. distance is static,
        // so every SmoothFollow shares one value.
        transform.position -= currentRotation * Vector3.forward * distance;
        
        

        // Set the height of the camera

        transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

        // Always look at the target
        transform.LookAt (target);
    }
}
