using UnityEngine;

public class HomeView : MonoBehaviour {
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

    /// <summary>
    /// Unity calls OnDisable on disable or destroy, so every HomeViewStarted gets a matching
    /// HomeViewEnded.
    /// </summary>
    private void OnEnable()
    {
        AISExitPopupInteraction.HomeViewStarted();
    }

    private void OnDisable()
    {
        AISExitPopupInteraction.HomeViewEnded();
    }
}
