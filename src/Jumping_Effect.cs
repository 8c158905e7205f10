using UnityEngine;

[AddComponentMenu("Nt/Effects/Jumping")]
public class Jumping_Effect : MonoBehaviour {

    public float Speed= 2f;          // Default Speed
    public float Height =2f;         // Default Height
    Vector3 IdealPos;     // Ideal Pos the object moves around
    Transform Trans;    // Cache of Transform
    float offset;           // Offset from IdealPos this frame
    bool flag;          // Clamp Height

    
    // Use this for initialization
    void Start () {

        Trans = transform;
        // The rest position is captured once; Update then overwrites any other change to the
        // position.
        IdealPos = Trans.position;
        print (IdealPos.y);
	
	}
	
    // Update is called once per frame
	void Update () {
        
        // PingPong gives 0..2*Height, so the offset runs from -Height to +Height. With Speed 2 and
        // Height 2 it takes two seconds each way.
        offset = Mathf.PingPong(Time.time * Speed,2f* Height) - Height;

        // Ideal Position
        Vector3 pos =IdealPos;
        pos.y +=offset;

        Trans.position = pos;
	}

    /// <summary>
    /// The offset comes from Time.time, so the object resumes in phase rather than where it
    /// stopped.
    /// </summary>
    void OnBecameVisible(){
        enabled = true;
    }

    void OnBecameInvisible(){
        enabled = false;
    }
}
