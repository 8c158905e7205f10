// Stand-in for the exit-popup ad service: it records whether the home view is showing.
using UnityEngine;

public static class AISExitPopupInteraction
{
    public static bool HomeViewShowing;

    public static void HomeViewStarted()
    {
        HomeViewShowing = true;
        Debug.Log("Exit-popup service: home view started");
    }

    public static void HomeViewEnded()
    {
        HomeViewShowing = false;
        Debug.Log("Exit-popup service: home view ended");
    }
}
