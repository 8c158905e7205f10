using UnityEngine;

[AddComponentMenu("Nt/Effects/Move Object")]
public class Move_In_X_Axis : MonoBehaviour {
    Transform _Trans;           // Cache of the transform
    public float Intensity= 1f;          // Default Speed
    public float Height =1f;         // Default Height
    Vector3 IdealPos;     // Ideal Pos the object moves around
    
    // Use this for initialization
    void Start () {

        _Trans = transform;
        IdealPos = _Trans.position;

    }
	
    // Update is called once per frame
	void Update () {
        
        // The offset runs from -Height to +Height around IdealPos along world x.
        float offset  = Mathf.PingPong(Time.time * Intensity,2f* Height) - Height;

        // Ideal Position
        Vector3 pos =IdealPos;
        pos.x +=offset;

        _Trans.position = pos;
	}
	
    /// <summary>
    /// Update stops while the object is off-screen. Because the offset comes from Time.time, it
    /// resumes in phase.
    /// </summary>
    void OnBecameInvisible(){
        enabled = false;
    }

    void OnBecameVisible(){
        enabled = true;
    }
}
