using UnityEngine;

[AddComponentMenu("Nt/Effects/Ping Pong Rotation")]
public class PingPongRotation : MonoBehaviour {

    Transform Trans;
    public float Speed =10f;
    public bool Forward =true;
	// Use this for initialization
	void Start () {
        Trans = transform;
	
	}
	
	// Update is called once per frame
	void Update () {
        // Spins about the local z axis at Speed degrees per second. Setting Forward to false
        // reverses the direction.
        if(Forward)
            Trans.Rotate( Vector3.forward*Time.deltaTime*Speed);
        else
            Trans.Rotate( Vector3.back*Time.deltaTime*Speed);
		
	}
}
