/*
 * Slides the object steadily along its own forward axis, at speed units per second.
 */
using UnityEngine;

public class Move_In_Z_Axis : MonoBehaviour {
    Transform _Trans;           // Cache of the transform
    public float speed =5f;
	
	void Start () {
        _Trans = transform;	
	}
	
	void Update () {
        // Translate defaults to local space, so forward follows the object's current rotation.
        _Trans.Translate ( Vector3.forward*Time.deltaTime*speed);
	}
}
