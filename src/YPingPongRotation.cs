using UnityEngine;

[AddComponentMenu("Nt/Effects/Y Ping Pong Rotation")]
public class YPingPongRotation : MonoBehaviour {

    Transform Trans;
    public float Speed =10f;
    public bool Forward =true;
	// Use this for initialization
	void Start () {
        Trans = transform;
	
	}
	
	// Update is called once per frame
	void Update () {
        // Spins about the local y axis at Speed degrees per second. Setting Forward to false
        // reverses the direction.
        if(Forward)
            Trans.Rotate( Vector3.up*Time.deltaTime*Speed);
        else
            Trans.Rotate( Vector3.down*Time.deltaTime*Speed);
		
	}
}
