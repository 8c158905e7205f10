using UnityEngine;

[AddComponentMenu("Nt/Lerp Object")]

public class CameraLerp1 : MonoBehaviour {
	
	public Transform LerpObj; //the object we want to lerp
	public Transform TargetLocation; //the location we want to move to
	public float LerpSpeed = 1.0f; //speed of lerp
	
	void Update() {
		
		// Moves a fraction of the remaining gap each frame, so it slows near the target.
		LerpObj.transform.position = Vector3.Lerp(LerpObj.transform.position, TargetLocation.transform.position, Time.deltaTime * LerpSpeed); 
		
	}
	
}
