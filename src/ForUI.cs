using UnityEngine;

public class ForUI : MonoBehaviour
{
    public Renderer rand;
	// Use this for initialization
	void Start ()
	{
        // MoreButtonManager.instance must already exist when this Start runs.
        MoreButtonManager.instance.SetMoreButton(rand);
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void MutliLangauge()
    {
        CALBEVIK.AISMultiLanguageMenu.Instance.Show();
    }
}
