// Stand-in for the more-games cross-promotion service: it keeps the renderer it is handed.
using UnityEngine;

public class MoreButtonManager
{
    public static MoreButtonManager instance = new MoreButtonManager();
    public Renderer MoreButton;

    public void SetMoreButton(Renderer button)
    {
        MoreButton = button;
        Debug.Log("More-games service: button set on " + button.name);
    }
}
